/*
 * Handles the scene-five exit and the lifeboat where the drill ends. Touching the lifeboat lists
 * each missing piece of equipment with a 200-point penalty per item; with nothing missing it hides
 * itself, starts the drill sequence and scores it. If the random drill is not yet complete,
 * FadeIns and a six-second Invoke of MakeRandomDrillSucceed then run side by side to fade the
 * screen and close out that drill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene005_InteractiveObject : HUDBox {

	public Scene005ObjectType objectType = Scene005ObjectType.ExitToAlleyway;
	
	protected override void Started()
	{
		base.Started ();
	}
	
	protected override void onEnter()
	{
		base.onEnter();
		
		if (objectType == Scene005ObjectType.ExitToAlleyway) {
			SequenceManager.instance.PlaySequence(SequenceScene005Type.GoBackToMusterStation);
		}else if(objectType == Scene005ObjectType.LifeBoat01){

			// Once the lifeboat drill is finished, touching the lifeboat only hides it.
			if(PlayerProfile.LifeboatDrillFinished){
				Hide();
				return;
			}

			int numItemMissing = 0;
			ArrayList tempTalks = new ArrayList();
			
			ExpressionType[] talkTypes = new ExpressionType[8];
			
			bool[] talkers = new bool[]{ false, true, false, true, false, true, false, true};

			bool missingWater = false;
			if(!PlayerProfile.LifejacketOn){
				tempTalks.Add(Localisation.instance.GetText ("ID_Lifejacket_Missing" ));
				numItemMissing ++;
			}
			
			if(!InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.EPIRB, 4), false)){
				tempTalks.Add(Localisation.instance.GetText ("ID_EPIRB_Missing" ));
				numItemMissing ++;
			}

			// Water counts as carried if any one of these four WaterBottle items is in the
			// inventory.
			if(!InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.WaterBottle, 4), false) &&
			   !InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.WaterBottle, 2), false) &&
			   !InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.WaterBottle, 0), false) &&
			   !InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.WaterBottle, 5), false)){
				tempTalks.Add(Localisation.instance.GetText ("ID_WaterBottle_Missing" ));
				missingWater = true;
				numItemMissing ++;
			}
			
			if (numItemMissing > 0) {
				
				string[] talkTexts = ( tempTalks.ToArray(typeof( string )) as string[] );
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 1, talkTypes, talkers);
				// Up to three items can be missing, so the penalty ranges from -200 to -600.
				ScoresManager.instance.UpdateScore( -200 * numItemMissing, "ID_DA_Wrong_LifeboatDrill", "ID_DA_Wrong_LifeboatDrill_Suggestion" );
				
			}else{
				
				Hide();
				
				SequenceManager.instance.PlaySequence(SequenceScene005Type.StartDrill);

				ScoresManager.instance.ScoreLifeboatDrillFinished();

				if(!PlayerProfile.RandomDrillCompleted){

					StartCoroutine(FadeIns());
					
					// Timed against FadeIns: the fade-out comes at 3 seconds, and at 6 seconds
					// both the coroutine and this method call FadeIn.
					Invoke("MakeRandomDrillSucceed", 6f);
				}
			}
		}
	}
	
	void MakeRandomDrillSucceed()
	{
		string textLine1 =  Localisation.instance.GetText ("ID_RandomDrill_Succeed" );

		string[] talkTexts = {textLine1};
		
		DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0.2f, ExpressionType.Captain_Happy, false, callbackDrillSucceed);

		// Ends the random drill globally: clears the started flag, records completion, stops its
		// alarm, hides the drill box and broadcasts OnRandomDrillCompleted to listeners.
		GlobalVariables.bRandomDrillStarted = false;
		PlayerProfile.RandomDrillCompleted = true;
		AlarmManager.instance.StopRandromDrillAlarm ();
		UI_ShipDrillBox.instance.Hide ();

		Messenger<bool>.Invoke("OnRandomDrillCompleted", true);

		Debug.Log ("Fading In");

		FadeManager.instance.FadeIn ();
	}
	
	/// <summary>
	/// Fire alarm particles keep emitting until this success dialog closes.
	/// </summary>
	int callbackDrillSucceed(bool status)
	{
		Debug.Log ("Random drill succeed and now stopping fire alarm particles");

		FireAlarmParticleController.instance.StopEmit ();
		
		return 0;
	}

	IEnumerator FadeIns()
	{
		yield return new WaitForSeconds (3); 
		
		FadeManager.instance.FadeOut ();
		
		yield return new WaitForSeconds (3); 
		
		FadeManager.instance.FadeIn ();
	}
}
