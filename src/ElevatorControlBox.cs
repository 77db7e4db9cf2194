/*
 * Offers three elevator level buttons and disables the one for the current level each time the box
 * is shown. A press first runs the smoke drill check. If a drill was started and not completed,
 * the ride is replaced by an alarm: smoke starts, the player loses control, and closing the dialog
 * kills the player and takes 500 points. Otherwise the box hides, plays the start sound, stores
 * the new level in GlobalVariables and moves the elevator and its scene sequence there.
 */
using UnityEngine;


public class ElevatorControlBox : HUDBox
{
	public	UI_Button	btnLevel00;
	public	UI_Button	btnLevel01;
	public	UI_Button	btnLevel02;

	#region Singleton
	private static ElevatorControlBox s_Instance = null;

	// Game Instance Singleton
	public static ElevatorControlBox instance
	{
		get
		{
			if (s_Instance == null)
			{
		        s_Instance =  FindObjectOfType(typeof (ElevatorControlBox)) as ElevatorControlBox;
				if (s_Instance == null)
		            Debug.Log("Could not locate an ElevatorControlBox object. \n You have to have exactly one ElevatorControlBox in the scene.");
		     }
			return s_Instance;
		}
	}


	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	#endregion


	protected override void Started()
	{
		base.Started();

		btnLevel00.AddEventListener(gameObject, "onLevel00", "onSelectionChanged");
		btnLevel01.AddEventListener(gameObject, "onLevel01", "onSelectionChanged");
		btnLevel02.AddEventListener(gameObject, "onLevel02", "onSelectionChanged");
	
	}

    public override void Show()
    {
        base.Show();
		
		CheckElevatorButton();

		if (GlobalVariables.bShowDebug) Debug.Log("Showing Elevator Control Box");
	}

	public void onLevel00()
	{
		if (CheckForAlarm())
		{
			GoToLvl00();
		}
	}

	void onLevel01()
	{
		if (CheckForAlarm())
		{
			GoToLvl01();
		}
	}

	void onLevel02()
	{
		if (CheckForAlarm())
		{
			GoToLvl02();
		}
	}
	
	/// <summary>
	/// Skips CheckForAlarm; the level stored here decides which button the next Show disables.
	/// </summary>
	public void GoToLvl00()
	{		
		Hide();
		
		SoundManager.instance.PlaySFX(SFXType.SFX_Elevator_Start, Vector3.zero);
		
		GlobalVariables.curElevatorLevel = 0;
		ElevatorController.instance.MoveElevatorTo(0, 2.0f, true);
		
		
		SequenceManager.instance.PlaySequence(SequenceScene006Type.GoToLvl00);
	}

	public void GoToLvl01()
	{
		Hide();
		
		SoundManager.instance.PlaySFX(SFXType.SFX_Elevator_Start, Vector3.zero);
		
		GlobalVariables.curElevatorLevel = 1;
		ElevatorController.instance.MoveElevatorTo(1, 2.0f, true);
		
		
		SequenceManager.instance.PlaySequence(SequenceScene006Type.GoToLvl01);
	}

	public void GoToLvl02()
	{
		Hide();
		SoundManager.instance.PlaySFX(SFXType.SFX_Elevator_Start, Vector3.zero);

		if (GlobalVariables.bShowDebug) Debug.Log("Moving elevator to lvl 02");
		
		GlobalVariables.curElevatorLevel = 2;
		ElevatorController.instance.MoveElevatorTo(2, 2.0f, true);
		
		SequenceManager.instance.PlaySequence(SequenceScene006Type.GoToLvl02);
	}


	/// <summary>
	/// Hides the box in both outcomes. The started flag is cleared, so one drill start raises the
	/// alarm only once.
	/// </summary>
	bool CheckForAlarm()
	{
		Hide();
		
		if (GlobalVariables.bShowDebug) Debug.Log("Is Smoke drill started : "+GlobalVariables.bSmokeDrillStarted);
		if (GlobalVariables.bSmokeDrillStarted && !PlayerProfile.SmokeDrillCompleted)
		{
			GlobalVariables.bSmokeDrillStarted = false;
			PlayerController.instance.SetCharacterControllable(false);

			PlayerProfile.LastSceneIndex = 6;
		
			SmokeController_Elevator.instance.StartEmit();
	
			string str = Localisation.instance.GetText("ID_ElevatorAlarm");
			string[] strDialogs = {str};
			DialogBox_Cabin.instance.ShowWithTexts(strDialogs, 1.0f, ExpressionType.Captain_Depress, false, onDialogClosed, true);

			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// All three are enabled first so the previous level's button does not stay disabled; a level
	/// outside 0 to 2 leaves all three enabled.
	/// </summary>
	void CheckElevatorButton()
	{
		btnLevel00.SetInteractable(true);
		btnLevel01.SetInteractable(true);
		btnLevel02.SetInteractable(true);
	
		switch (GlobalVariables.curElevatorLevel)
		{
		case 0: btnLevel00.SetInteractable(false); break;
		case 1: btnLevel01.SetInteractable(false); break;
		case 2: btnLevel02.SetInteractable(false); break;

		}
		
	}

	/// <summary>
	/// Passed as the dialog's close callback, so the death and the -500 score wait until the alarm
	/// text is dismissed; the bool argument is ignored.
	/// </summary>
	int onDialogClosed(bool val)
	{
		PlayerController.instance.MakePlayerDead();
		PlayerController.instance.SetCharacterControllable(false);

		ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_SmokeDrill", "ID_DA_Wrong_SmokeDrill_Suggestion");

		return 0;
	}

	void RestartLevel()
	{
		LoadingBox.instance.StartRestartLevelAsync();
	}
}
