/// <summary>
/// Two icon changer kinds: BallastTank is 0, GangwayNet is 1.
/// </summary>
public enum IconChangerType
{
	BallastTank,
	GangwayNet
}
