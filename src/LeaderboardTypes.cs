/// <summary>
/// Three score kinds and two leaderboard kinds, each enum counting from 0 in order.
/// </summary>
public enum ScoreType
{
	Global,
	Local,
	Facebook
}

public enum LeaderboardType
{
	Global,
	Friends
}
