/*
 * Routes touches on scene-seven objects: the elevator door calls the elevator, the stair room and
 * Door03 refuse passage while a fire extinguisher is carried, and the other doors show a locked
 * message.
 */
using UnityEngine;

public class Scene007_InteractiveObject : HUDBox {
	public Scene007ObjectType objectType;
	
	protected override void Started()
	{
		base.Started ();
	}
	
	protected override void onEnter()
	{
		base.onEnter();
			
		switch (objectType) {
		case Scene007ObjectType.ElevatorDoor:
			
			PlayerController.instance.CallElevator();
			
			SequenceManager.instance.PlaySequence (SequenceScene007Type.CallElevator);
			
			break;
			
		case Scene007ObjectType.StairRoom:
			
			// A non-null lookup means an extinguisher is held; this costs 300 points and returns
			// before the drill check, the same rule Door03 applies.
			if (InventoryManager.instance.HasInInventory (InventoryType.FireExtinguisher) != null) {
				string textLine1 =  Localisation.instance.GetText ("ID_FireExtinguisher_NotCarry" );
				string[] talkTexts = {textLine1};
				
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0, ExpressionType.Captain_Depress);
				
				ScoresManager.instance.UpdateScore( -300, "ID_DA_Wrong_CarryFireExtinguisher", "ID_DA_Wrong_CarryFireExtinguisher_Suggestion" );

				return;
			}
			
			// Going up to level three needs the smoke drill completed; otherwise a captain line is
			// shown with no penalty.
			if (PlayerProfile.SmokeDrillCompleted) {
				SequenceManager.instance.PlaySequence (SequenceScene007Type.GoToLvl03);
			} else {
				string textLine1 =  Localisation.instance.GetText ("ID_NeedToCompleteLifeboatDrill" );
				string[] talkTexts = {textLine1};
				
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0, ExpressionType.Captain_Talk);
			}

			break;
			
		case Scene007ObjectType.Door01:
			UI_MessageBox_Text.instance.Show ("ID_DoorIsLocked", Color.red, 1);
			break;
			
		case Scene007ObjectType.Door02:

			if(GlobalVariables.bShowDebug){
				
				Debug.Log ("Stair unlocked status : " + PlayerProfile.StairUnlocked);
			}
			
			if (!PlayerProfile.SmokeDrillCompleted) {
			}else{
				
				UI_MessageBox_Text.instance.Show ("ID_DoorIsLocked", Color.red, 1);
			}
			break;
			
		case Scene007ObjectType.Door03:
			
			if (InventoryManager.instance.HasInInventory (InventoryType.FireExtinguisher) != null) {

				string textLine1 =  Localisation.instance.GetText ("ID_FireExtinguisher_NotCarry" );
				string[] talkTexts = {textLine1};
				
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0, ExpressionType.Captain_Depress);
				
				ScoresManager.instance.UpdateScore( -300, "ID_DA_Wrong_CarryFireExtinguisher", "ID_DA_Wrong_CarryFireExtinguisher_Suggestion" );

				return;
			}
			
			// The stairs sequence plays in both branches; using the stairs while the smoke drill
			// is running also scores ScoreUseEmergencyStairs.
			if (GlobalVariables.bSmokeDrillStarted) {
				ScoresManager.instance.ScoreUseEmergencyStairs();

				SequenceManager.instance.PlaySequence (SequenceScene007Type.GoDownStairs);
			}else{
				SequenceManager.instance.PlaySequence (SequenceScene007Type.GoDownStairs);
			}
			
			break;
			
		default:
			break;
		}
	}
}
