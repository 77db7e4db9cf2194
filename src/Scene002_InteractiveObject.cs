/*
 * Handles touches on a scene-two object: depending on objectType it either acts at once or first
 * zooms the camera in and acts on a second touch. onEnter is the entry point; with zoom allowed,
 * the first touch schedules DoLateOnEnter to zoom in and lock character control and HUD buttons,
 * and the second touch zooms out, restores them and calls DoAction. A cancelled touch while zoomed
 * goes through CheckRayCastButton, which zooms out without acting. DoAction reads and writes
 * static flags in GlobalVariables and PlayerProfile and applies score penalties through
 * ScoresManager.
 */
using UnityEngine;

public class Scene002_InteractiveObject : HUDBox {

	public Scene002ObjectType objectType;
	public GameObject iconNormal;
	public GameObject iconZoom;

	/// <summary>
	/// When true the object needs two touches, one to zoom in and one to act; when false every
	/// touch acts at once.
	/// </summary>
	public bool bAllowZoomIn = false;
	/// <summary>
	/// True from DoLateOnEnter until the next zoom-out; Hide clears it so each Show starts
	/// unzoomed.
	/// </summary>
	private bool bZooming = false;
	/// <summary>
	/// Set when a zoomed object's action has run; while true, CheckRayCastButton does not zoom out.
	/// Show and DoLateOnEnter reset it to false.
	/// </summary>
	private bool bActionTriggered = false;

	protected override void Started()
	{
		base.Started ();

		// Objects begin hidden and appear only once Show is called.
		Hide ();
	}
	
	public override void Show()
	{
		base.Show ();
		bActionTriggered = false;

		ActivateIcon ();
	}
	
	
	/// <summary>
	/// While zoomed in, iconNormal is active and iconZoom inactive, otherwise the reverse; nothing
	/// changes unless both icons are assigned.
	/// </summary>
	private void ActivateIcon()
	{
		if(iconNormal && iconZoom)
		{
			if(bZooming){
				iconNormal.SetActive(true);
				iconZoom.SetActive(false);
			}
			else{
				iconNormal.SetActive(false);
				iconZoom.SetActive(true);
			}
		}
	}
	
	public override void Hide()
	{
		base.Hide();

		bZooming = false;
	}
	
	protected override void onEnter()
	{
		SoundManager.instance.PlaySFX (SFXType.SFX_Connect, Vector3.zero);

		// Three cases: a first touch on a zoomable object zooms in, a second touch zooms out and
		// acts, and a non-zoomable object acts directly.
		if (bAllowZoomIn && !bZooming) {

			// The zoom-in runs 0.1 seconds later through Invoke, which finds the method by its
			// name string, so renaming DoLateOnEnter stops the zoom without any compile error.
			Invoke("DoLateOnEnter", 0.1f);

		} else if (bAllowZoomIn && bZooming) {

			bZooming = false;
			CameraController.instance.ZoomOutCamera();
			PlayerController.instance.SetCharacterControllable(true);
			// The action is marked as taken before DoAction runs, so a later cancelled touch
			// cannot trigger another zoom-out.
			bActionTriggered = true;
			ActivateIcon ();

			IngameHUDMenu.instance.ActivateButtons();
			
			DoAction ();
		}
		else{
			DoAction ();
		}
	}
	
	void DoLateOnEnter()
	{
		bZooming = true;
		CameraController.instance.ZoomInCamera();
		PlayerController.instance.SetCharacterControllable(false);
		bActionTriggered = false;

		// HUD buttons stay off while zoomed and come back either in onEnter's second branch or in
		// CheckRayCastButton.
		IngameHUDMenu.instance.DeactivateButtons();
		
		ActivateIcon ();
	}

	/// <summary>
	/// Returns false, shows a dialog and applies a -200 penalty when
	/// GlobalVariables.bStorageRoomLocked is false; callers end their action on false.
	/// </summary>
	bool CheckStorageRoom()
	{
		if (!GlobalVariables.bStorageRoomLocked) {

			ScoresManager.instance.UpdateScore( -200, "ID_DA_Wrong_LockedStorageRoom", "ID_DA_Wrong_LockedStorageRoom_Suggestion" );

			string textLine1 = Localisation.instance.GetText ("ID_DoorLock_Wrong");
			string[] talkTexts = {textLine1};
			
			DialogBox_Cabin.instance.ShowWithTexts(talkTexts);
			
			return false;		
		}
		
		return true;
	}

	/// <summary>
	/// Returns false with a -200 penalty when the inventory lookup for a Key returns non-null, so
	/// Door03 and the elevator only proceed while no Key is held.
	/// </summary>
	bool CheckKey()
	{
		if (InventoryManager.instance.HasInInventory (InventoryType.Key) != null) {

			ScoresManager.instance.UpdateScore( -200, "ID_DA_Wrong_ForgotKeyReturn", "ID_DA_Wrong_ForgotKeyReturn_Suggestion" );

			string textLine1 = Localisation.instance.GetText ("ID_KeyForgotToReturn");
			string[] talkTexts = {textLine1};
			
			DialogBox_Cabin.instance.ShowWithTexts(talkTexts);
			
			return false;
		}
		
		return true;
	}
	
	void DoAction()
	{
		switch (objectType) {
		case Scene002ObjectType.CabinDoor:
			GlobalVariables.bCharacterControllable = false;
			SequenceManager.instance.PlaySequence(SequenceScene002Type.GoBackToCabin);
			break;
		case Scene002ObjectType.Door01:
			UI_MessageBox_Text.instance.Show ("ID_DoorIsLocked", Color.red, 1);

			// The dialog plays once per profile because the flag is set as it is shown; later
			// touches only show the locked message.
			if (!PlayerProfile.Scene02_DialogShowed_Door01)
			{
				string textLine1 = Localisation.instance.GetText ("ID_Scene002_Dialog01");
				string textLine2 = Localisation.instance.GetText ("ID_Scene002_Dialog02");
				
				GlobalVariables.bCharacterControllable = false;
				PlayerProfile.Scene02_DialogShowed_Door01 = true;
				
				string[] talkTexts = {
					textLine1
				};

				// Holding the key adds the second line; talkTypes and talkers always hold two
				// entries, matching the longer form.
				if(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.Key, 0), false)){
					talkTexts = new string[]{
						textLine1,
						textLine2
					};
				}

				ExpressionType[] talkTypes = new ExpressionType[]{ExpressionType.Ricky_Talk, ExpressionType.Ricky_Depress};
				bool[] talkers = new bool[]{ false, true };

				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 1, talkTypes, talkers);
			}

			break;
		case Scene002ObjectType.Door02:
			
			UI_MessageBox_Text.instance.Show ("ID_DoorIsLocked", Color.red, 1);
			
			string textDoor02 = Localisation.instance.GetText ("ID_Scene002_Dialog03");
			
			// Same once-per-profile rule as Door01; OnDialogClosed gives control back when this
			// dialog closes.
			if (!PlayerProfile.Scene02_DialogShowed_Door02)
			{			
				GlobalVariables.bCharacterControllable = false;
				PlayerProfile.Scene02_DialogShowed_Door02 = true;
				
				string[] talkTexts = {
					textDoor02
				};
				
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 1, ExpressionType.Ricky_Depress, false, OnDialogClosed);
			}
			break;
		case Scene002ObjectType.Door03:
			 
			// Both checks run in this order, so an unlocked storage room is reported before a held
			// key, and each failure ends DoAction early.
			if (!CheckStorageRoom())
				return;

			if (!CheckKey())
				return;

			GlobalVariables.bCharacterControllable = false;
			SequenceManager.instance.PlaySequence(SequenceScene002Type.GotoMusterStation);

			break;
		case Scene002ObjectType.ElevatorDoor:

			if (!CheckStorageRoom())
				return;
			
			if (!CheckKey())
				return;

			// Elevator outcomes in priority order: during the random drill use is penalised, a
			// fixed elevator is called normally, with the electric panel unfixed a -300 warning
			// dialog plays, and otherwise each use risks a shock.
			if (GlobalVariables.bRandomDrillStarted) {

				string textLine1 =  Localisation.instance.GetText ("ID_ElevatorShouldnt_Use" );
				string[] talkTexts = {textLine1};

				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0.2f, ExpressionType.Captain_Talk);

				ScoresManager.instance.UpdateScore( -200, "ID_DA_Wrong_ElevatorEmegency", "ID_DA_Wrong_ElevatorEmegency_Suggestion" );
			}
			else if (PlayerProfile.ElevatorFixed) {

				SequenceManager.instance.PlaySequence(SequenceScene002Type.CallElevator);
				PlayerController.instance.CallElevator();

			} else {

				if(!PlayerProfile.ElectricPanelFixed){

					string textLine1 =  Localisation.instance.GetText ("ID_Scene002_Dialog04");
					string textLine2 =  Localisation.instance.GetText ("ID_Scene002_Dialog05");
				
					string[] talkTexts = {textLine1, textLine2};
				
					ExpressionType[] talkTypes = new ExpressionType[]{ExpressionType.Ricky_Depress, ExpressionType.Ricky_Talk};
					bool[] talkers = new bool[]{ false, true };
				
					DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0.2f, talkTypes, talkers, OnDialogClosed);

					ScoresManager.instance.UpdateScore( -300, "ID_DA_Wrong_ElevatorBroken", "ID_DA_Wrong_ElevatorBroken_Suggestion" );
				}
				else{
					
					// Counts attempts on the unfixed elevator: counts 1 and 2 each give a shock
					// half a second later, and from count 3 (above 2) the GoDownBrokenElevator
					// sequence plays and ResetWires is called.
					PlayerProfile.NumElectricShock ++;
					
					PlayerController.instance.CallElevator();

					if(PlayerProfile.NumElectricShock > 2){

						SequenceManager.instance.PlaySequence(SequenceScene002Type.GoDownBrokenElevator);
						PlayerProfile.ResetWires();

					}else{
						
						// Invoked by name after 0.5 seconds, so the elevator call above starts
						// before the shock arrives.
						Invoke("MakeElectricShock", 0.5f);
					}
					
				}
			}
			
			break;
		case Scene002ObjectType.ElevatorPanel:
			
			// During the random drill touching the panel is penalised like the elevator door;
			// otherwise the electric panel menu opens.
			if (GlobalVariables.bRandomDrillStarted) {
				
				string textLine1 =  Localisation.instance.GetText ("ID_ShouldntDo_Anything" );
				string[] talkTexts = {textLine1};
				
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0.2f, ExpressionType.Captain_Talk);
				
				ScoresManager.instance.UpdateScore( -200, "ID_DA_Wrong_ElevatorEmegency", "ID_DA_Wrong_ElevatorEmegency_Suggestion" );
				
			}else{			
				IngameMenuManager.instance.CreateBox(IngameMenuType.ElectricPanelMenu);
			}			
			
			break;
		case Scene002ObjectType.FireAlarm:
			
			AlarmManager.instance.PlaySmokeAlarm();
			
			// Pressing the alarm is rewarded only during the smoke drill; outside it the touch
			// costs 500 points, adds one to NumTimeDeath, turns character control off, and
			// OnAlarmFailed takes 5 compliance points when the dialog closes.
			if (GlobalVariables.bSmokeDrillStarted) {
				ScoresManager.instance.ScorePushAlarm();

				FireAlarmParticleController.instance.StartEmit();
				GlobalVariables.bFireAlarmStarted = true;
				
				string textLine1 =  Localisation.instance.GetText ("ID_AlarmDialog_Succeed" );
				string[] talkTexts = {textLine1};

				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0.2f, ExpressionType.Captain_Happy, false, OnDialogClosed);
					
			}else{
			
				ScoresManager.instance.UpdateScore( -500, "ID_DA_Wrong_FireAlarm", "ID_DA_Wrong_FireAlarm_Suggestion" );

				PlayerProfile.NumTimeDeath ++;
			
				SoundManager.instance.PlaySFX (SFXType.SFX_Alarm_Fire, Vector3.zero);
				
				FireAlarmParticleController.instance.StartEmit();
				
				PlayerController.instance.SetCharacterControllable(false);
				
				string textLine1 =  Localisation.instance.GetText ("ID_AlarmDialog_Failed" );

				string[] talkTexts = {textLine1};
	
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 3f, ExpressionType.Captain_Depress, false, OnAlarmFailed);
			}
			
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// Each shock costs one health point; the first shock for a profile costs 300 score points and
	/// sets FirstTimeShock, every later one costs 500.
	/// </summary>
	void MakeElectricShock()
	{
		ElectricShockController.instance.StartElectricShock();

		SoundManager.instance.PlaySFX (SFXType.SFX_ElectricShock01, Vector3.zero);

		HealthManager.instance.ReducePoint (1);
		
		if(!PlayerProfile.FirstTimeShock){
			
			string textLine1 =  Localisation.instance.GetText ("ID_Scene002_Dialog08" );
			
			DialogBox_Cabin.instance.ShowWithTexts(new string[]{textLine1}, 1, ExpressionType.Ricky_Depress, false, OnDialogClosed);
			
			PlayerProfile.FirstTimeShock = true;

			ScoresManager.instance.UpdateScore( -300, "ID_DA_Wrong_ElevatorBroken", "ID_DA_Wrong_ElevatorBroken_Suggestion" );

		}else{
			
			string textLine1 =  Localisation.instance.GetText ("ID_Scene002_Dialog09" );

			DialogBox_Cabin.instance.ShowWithTexts(new string[]{textLine1}, 1, ExpressionType.Ricky_Depress, false, OnDialogClosed);
			
			ScoresManager.instance.UpdateScore( -500, "ID_DA_Wrong_ElevatorBroken", "ID_DA_Wrong_ElevatorBroken_Suggestion" );
		}
	}

	/// <summary>
	/// A cancelled touch only has an effect while this object is active and zoomed in.
	/// </summary>
	protected override void OnCancelledOnScreen3D(TouchInfo3D touchInfo)
	{
		if(bActive && bZooming)
		{
			CheckRayCastButton();
		}
	}

	void CheckRayCastButton()
	{
		if (GlobalVariables.bShowDebug) {
			Debug.Log("For Object : " + gameObject.name );
			Debug.Log ("Checking Raycast : " + bActionTriggered + " : " + bAllowZoomIn + " : " + bZooming);
		}

		// Zooms out without acting, undoing DoLateOnEnter: camera, character control, HUD buttons
		// and icons are all restored.
		if (bActive && !bActionTriggered && bAllowZoomIn)
		{
			bZooming = false;
			CameraController.instance.ZoomOutCamera();
			Debug.Log ("Setting character controls to 1");
			PlayerController.instance.SetCharacterControllable(true);
			
			IngameHUDMenu.instance.ActivateButtons();
			
			ActivateIcon ();
		}
	}
	
	/// <summary>
	/// Dialog callback that hands control back to the character; the bool argument is unused and
	/// the result is always 0.
	/// </summary>
	int OnDialogClosed(bool val)
	{
		GlobalVariables.bCharacterControllable = true;	
		
		return 0;
	}
	
	/// <summary>
	/// Runs when the failed-alarm dialog closes and deducts 5 compliance points.
	/// </summary>
	int OnAlarmFailed(bool val)
	{
		ComplianceManager.instance.ReducePoint (5);
		
		return 0;
	}
	
	void CloseDoor()
	{
	}
	
	void RestartLevel()
	{
		LoadingBox.instance.StartRestartLevelAsync ();
	}

	void ShowSummaryMenu()
	{
		IngameMenuManager mm = IngameMenuManager.instance;
		Component go = mm.CreateBox (IngameMenuType.SummaryMenu);
		SummaryMenu sm = go.GetComponent<SummaryMenu> ();
	}
}
