/*
 * Drives one name row on the muster panel. Clicking its present toggle first checks the row's name
 * against the player's nickname, then judges timing from the drill flags in GlobalVariables.
 * Outcomes show a captain dialog, change score and compliance points, or mark a drill done. The
 * dialog callbacks reset the toggles to absent and hide the panel, and bCanClickToggle blocks
 * repeat clicks until SetToggleClickable reopens it 0.2 s later.
 */
using UnityEngine;

public class MusterRegistrationButton : PoolObject {
	public FontSelector		txtName;

	public UI_ToggleButton	btnToggleAbsent;
	public UI_ToggleButton	btnTogglePresent;



	private bool	bCanClickToggle = true;

	protected override void Started() {
		btnTogglePresent.AddEventListener (gameObject, "onToggle", string.Empty);
	}


	public void Initialise(string strName) {
		txtName.SetText(strName, false, ELanguage.None);
	}





	void onToggle() {
		// The random-drill branch leaves this gate closed until OnRandomDrillCompleted or an
		// OnEnable reset reopens it.
		if(!bCanClickToggle) return;
		bCanClickToggle = false;

		if(txtName.Text != PlayerProfile.Nickname) {
			// The first wrong name only warns with a two-line dialog. Later wrong names also cost
			// 200 points and a compliance point here, on top of the one callbackWrongName removes.
			if(!PlayerProfile.MusterPanelWrongNameEntered) {
				string	strDialog_1 = Localisation.instance.GetText("ID_Warning_MusterPanel_01");
				string	strDialog_2 = Localisation.instance.GetText("ID_Warning_MusterPanel_02");
				string[]	strs = { strDialog_1, strDialog_2 };
				ExpressionType[] exps = { ExpressionType.Captain_Talk , ExpressionType.Captain_Talk };
				bool[]	bFlips = { false, true };
				DialogBox_Cabin.instance.ShowWithTexts(strs, 0.2f, exps, bFlips, callbackWrongName, true);				
			} else {
				string	strDialog_1 = Localisation.instance.GetText("ID_Warning_MusterPanel_01");
				string[]	strs = { strDialog_1 };
				DialogBox_Cabin.instance.ShowWithTexts(strs, 0.2f, ExpressionType.Captain_Depress, false, callbackWrongName, true);
				
				
				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_MusterPanelName", "ID_DA_Wrong_MusterPanelName_Suggestion");
				
				UI_MusterPanelBox.instance.Hide();
				ComplianceManager.instance.ReducePoint(1);
			}
			
			return;
		}

		// Both smoke and fire alarm flags are tested before the random-drill and smoke-only cases,
		// so a full smoke drill wins over them.
		if (GlobalVariables.bSmokeDrillStarted && GlobalVariables.bFireAlarmStarted) {
			string	strResult = string.Format(Localisation.instance.GetText("ID_Warning_MusterPanel_Succeed"), PlayerProfile.Nickname);
			string[]	strs = { strResult };
			DialogBox_Cabin.instance.ShowWithTexts(strs, 0.2f, ExpressionType.Captain_Happy, false, callbackSmokeDrillDialog, true);	
			PlayerProfile.SmokeDrillCompleted = true;
			ScoresManager.instance.ScoreMusterPanel();
		
			AlarmManager.instance.StopSmokeAlarm();
			FireAlarmParticleController.instance.StopEmit();
			SmokeController.instance.StopEmit();
			DoorBurntController.instance.MakeDoorBurnt();
			
			// Reopens the gate at once while the success dialog is still showing.
			bCanClickToggle = true;
		} else if(GlobalVariables.bRandomDrillStarted) {
			GlobalVariables.bRandomDrillMusterCompleted = true;
		} else if (GlobalVariables.bSmokeDrillStarted) {
			string	strDialog_1 = Localisation.instance.GetText("ID_Warning_MusterPanel_NotRaisingAlarm");
			string[]	strs = { strDialog_1 };
			DialogBox_Cabin.instance.ShowWithTexts(strs, 0.2f, ExpressionType.Captain_Talk, false, callbackWrongRegistrationTiming, true);
		} else {
			// With no drill flag set, the click costs 300 points and the callback later removes a
			// compliance point.
			ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_ConvinceToCE", "ID_DA_Wrong_ConvinceToCE_Suggestion");

			string	strDialog_1 = Localisation.instance.GetText("ID_Warning_MusterPanel_03");
			string[]	strs = { strDialog_1 };
			DialogBox_Cabin.instance.ShowWithTexts(strs, 0.2f, ExpressionType.Captain_Depress, false, callbackWrongRegistrationTiming, true);
		}
	}


	void OnEnable() {
		// After a reset only the player's own row returns to absent, and the first such row clears
		// the flag.
		if (GlobalVariables.bResetMusterPanel && txtName.Text == PlayerProfile.Nickname) {
			bCanClickToggle = false;
			btnTogglePresent.ToggleOnOff(false);
			btnToggleAbsent.ToggleOnOff(true);

			Invoke("SetToggleClickable", 0.2f);
			GlobalVariables.bResetMusterPanel = false;
		}

		// Subscribed while enabled and removed in OnDisable, so a disabled row ignores drill
		// completion.
		Messenger<bool>.AddListener ("OnRandomDrillCompleted", OnRandomDrillCompleted);
	}
	void OnDisable() {
		Messenger<bool>.RemoveListener ("OnRandomDrillCompleted", OnRandomDrillCompleted);
	}

	void OnRandomDrillCompleted(bool val) {
		if (txtName.Text == PlayerProfile.Nickname) {
			bCanClickToggle = false;
			btnToggleAbsent.ToggleOnOff(true);

			Invoke("SetToggleClickable", 0.2f);
		}
	}


	int callbackSmokeDrillDialog(bool val) {
		btnTogglePresent.ToggleOnOff(false);
		btnToggleAbsent.ToggleOnOff(true);
		
		Invoke("SetToggleClickable", 0.2f);
		UI_MusterPanelBox.instance.Hide();
		
		return 0;
	}




	int callbackWrongName(bool val) {
		btnTogglePresent.ToggleOnOff(false);
		btnToggleAbsent.ToggleOnOff(true);

		UI_MusterPanelBox.instance.Hide();
		PlayerProfile.MusterPanelWrongNameEntered = true;
		
		Invoke("SetToggleClickable", 0.2f);
		ComplianceManager.instance.ReducePoint(1);
		
		return 0;
	}
	
	int callbackWrongRegistrationTiming(bool val) {
		UI_MusterPanelBox.instance.Hide();
		ComplianceManager.instance.ReducePoint(1);

		btnTogglePresent.ToggleOnOff(false);
		btnToggleAbsent.ToggleOnOff(true);
		
		Invoke("SetToggleClickable", 0.2f);
		return 0;
	}

	void SetToggleClickable() {
		bCanClickToggle = true;
	}
}
