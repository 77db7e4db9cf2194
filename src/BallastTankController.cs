/*
 * Moves the ballast tank cover between two inspector-set local positions and records the choice in
 * the saved BallastTankOpened flag. Start only places the cover from the stored flag and does not
 * write it. OpenBallastTank and CloseBallastTank set the flag first and then the position, so the
 * cover and the profile agree after either call.
 */
using UnityEngine;

public class BallastTankController : MonoBehaviour {

	public Transform objCover;

	public Vector3 openPosition;
	public Vector3 closePosition;

	// Singleton Management
	private static BallastTankController s_Instance = null;
	public static BallastTankController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(BallastTankController)) as BallastTankController;
				if (s_Instance == null)
					Debug.Log("Could not locate an BallastTankController object. \n You have to have exactly one BallastTankController in the scene.");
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
		if (PlayerProfile.BallastTankOpened)
		{
			// No tween is used here: the cover jumps straight to the stored position.
			objCover.localPosition = openPosition;
		}
		else
		{
			objCover.localPosition = closePosition;
		}
	}

	public void OpenBallastTank()
	{
		PlayerProfile.BallastTankOpened = true;
		objCover.localPosition = openPosition;
	}

	public void CloseBallastTank()
	{
		PlayerProfile.BallastTankOpened = false;
		objCover.localPosition = closePosition;
	}
}
