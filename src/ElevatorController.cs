/*
 * Moves the elevator car between three heights and coordinates its doors, collision blockers and
 * the player around each ride. MoveElevatorTo closes both doors, starts the tween and schedules
 * PlayStopSFX for the arrival. On arrival the controller broadcasts ElevatorReached, deactivates
 * the blockers, opens the doors and may unfreeze the player. Three seconds later
 * ResetDoorManagement reactivates the door-management object. curLevelIndex and bComeFromHeight
 * carry state from the departure to that arrival callback.
 */
using UnityEngine;

public class ElevatorController : MonoBehaviour {

	public GameObject elevatorDoorManagement;

	public GameObject[] collisions;

	public Door doorLeft;
	public Door doorRight;

	bool bComeFromHeight = false;

	// Singleton Management
	private static ElevatorController s_Instance = null;
	public static ElevatorController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(ElevatorController)) as ElevatorController;
				if (s_Instance == null)
					Debug.Log("Could not locate an ElevatorController object. \n You have to have exactly one ElevatorController in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit(){
		s_Instance = null;
	}
	// ================================

	private float[] targetYPos = new float[]{-8f, 0f, 8f};
	/// <summary>
	/// The car starts at index 2, which is y = 8 in targetYPos. lvlIndex must be 0 to 2, or the
	/// targetYPos lookup throws.
	/// </summary>
	private int curLevelIndex = 2;

	public void MoveElevatorTo(int lvlIndex, float time = 2f, bool bShowCollider = false)
	{
		if (lvlIndex < curLevelIndex)
		{
			bComeFromHeight = true;
		}
		else
		{
			bComeFromHeight = false;
		}
		// Ride time scales with the levels travelled. Going from 2 to 0 gives a distance of 2, so
		// the tween and the stop callback both take 3 seconds; a move to the current level takes 0
		// seconds.
		int distance = Mathf.Abs(curLevelIndex - lvlIndex);
		curLevelIndex = lvlIndex;

		if (PlayerProfile.SceneIndex == 5)
		{
			elevatorDoorManagement.SetActive(false);
			if (bComeFromHeight)
			{
				PlayerController.instance.FreezeInsideElevator();	
			}
		}
		else
		{
			elevatorDoorManagement.SetActive(true);	
		}

		doorLeft.Close();
		doorRight.Close();

		// The collision blockers that the last arrival disabled stand again for the ride when asked.
		foreach(GameObject go in collisions)
			go.SetActive(bShowCollider);

		SoundManager.instance.PlaySFX(SFXType.SFX_Elevator_Onboard, Vector3.zero);
		LeanTween.moveY(gameObject, targetYPos[lvlIndex], distance * 1.5f);
		Invoke("PlayStopSFX", distance * 1.5f);
	}

	private void PlayStopSFX()
	{
		SoundManager.instance.PlaySFX(SFXType.SFX_Elevator_Stop, Vector3.zero);
    	Messenger<int>.Invoke("ElevatorReached", curLevelIndex);
    	
    	foreach(GameObject go in collisions)
    	{
    		if (GlobalVariables.bShowDebug)
				Debug.Log("Disabling the collision doors" + go.name);
			
    		go.SetActive(false);
    	}

    	doorLeft.Open();
		doorRight.Open();

		if (bComeFromHeight)
		{
			PlayerController.instance.UnFreezeInsideElevator();
		}

		Invoke("ResetDoorManagement", 3f);
	}

	private void ResetDoorManagement()
	{
		elevatorDoorManagement.SetActive(true);
	}
}
