/*
 * Reacts to touches on scene-four objects: the alleyway exit checks that drill items were handed
 * back, the lifeboat station door opens only after the random drill's muster, and the two muster
 * objects open their panels.
 */
using UnityEngine;
using System.Collections;

public class Scene004_InteractiveObject : HUDBox {

	public Scene004ObjectType objectType;

	protected override void Started()
	{
		base.Started ();
	}
	
	protected override void onEnter()
	{
		base.onEnter();
		if (objectType == Scene004ObjectType.ExitToAlleyway) {

			int numItemMissing = 0;
			ArrayList tempTalks = new ArrayList();

			// All eight entries keep the enum's default value; talkers alternates false and true
			// across the same eight slots.
			ExpressionType[] talkTypes = new ExpressionType[8];
			
			bool[] talkers = new bool[]{ false, true, false, true, false, true, false, true};

			if(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.LifeJacket, 3))){
				tempTalks.Add(Localisation.instance.GetText ("ID_Lifejacket_ForgotReturn" ));
				numItemMissing ++;
			}

			if(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.EPIRB, 4), false)){
				tempTalks.Add(Localisation.instance.GetText ("ID_EPIRB_ForgotReturn" ));
				numItemMissing ++;
			}

			// Each unreturned item costs 200 points, so holding both gives -400; while the random
			// drill runs, missing items are neither reported nor penalised.
			if (numItemMissing > 0 && !GlobalVariables.bRandomDrillStarted) {

				string[] talkTexts = ( tempTalks.ToArray(typeof( string )) as string[] );
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 1, talkTypes, talkers);
				ScoresManager.instance.UpdateScore( -200 * numItemMissing, "ID_DA_Wrong_LifeboatDrill", "ID_DA_Wrong_LifeboatDrill_Suggestion" );

			}else{

				// After the random drill, returning everything scores once, guarded by
				// Score_LifeJacketReturn, and the completion dialog plays once per profile.
				if(PlayerProfile.RandomDrillCompleted && !PlayerProfile.Score_LifeJacketReturn){

					ScoresManager.instance.ScoreLifeJacketReturn();

					if(!PlayerProfile.RandomDrillDialogCompleted){
						
						PlayerProfile.RandomDrillDialogCompleted = true;
						
						string returnItemDialog = Localisation.instance.GetText ("ID_ReturnItems_Completed");
						string[] talks = {returnItemDialog};
						
						DialogBox_Cabin.instance.ShowWithTexts(talks, 1.5f, talkTypes, talkers);
					}
				}
			}

			// Leaving is blocked only when items are missing outside the random drill, the same
			// condition that triggers the penalty above.
			if(numItemMissing <= 0 || GlobalVariables.bRandomDrillStarted){
				SequenceManager.instance.PlaySequence(SequenceScene004Type.GoBackToAlleyway);
			}
		}else if(objectType == Scene004ObjectType.GoToLifeboatStation){
			// Opens while the random drill runs with its muster done, or at any time once the
			// random drill has been completed.
			if ((GlobalVariables.bRandomDrillStarted && GlobalVariables.bRandomDrillMusterCompleted) || PlayerProfile.RandomDrillCompleted) {

				SequenceManager.instance.PlaySequence(SequenceScene004Type.GotoLifeboatStation);

			}else{
				SoundManager.instance.PlaySFX (SFXType.SFX_InventoryFull, new Vector3(0,0,0));
				UI_MessageBox_Text.instance.Show ("ID_DoorIsLocked", Color.red, 1);
			}
		}else if(objectType == Scene004ObjectType.MusterCard){
			UI_MusterPanelBox.instance.Show();
			
		}else if(objectType == Scene004ObjectType.ViewMusterInfo){
			UI_MusterPanelInfoBox.instance.Show();
		}
	}
}
