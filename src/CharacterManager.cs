using UnityEngine;

/// <summary>
/// The points the player is placed on when moving between areas of the ship, indexed by scene index,
/// and the depth (z) he walks at in each area.
/// </summary>
public class CharacterManager : MonoBehaviour
{
	public	Transform[]		startPoints;
	public	float[]			PlayerZPositions;

	public	Transform		Lvl02_Stairway_Point;
	public	Transform		GoBackPoint_Alleyway_Lvl00;
	public	Transform		GoBackPoint_Alleyway_Lvl01;
	public	Transform		GoBackPoint_Freezer_Lvl00;
	public	Transform		CharacterPoint_005_LifeboatStation_Stair;
	public	Transform		CharacterPoint_007_Stair;
	public	Transform		CharacterPoint_007_FireRoom;
	public	Transform		CamPoint_007_FireRoom;
	public	Transform		CharacterPoint_014_BallastTank;
	public	Transform		CharacterPoint_014_BallastTankExit;
	public	Transform		ElevatorPoint_AlleywayLvl00;
	public	Transform		ElevatorPoint_AlleywayLvl01;
	public	Transform		ElevatorPoint_AlleywayLvl02;


	#region Singleton
	private static CharacterManager s_Instance = null;

	public static CharacterManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (CharacterManager)) as CharacterManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an CharacterManager object. \n You have to have exactly one CharacterManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion
}
