/*
 * Shows or hides the orange pylon at the ballast tank to match the saved
 * OrangePylonUsedBallastTank flag. Start replays the stored flag through the same public methods,
 * which write it back unchanged. UseOrangePylon and ReturnOrangePylon each set the flag before
 * toggling the pylon object.
 */
using UnityEngine;

public class BallastTankPylonController : MonoBehaviour {

	public GameObject objOrangePylon;

	// Singleton Management
	private static BallastTankPylonController s_Instance = null;
	/// <summary>
	/// Cached scene lookup. It returns null, with a log line, when no instance exists.
	/// </summary>
	public static BallastTankPylonController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(BallastTankPylonController)) as BallastTankPylonController;
				if (s_Instance == null)
					Debug.Log("Could not locate an BallastTankPylonController object. \n You have to have exactly one BallastTankPylonController in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit(){
		s_Instance = null;
	}
	// ================================
	

	void Start()
	{
		if (PlayerProfile.OrangePylonUsedBallastTank)
		{
			UseOrangePylon();
		}
		else
		{
			ReturnOrangePylon();
		}
	}

	public void UseOrangePylon()
	{
		PlayerProfile.OrangePylonUsedBallastTank = true;
		objOrangePylon.SetActive(true);
	}

	public void ReturnOrangePylon()
	{
		PlayerProfile.OrangePylonUsedBallastTank = false;
		objOrangePylon.SetActive(false);
	}
}
