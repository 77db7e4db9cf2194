/// <summary>
/// Challenge is 0, the mode of the AldaRex_Game_Challenge scene.
/// </summary>
public enum AldaRexGameMode
{
	Challenge = 0,
	NormalMode
}
