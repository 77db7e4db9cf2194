/*
 * Reacts when the collider tagged Player_Main enters this trigger volume. It runs a check chosen
 * by the area's object type, which may update PlayerProfile progress, apply score penalties, start
 * drills or dialogs, and show the action HUD box. It then records that type in GlobalVariables,
 * adds playing time, and starts or stops rain by scene index. bShowing remembers whether this
 * trigger showed the box, so OnTriggerExit hides only a box it showed. The HUD box click event is
 * attached only while the component is enabled.
 */
using UnityEngine;

public class TriggerArea : MonoBehaviour {

	public HUDBox ActionHUDBox;
	public SharedSceneObjectType objectType;
	public bool bRequireActionBox = true;
	public int SceneIndex;
	/// <summary>
	/// True while this trigger has shown ActionHUDBox; OnTriggerExit hides the box only when this
	/// is set.
	/// </summary>
	bool bShowing;

	/// <summary>
	/// Paired with the removal in OnDisable, so repeated enable and disable cycles never stack more
	/// than one subscription on the box.
	/// </summary>
	void OnEnable(){
		if (ActionHUDBox) {
			ActionHUDBox.onHUDClicked += onHUDClicked;
		}
	}
	
	void OnDisable(){
		if (ActionHUDBox) {
			ActionHUDBox.onHUDClicked -= onHUDClicked;
		}
	}

	void onHUDClicked(){
	}

	void OnTriggerEnter(Collider collider){
		// Any other collider leaves all state unchanged.
		if (collider.tag != "Player_Main")	return;
		// Several branches of CheckActionBox overwrite PlayerProfile.SceneIndex, and the rain
		// check below reads it afterwards; e.g. moving from scene 12 into a start point with
		// SceneIndex 14 makes it 14, and 14 > 13 starts the rain.
		CheckActionBox();

		// WasteItemButton reads this value to decide which bin a thrown item lands in.
		GlobalVariables.sharedSceneObjectType = objectType;
		AnalyticsManager.instance.AddPlayingTime ();

		// Indices above 13 start the rain and 13 or below stop it; both calls are skipped when no
		// RainController exists.
		if (PlayerProfile.SceneIndex > 13) {
			if (RainController.instance != null)	RainController.instance.StartEmit();
		}
		else {
			if(RainController.instance != null)	RainController.instance.StopEmit();
		}
	}
	void CheckActionBox(){
		// When a box is required but missing, all per-type handling is skipped, unless this
		// trigger's SceneIndex is 2.
		if (bRequireActionBox && !ActionHUDBox && SceneIndex != 2){
			if(GlobalVariables.bShowDebug)	Debug.Log("Action HUDBox not assigned");
			return;
		}

		// Entering one of these in another scene saves the old index in LastSceneIndex before
		// overwriting it, then switches music to the new scene; in the same scene it only shows
		// the box.
		if(objectType == SharedSceneObjectType.LevelStartPoint || objectType == SharedSceneObjectType.StorageDoor){
			if(PlayerProfile.SceneIndex != SceneIndex){
				PlayerProfile.LastSceneIndex = PlayerProfile.SceneIndex;
				if(GlobalVariables.bShowDebug)	Debug.Log ("Updating scene index to "+PlayerProfile.SceneIndex);
				 
				PlayerProfile.SceneIndex = SceneIndex;
				SoundManager.instance.ChangeBackgroundMusic(PlayerProfile.SceneIndex);
			}
			if(ActionHUDBox){
				bShowing = true;
				ActionHUDBox.Show();
			}
		}else if (objectType == SharedSceneObjectType.ElevatorPanel) {
			PlayerProfile.ElectricPanelSeen = true;
			
			if(ActionHUDBox && !PlayerProfile.ElevatorFixed){
				ActionHUDBox.Show();
				bShowing = true;
			}else if(ActionHUDBox){
				ActionHUDBox.Hide();
				bShowing = false;
			}
		}else if(objectType == SharedSceneObjectType.RandonDrillPoint){
			if(SceneIndex == 1 && !PlayerProfile.RandomDrillCompleted){
				GlobalVariables.bRandomDrillStarted = true;
				UI_ShipDrillBox.instance.Show();
				FireAlarmParticleController.instance.StartEmit();
				AlarmManager.instance.PlayRandromDrillAlarm();
				
				return;
			}
		}else if(objectType == SharedSceneObjectType.LifeBoat){
			if(!PlayerProfile.RandomDrillCompleted){
				bShowing = true;
				ActionHUDBox.Show();
			}else{
				bShowing = false;
				ActionHUDBox.Hide();
			}
		}else if(objectType == SharedSceneObjectType.AlcoholBottle){
			if(!PlayerProfile.AlcoholSwapped && PlayerProfile.TalkedToCaptain){
				bShowing = true;
				ActionHUDBox.Show();
			}
		}
		else if(objectType == SharedSceneObjectType.BallastTankOpen){
			Messenger<bool>.Invoke("OnIconChanged", true);
			bShowing = true;
			ActionHUDBox.Show();
			PlayerProfile.SeenBallastTank = true;
			PlayerProfile.SceneIndex = SceneIndex;
		}
		else if(objectType == SharedSceneObjectType.BallastTankClose){
			PlayerProfile.SeenBallastTank = true;
			PlayerProfile.SceneIndex = SceneIndex;
		}else if(objectType == SharedSceneObjectType.LeakedOil){
			if(!PlayerProfile.LeakedOilCleaned){
				ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_LeakedOil", "ID_DA_Wrong_LeakedOil_Suggestion");
				PlayerController.instance.PlayerFallDown();
			}
		}else if(objectType == SharedSceneObjectType.LeakedOilInfo){
			if(!PlayerProfile.LeakedOilCleaned){
				if(GlobalVariables.bCanPlayBeCareful){
					SoundManager.instance.PlaySFX(SFXType.SFX_BeCareful, Vector3.zero, 1);
					GlobalVariables.bCanPlayBeCareful = false;
					Invoke("ResetBecareful", 2);
				}
				if(ActionHUDBox != null){
					ActionHUDBox.Show();
					bShowing = true;
				}
			}else{
				ActionHUDBox.Hide ();
				bShowing = false;
			}
		}else if(objectType == SharedSceneObjectType.NearMissInfo){
			PlayerProfile.SeenBallastTank = true;
			
			if(PlayerProfile.LeakedOilCleaned && PlayerProfile.MooringStationFixed && !PlayerProfile.NearMissReportFormFilled){
				string text = Localisation.instance.GetText("ID_NearMissReport_Need");
				string[] texts = new string[1] {text};
				if(PlayerProfile.NumNearMissReportWarning == 0){
					PlayerProfile.NumNearMissReportWarning++;
					DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Talk, false, null, true);
				}else{
					ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_IgnoreNearMissReport", "ID_DA_Wrong_IgnoreNearMissReport_Suggestion");
					DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Depress, false, null, true);
				}
				ComplianceManager.instance.ReducePoint(1);
			}
		}else if(objectType == SharedSceneObjectType.SmokeDoor){
			if(!PlayerProfile.SmokeDrillCompleted && !GlobalVariables.bSmokeDrillStarted){
				SmokeController.instance.StartEmit();
				GlobalVariables.bSmokeDrillStarted = true;
				
				string text = Localisation.instance.GetText("ID_SmokeComeOut_Message");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0.5f, ExpressionType.Ricky_Talk, false, callbackSmokeDialog, true);
			}
			if(ActionHUDBox != null){
				ActionHUDBox.Show();
				bShowing = true;
			}
		}
		else if(objectType == SharedSceneObjectType.GangwayLadder){
			Messenger<bool>.Invoke("OnIconChanged", true);
			if(!PlayerProfile.GangwayStairsFixed){
				ActionHUDBox.Show();
				bShowing = true;
			}
			PlayerProfile.SceneIndex = SceneIndex;
		}
		else if(objectType == SharedSceneObjectType.GangwayNet){
			Messenger<bool>.Invoke("OnIconChanged", true);
			if(PlayerProfile.GangwayStairsFixed){
				ActionHUDBox.Show();
				bShowing = true;
			}
			PlayerProfile.SceneIndex = SceneIndex;
		}
		else if(objectType == SharedSceneObjectType.OfficeKey){
			Messenger<bool>.Invoke("OnIconChanged", true);
			// The box shows only when the key lookup returns null.
			if(InventoryManager.instance.HasInInventory(InventoryType.Key) == null){
				ActionHUDBox.Show();
				bShowing = true;
			}
		}else if(objectType == SharedSceneObjectType.ChiefEngineer){
			if(!PlayerProfile.CEBoilerSuitOn){
				ActionHUDBox.Show();
				bShowing = true;
			}else{
				ActionHUDBox.Hide();
				bShowing = false;
			}
		}else if(objectType == SharedSceneObjectType.CEControlRoom){
			PlayerProfile.SeenCE = true;

			if(PlayerProfile.CEBoilerSuitOn){
				ActionHUDBox.Show();
				bShowing = true;
			}else{
				ActionHUDBox.Hide();
				bShowing = false;
			}
		}
		else if(objectType == SharedSceneObjectType.Inspector){
			if(!PlayerProfile.TalkedToInspector){
				ActionHUDBox.Show();
				bShowing = true;
			}else{
				ActionHUDBox.Hide();
				bShowing = false;
			}
		}
		else if(objectType == SharedSceneObjectType.KeyCheckPoint){
			if(ActionHUDBox){
				ActionHUDBox.Show();
				bShowing = true;
			}
			// CheckKey runs on every entry, whether or not a box is assigned.
			CheckKeyController.instance.CheckKey();
		}
		else if(objectType == SharedSceneObjectType.MooringStation){
			if(PlayerProfile.MooringStationFixed){
				ActionHUDBox.Hide();
			}else{
				ActionHUDBox.Show();
				bShowing = true;
			}
		}
		else{
			if(ActionHUDBox)
			{
				ActionHUDBox.Show ();
				bShowing = true;
			}
		}
	}

	/// <summary>
	/// The int result and ignored bool match the callback shape that ShowWithTexts takes.
	/// </summary>
	int callbackSmokeDialog(bool val){
		Debug.Log("Simulating particles");
		SmokeController.instance.StartEmit();
		
		return 0;
	}
	void ResetBecareful(){
		GlobalVariables.bCanPlayBeCareful = true;
	}

	/// <summary>
	/// Same bool-to-int callback shape as callbackSmokeDialog; stops the fire alarm particles.
	/// </summary>
	int callBackRandomDrill(bool val){
		FireAlarmParticleController.instance.StopEmit();
		
		return 0;
	}

	/// <summary>
	/// Takes no collider, so no tag is checked: any collider leaving hides a box this trigger
	/// showed.
	/// </summary>
	void OnTriggerExit(){
		if(bShowing && ActionHUDBox){
			ActionHUDBox.Hide();
			bShowing = false;
		}
	}
}
