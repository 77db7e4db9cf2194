/*
 * Keeps reputation in PlayerProfile.ReputationPoints and mirrors it on the five PointsManager
 * icons. Each change updates the icons through the base first, then writes the profile and copies
 * it back into numPoints. A reduction that drops the count from above zero to zero or below counts
 * one failure and shows a message box. OK on that box fades out and restarts the level half a
 * second later with reputation reset to 5.
 */
using UnityEngine;
using System.Collections;

public class ReputationManager : PointsManager
{
	private static ReputationManager s_Instance = null;
	

	// Game Instance Singleton
	public static ReputationManager instance
	{
		get
		{
			if (s_Instance == null)
			{
		        s_Instance =  FindObjectOfType(typeof (ReputationManager)) as ReputationManager;
				if (s_Instance == null)
		            Debug.Log("Could not locate an ReputationManager object. \n You have to have exactly one ReputationManager in the scene.");
		     }
			return s_Instance;
		}
	}


	void OnApplicationQuit() 
	{
		s_Instance = null;
	}

	protected override void Started()
	{
		numPoints = PlayerProfile.ReputationPoints;
	}

	/// <summary>
	/// Same as ReducePoint(int), applied after delay seconds through a coroutine.
	/// </summary>
	public void ReducePoint(int num, float delay)
	{
		StartCoroutine(ReducePointWithDelay(num, delay));
	}
	IEnumerator ReducePointWithDelay(int num, float delay)
	{
		yield return new WaitForSeconds(delay);

		// Calls the base, not the override below, so the profile is reduced only once.
		base.ReducePoint(num);
		PlayerProfile.ReputationPoints -= num;
		numPoints = PlayerProfile.ReputationPoints;

		// Example: 1 point, reduce 2 gives -1, and -1 + 2 = 1 > 0, so this fires; a further
		// reduction from -1 does not fire again.
		if (numPoints <= 0 && numPoints + num > 0)
		{
			PlayerProfile.NumTimeReputationFailed++;

			UI_MessageBox.instance.Show(gameObject, "ID_Sorry", "ID_LostAllReputations", MessageBoxType.OK, 0, true);
		}
	}


	public override void ReducePoint(int num)
	{
		base.ReducePoint(num);

		PlayerProfile.ReputationPoints -= num;
		numPoints = PlayerProfile.ReputationPoints;

		if (numPoints <= 0 && numPoints + num > 0)
		{
			PlayerProfile.NumTimeReputationFailed++;

			UI_MessageBox.instance.Show(gameObject, "ID_Sorry", "ID_LostAllReputations", MessageBoxType.OK, 0, true);
		}
	}

	public override void IncreasePoint(int num)
	{
		base.IncreasePoint(num);

		PlayerProfile.ReputationPoints += num;
		numPoints = PlayerProfile.ReputationPoints;
	}

	void onMessageBoxOKClicked(int returnedCode)
	{
		if (returnedCode == 0)
		{
			FadeManager.instance.FadeOut();
			Invoke("RestartLevel", 0.5f);
		}
	}
	
	void RestartLevel()
	{
		// The reset comes after the fade, just before the restart.
		PlayerProfile.ReputationPoints = 5;
		LoadingBox.instance.StartRestartLevelAsync();
	}
}
