/*
 * Tracks health in PlayerProfile and drains one point every 300 seconds of play. The time is
 * counted in Update and resumed from the stored elapsed time in Started. Below 3 points both
 * flashing items animate and HealthLow is set, and reaching 3 or more stops them. At zero or below
 * a message box appears, and confirming it restores 5 points and restarts the level after a short
 * fade.
 */
using UnityEngine;

public class HealthManager : PointsManager
{
	public FlashingHealthItem flashingHealth01;
	public FlashingHealthItem flashingHealth02;

	float elapsedTime=0f;
	int index=0;

	float timeForHealthDeclining = 300f;

	public HealthManager() {}
	
	static HealthManager s_Instance=null;
	
	public static HealthManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (HealthManager)) as HealthManager;
				if (s_Instance == null)
				{
					Debug.Log("Could not locate an HealthManager object. \n You have to have exactly one HealthManager in the scene.");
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
		// Resuming from the saved elapsed time keeps the 300 second countdown from starting over
		// on each scene load.
		elapsedTime = PlayerProfile.HealthElapsedTime;
		numPoints = PlayerProfile.HealthPoints;

		if (numPoints < 3)
		{
			if (GlobalVariables.bShowDebug)
				Debug.Log("Flashing health started!");

			flashingHealth01.StartAnimations();
			flashingHealth02.StartAnimations();

			PlayerProfile.HealthLow = true;
		}
	}

	void Update()
	{
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= timeForHealthDeclining)
		{
			elapsedTime = 0f;
			// At 1 point the last loss goes through the thirst dialog instead. Its callback
			// applies ReducePoint(1), which then raises the death box.
			if (numPoints - 1 <= 0)
			{
				string text = Localisation.instance.GetText("ID_DiedFromThirsty");
				string[] texts = new string[] { text };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk, false, callbackDiedFromThirsty, true);
			}
			else
			{
				ReducePoint(1);
			}
		}

		// Counts frames. Every 600th frame saves the elapsed time, truncated to whole seconds, so
		// a resumed session continues from the last save.
		index ++;

		if (index % 600 == 0)
			PlayerProfile.HealthElapsedTime = (int)elapsedTime;
	}

	int callbackDiedFromThirsty(bool val)
	{
		ReducePoint(1);

		return 0;
	}

	public override void ReducePoint(int num)
	{
		base.ReducePoint(num);
		
		PlayerProfile.HealthPoints -= num;
		numPoints = PlayerProfile.HealthPoints;

		// HealthLow is cleared here, but with 0 or fewer points the check below sets it again and
		// restarts the flashing.
		if (numPoints <= 0)
		{
			PlayerProfile.HealthLow = false;
			PlayerProfile.NumTimeDeath ++;
			UI_MessageBox.instance.Show(gameObject, "ID_Sorry", "ID_LostAllHealth", MessageBoxType.OK, 0, true);
		}

		if (numPoints < 3)
		{
			if (GlobalVariables.bShowDebug)
				Debug.Log("Flashing health started!");

			PlayerProfile.HealthLow = true;

			flashingHealth01.StartAnimations();
			flashingHealth02.StartAnimations();
		}
		else
		{
			flashingHealth01.EndAnimations();
			flashingHealth02.EndAnimations();
		}
	}

	public override void IncreasePoint(int num)
	{
		base.IncreasePoint(num);
		
		PlayerProfile.HealthPoints += num;
		// Clamped to 0..5, so 4 plus 3 stores 5.
		PlayerProfile.HealthPoints = Mathf.Clamp(PlayerProfile.HealthPoints, 0, 5);
		numPoints = PlayerProfile.HealthPoints;

		// Acts only when flashing was on; 3 points or more counts as recovered.
		if (numPoints > 2 && PlayerProfile.HealthLow == true)
		{
			if (GlobalVariables.bShowDebug)
				Debug.Log("Flashing health stopped!");

			PlayerProfile.HealthLow = false;
			
			flashingHealth01.EndAnimations();
			flashingHealth02.EndAnimations();
		}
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
		PlayerProfile.HealthPoints = 5;
		LoadingBox.instance.StartRestartLevelAsync();
	}
}
