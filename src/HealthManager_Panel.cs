/*
 * Shows health as up to five point icons, seeded from PlayerProfile.HealthPoints at start or when
 * Initialise is called. ReducePoint and IncreasePoint let the base update the icons first and then
 * change numPoints; the new value is not written to the profile. OK on a code 0 box resets profile
 * health to 5, fades out and restarts the level half a second later.
 */
using UnityEngine;

public class HealthManager_Panel : PointsManager
{
	private static HealthManager_Panel s_Instance = null;
	

	// Game Instance Singleton
	public static HealthManager_Panel instance
	{
		get
		{
			if (s_Instance == null)
			{
		        s_Instance =  FindObjectOfType(typeof (HealthManager_Panel)) as HealthManager_Panel;
				if (s_Instance == null)
		            Debug.Log("Could not locate an HealthManager_Panel object. \n You have to have exactly one HealthManager_Panel in the scene.");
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
		numPoints = PlayerProfile.HealthPoints;
	}

	public void Initialise()
	{
		numPoints = PlayerProfile.HealthPoints;
	}

	public override void ReducePoint(int num)
	{
		// The base hides icons downward from the old count, so numPoints must still hold it here.
		// Example: 4 points, reduce 1 hides icon 3, then numPoints becomes 3.
		base.ReducePoint(num);

		numPoints -= num;

	}

	public override void IncreasePoint(int num)
	{
		base.IncreasePoint(num);

		numPoints += num;
	}


	void onMessageBoxOKClicked(int returnedCode)
	{
		if (returnedCode == 0)
		{
			PlayerProfile.HealthPoints = 5;
			FadeManager.instance.FadeOut();
			Invoke("RestartLevel", 0.5f);
		}
	}

	void RestartLevel()
	{
		LoadingBox.instance.StartRestartLevelAsync();
	}

}
