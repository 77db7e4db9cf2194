/*
 * Keeps the compliance score in PlayerProfile, and numPoints mirrors it after each change. When a
 * reduction first takes the score from above zero to zero or below, it counts a failure and shows
 * a message box. Confirming that box resets the score to 5, fades out and restarts the level half
 * a second later.
 */
using UnityEngine;

public class ComplianceManager : PointsManager
{
	public ComplianceManager() {}

	static ComplianceManager s_Instance=null;
	
	public static ComplianceManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (ComplianceManager)) as ComplianceManager;
				if (s_Instance == null)
				{
					Debug.Log("Could not locate an ComplianceManager object. \n You have to have exactly one ComplianceManager in the scene.");
				}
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
		numPoints = PlayerProfile.CompliancePoints;
	}

	public override void ReducePoint(int num)
	{
		base.ReducePoint(num);

		PlayerProfile.CompliancePoints -= num;
		numPoints = PlayerProfile.CompliancePoints;

		// Fires only on the crossing. From 2, reducing by 3 gives -1, and -1+3=2>0, so it fires. A
		// later drop of 1 from -1 gives -2, and -2+1=-1 is not above 0, so it does not fire again.
		if (numPoints <= 0 && numPoints + num > 0)
		{
			PlayerProfile.NumTimeComplianceFailed ++;
			UI_MessageBox.instance.Show(gameObject, "ID_Sorry", "ID_LostAllCompliance", MessageBoxType.OK, 0, true);
		}
	}

	public override void IncreasePoint(int num)
	{
		base.IncreasePoint(num);

		PlayerProfile.CompliancePoints += num;
		numPoints = PlayerProfile.CompliancePoints;
	}

	void onMessageBoxOKClicked(int returnedCode)
	{
		if (returnedCode == 0)
		{
			PlayerProfile.CompliancePoints = 5;
			
			FadeManager.instance.FadeOut();
			// Invoke looks the method up by name, so renaming RestartLevel silently stops the
			// restart.
			Invoke("RestartLevel", 0.5f);
		}
	}

	void RestartLevel()
	{
		PlayerProfile.CompliancePoints = 5;
		LoadingBox.instance.StartRestartLevelAsync();
	}
}
