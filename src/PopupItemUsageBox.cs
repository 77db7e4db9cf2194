/*
 * Runs the popup for one inventory item. Show stores the item and relabels the buttons for its
 * type. The inherited enter action uses the item, the lock button smells a bottle or locks a door,
 * and the return button takes the item off or hands it back. Each handler branches on the item
 * type and on shared state in GlobalVariables and PlayerProfile, such as the scene index and the
 * scene object the player is at. Results go out through ScoresManager, dialog boxes and the
 * Messenger events CloseInventoryBox and InventoryReturned. Show must come before any handler,
 * because every handler reads the stored item.
 */
using UnityEngine;

public class PopupItemUsageBox : HUDBox {

	public UI_Button btnLock; 
	public UI_Button btnReturn; 
	public FontSelector txtUse;
	public FontSelector txtReturn;
	
	/// <summary>
	/// Item the popup is acting on. Only Show assigns it, and every handler reads
	/// inventoryItem.inventoryType from it, so a handler that fires before the first Show throws a
	/// NullReferenceException.
	/// </summary>
	private InventoryItem inventoryItem;
	
	/// <summary>
	/// Cached scene instance. It starts null and is filled on the first access to instance.
	/// </summary>
	private static PopupItemUsageBox s_Instance = null;
	/// <summary>
	/// Lazy lookup. While the cache is null, each access searches the scene with FindObjectOfType;
	/// if none is found it logs and returns null, and the next access searches again.
	/// </summary>
	public static PopupItemUsageBox instance
	{
		get
		{
			if (s_Instance == null)
			{		
				s_Instance = FindObjectOfType(typeof (PopupItemUsageBox)) as PopupItemUsageBox;
				if (s_Instance == null)
				  Debug.Log("Could not locate an PopupItemUsageBox object. \n You have to have exactly one PopupItemUsageBox in the scene.");
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Setting the cache back to null on quit makes any later access search the scene instead of
	/// reusing the stored reference.
	/// </summary>
	void OnApplicationQuit() {
	    s_Instance = null;
	}
	
	protected override void Started(){
		// The handlers are named by string, so renaming onLock or onReturn means updating these
		// literals as well; the compiler will not catch the mismatch.
		btnLock.AddEventListener(gameObject, "onLock", "onSelectionChanged");
		btnReturn.AddEventListener(gameObject, "onReturn", "onSelectionChanged");
		// The texts manager is optional. With no manager, the buttons keep whatever labels they
		// already have, and Show repeats this same call later.
		if(PopupTextsAssignManager.instance != null){
			PopupTextsAssignManager.instance.Initialise (btnEnter,
			                                             btnLock,
			                                             btnReturn,
			                                             txtUse,
			                                             txtReturn
			                                             );
		}
	}
	
	public void Show(InventoryItem item){
		// The base popup is shown before the item is stored. A null item therefore throws only
		// after the box is already visible.
		base.Show();
		
		InventoryType type = item.inventoryType;
		inventoryItem = item;
		
		// Button wiring is repeated on every Show. Without a texts manager the buttons keep their
		// texts.
		if(PopupTextsAssignManager.instance != null){
			PopupTextsAssignManager.instance.Initialise (btnEnter,
			                                             btnLock, 
			                                             btnReturn,
			                                             txtUse,
			                                             txtReturn
			                                             );
			// Labels depend on the item type, so opening the popup for a key and then for a bottle
			// relabels the same buttons differently.
			PopupTextsAssignManager.instance.AssignTexts(type);
		}
	}
	
	/// <summary>
	/// Clearing bSmelled on every hide means a smell result from onLock only affects a drink taken
	/// before the popup closes. Many handlers call Hide more than once, which just clears the flag
	/// again.
	/// </summary>
	public override void Hide(){
		base.Hide();
		// Also reached through CheckPPECanReturn and the Use methods, so any path that hides the
		// box discards a pending smell.
		GlobalVariables.bSmelled = false;
	}
	
	/// <summary>
	/// Lock button handler. A key locks the storage room, and a bottle is smelled; for any other
	/// type nothing happens. After smelling, the popup stays open, so the smell result can feed the
	/// next drink.
	/// </summary>
	private void onLock(){
		InventoryType type = inventoryItem.inventoryType;
			
		// Locking only scores once; while the room is already locked the player just gets a red
		// notice. Both branches hide the box.
		if(type == InventoryType.Key){
			if(!GlobalVariables.bStorageRoomLocked){ 
				GlobalVariables.bStorageRoomLocked = true;
				UI_MessageBox_Text.instance.Show("ID_DoorLocked", Color.green, 1f, true);
				
				ScoresManager.instance.ScoreLockStorageRoom();
				Hide();
			}else{
				UI_MessageBox_Text.instance.Show("ID_DoorAlreadyLocked", Color.red, 1f, true);
				Hide();
			}

		}
		else if(type == InventoryType.WaterBottle){
			// Random.Range with int arguments excludes the maximum, so index is 0, 1 or 2. Only 0
			// marks the bottle undrinkable, a one-in-three chance.
			int index = Random.Range(0,3);
			Debug.Log(index);
			if(index == 0){ 
				GlobalVariables.bWaterCanDrink = false;
				// The next drink in UseWaterBottle trusts the smell instead of rolling again.
				GlobalVariables.bSmelled = true;
				ScoresManager.instance.ScoreSmellChemical();

				string text = Localisation.instance.GetText("ID_Smell_Chemical");

				string[] texts = {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
											ExpressionType.Ricky_Depress, false);
			}else{
  				// Outcomes 1 and 2 both mark the water drinkable. Either way bSmelled becomes
  				// true, so UseWaterBottle skips its own roll and uses this result.
  				GlobalVariables.bWaterCanDrink = true;
				GlobalVariables.bSmelled = true;

				ScoresManager.instance.ScoreSmellWater();

				string text = Localisation.instance.GetText("ID_Smell_Water");
				
				string[] texts = {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
				                          ExpressionType.Ricky_Happy, false);
			}
		}else if(type == InventoryType.WaterBottleWithChemical){

			// A bottle that is already a chemical bottle always smells of chemical. No flags
			// change and nothing is removed.
			ScoresManager.instance.ScoreSmellChemical();

			string text = Localisation.instance.GetText("ID_Smell_Chemical");
			
			string[] texts = {text};
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
			                          ExpressionType.Ricky_Depress, false);

		}
	}
	
	//Takeoff the item
	private void onReturn(){
		
		// Take-off handler. It runs the PPE gate, handles alcohol and waste as a penalised
		// throw-away, removes most other items in one generic step, and then runs per-type undo
		// steps. Every path that reaches the end closes the box.
		InventoryType type = inventoryItem.inventoryType;

		// CheckPPECanReturn passes every type it does not restrict. For a restricted PPE item on a
		// duty scene, it has already shown the refusal dialog, applied the penalty and hidden the
		// box before returning false.
		if(!CheckPPECanReturn(type)){
			return;
		}
		
		// Alcohol is not removed from the inventory here; the player is penalised and the
		// reputation loss follows in callbackThrowOnBoard once the dialog button is pressed.
		if(type == InventoryType.Alcohol){
			Hide();
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			// Lost 5% reputation
			ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_ThrewRubbishOnboard",
			                                   "ID_DA_Wrong_ThrewRubbishOnboard_Suggestion", string.Empty);

            string text = Localisation.instance.GetText("ID_ThrowWasteOnBoard");

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Depress, false, callbackThrowOnBoard);
			return;
		}
		else if(type == InventoryType.Key){
			// ReturnKey runs and then the key falls through to the generic removal below.
			KeyController.instance.ReturnKey();
		}
		
		// Waste items are removed, recorded in the profile as thrown waste, and penalised the same
		// way as alcohol. The early return keeps them out of the generic removal and the switch.
		if(type == InventoryType.WasteCan01 
		   || type == InventoryType.WasteCan02
		   || type == InventoryType.WastePlastic01
		   || type == InventoryType.WastePlastic02
		   || type == InventoryType.WasteWood01
		   || type == InventoryType.WasteWood02){
			bool result = InventoryManager.instance.RemoveInventory(inventoryItem);
			
			PlayerProfile.ThrowWasteItem(new WasteItem(type, 14));
			
			if(GlobalVariables.bShowDebug) {
							Debug.Log("On Return " + result);
            }
			
			Hide();
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			// Sends the actual RemoveInventory result, not a fixed true, so listeners can tell
			// whether the removal succeeded.
			Messenger<bool>.Invoke("InventoryReturned", result);
			
			ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_ThrewRubbishOnboard",
			                                   "ID_DA_Wrong_ThrewRubbishOnboard_Suggestion", string.Empty);

            string text = Localisation.instance.GetText("ID_ThrowWasteOnBoard");

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Depress, false, callbackThrowOnBoard);
			return;
		}
		else if(type != InventoryType.Towel 
		        && type != InventoryType.WaterBottleWithChemical){
			// Generic removal for every remaining type except the towel and the chemical bottle.
			// The towel may be refused in the switch below, and the chemical bottle is consumed
			// through UseInventory instead. This covers the key, a water bottle, PPE, the pylon,
			// the ladder, the fan and the hose.
			bool result = InventoryManager.instance.RemoveInventory(inventoryItem);
			
			if(GlobalVariables.bShowDebug) {
                Debug.Log("On Return " + result);
            }
			Messenger<bool>.Invoke("InventoryReturned", result);
		}


		// Returning a chemical bottle counts as a correct disposal: the bottle is used up, scored,
		// and the captain reacts happily.
		if(type == InventoryType.WaterBottleWithChemical){
			
			if(GlobalVariables.bShowDebug) {
                Debug.Log("Disposing chemical bottle");
            }
			
			InventoryManager.instance.UseInventory(inventoryItem);
				
				ScoresManager.instance.ScoreDisposeChemical();
			
			string text = Localisation.instance.GetText("ID_Dispose_Chemical");

			string[] texts = {text};
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
				                          ExpressionType.Captain_Happy, false);
				
				Messenger<bool>.Invoke("InventoryReturned", true);
				
				Hide();
			}else if (type == InventoryType.WaterBottle
				&& !GlobalVariables.bWaterCanDrink ){
			
			// A water bottle whose last smell or drink left bWaterCanDrink false is scored as a
			// chemical disposal here. This comes after it has already passed through the generic
			// removal above.
			InventoryManager.instance.UseInventory(inventoryItem);
			
			ScoresManager.instance.ScoreDisposeChemical();
			
			string text = Localisation.instance.GetText("ID_Dispose_Chemical");
			
			string[] texts = {text};
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
			                          ExpressionType.Captain_Happy, false);
			
			Messenger<bool>.Invoke("InventoryReturned", true);
			
			Hide();
		}

		// Per-type undo after removal. For worn items it clears the profile flag and calls
		// CheckPlayerItems so the player's equipment state is refreshed.
		switch(type){
			case InventoryType.Glove:
			PlayerProfile.GlovesOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.Helmet:
			PlayerProfile.SafetyHatOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.EarMuffs:
			PlayerProfile.EarMuffsOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.BoilerSuit:
			PlayerProfile.BoilerSuitOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.LifeJacket:
			PlayerProfile.LifejacketOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.SafetyGlasses:
			PlayerProfile.SafetyGlassesOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.SafetyShoes:
			PlayerProfile.SafetyShoesOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.WinterCoat:
			PlayerProfile.FreezerWearOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.Towel:
			// A used towel cannot be handed back; it stays in the inventory and only a dialog is
			// shown. An unused towel is removed here, because the generic step above skips towels.
			if(PlayerProfile.TowelUsed){
					
                string text = Localisation.instance.GetText("ID_Towel_Cant_Return");

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0.5f,
                            ExpressionType.Captain_Depress, false);
			}else{
			
				bool result = InventoryManager.instance.RemoveInventory(inventoryItem);
				Messenger<bool>.Invoke("InventoryReturned", result);
			}
			break;
			case InventoryType.OrangePylon:
			// While the ballast tank is open the pylon is not taken back. Otherwise both pylon
			// controllers retract it, since it may be placed at either spot.
			if(PlayerProfile.BallastTankOpened){
					
                string text = Localisation.instance.GetText("ID_PylonShouldUseWithBallastTank");

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                          ExpressionType.Captain_Depress, false);
			}else{
				BallastTankPylonController.instance.ReturnOrangePylon();
				OrangePylonController.instance.ReturnOrangePylon();
			}
			break;
			case InventoryType.Ladder:
			// Only the flag is cleared; no controller call is made for the ladder.
			PlayerProfile.LadderUsed = false;
			break;
			case InventoryType.GasFreeingFan:
			// Returning the fan also takes the fire hose away, and both the fan and the hose call
			// RemoveInventory here again after the generic step.
			GasFreeingPanController.instance.RemoveGasFreeingFan();
			FirehoseController.instance.RemoveFirehose();
			
			InventoryManager.instance.RemoveInventory(inventoryItem);
			break;
			case InventoryType.FireHose:
			FirehoseController.instance.RemoveFirehose();
			InventoryManager.instance.RemoveInventory(inventoryItem);
			break;
			case InventoryType.TorchLight:
			PlayerProfile.TorchLightOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.WalkieTalkie:
			PlayerProfile.WalkieTalkieOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
			case InventoryType.SafetyHarness:
			PlayerProfile.SafetyHarnessOn = false;
			PlayerController.instance.CheckPlayerItems();
			break;
		}
		
		// Final hide for every path that did not return early, including refused towel and pylon
		// returns.
		Hide();
	}
	
	//Use it
	protected override void onEnter(){
		base.onEnter();
		
		if(GlobalVariables.bShowDebug) {
			Debug.Log("Using item : " + inventoryItem.inventoryType);
        }
		

        // Read once here; each Use method rereads inventoryItem itself.
        InventoryType eType = inventoryItem.inventoryType;
		switch(eType){
			case InventoryType.WaterBottle:
			UseWaterBottle();
			break;
			case InventoryType.WaterBottleWithChemical:
			UseWaterBottleWithChemical();
			break;
			
			case InventoryType.Glove:
			UseGloves();
			break;
			case InventoryType.EarMuffs:
			UseEarMuffs();
			break;
			case InventoryType.Helmet:
			UseHelmet();
			break;
			case InventoryType.SafetyGlasses:
			UseSafetyGlasses();
			break;
			case InventoryType.WinterCoat:
			UseWinterCoat();
			break;
			case InventoryType.BoilerSuitPackage:
			UseBoilerSuitPackage();
			break;
			case InventoryType.BoilerSuit:
			UseBoilerSuit();
			break;
			case InventoryType.LifeJacket:
			UseLifeJacket();
			break;
			case InventoryType.SafetyShoes:
			UseSafetyShoes();
			break;
			case InventoryType.TorchLight:
			UseTorchLight();
			break;
			case InventoryType.WalkieTalkie:
			UseWalkieTalkie();
			break;
			case InventoryType.SafetyHarness:
			UseSafetyHarness();
			break;
			case InventoryType.Key:
			UseKey();
			break;
			case InventoryType.FireExtinguisher:
			UseFireExtinguisher();
			break;
			case InventoryType.Towel:
			UseTowel();
			break;
			case InventoryType.OrangePylon:
			UseOrangePylon();
			break;
			case InventoryType.Ladder:
			UseLadder();
			break;
			case InventoryType.GasFreeingFan:
			UseGasFreeingFan();
			break;
			case InventoryType.FireHose:
			UseFireHose();
			break;
			case InventoryType.GasDetector:
			UseGasDetector();
			break;
			case InventoryType.GasDetectorNotCalibrated:
			UseGasDetectorNotCalibrated();
			break;
			case InventoryType.EntryPermitForm:
			UseEntryPermitForm();
			break;
			case InventoryType.GangwayNet:
			UseGangwayNet();
			break;
		}
		
		Messenger<bool>.Invoke("InventoryReturned", true);
		Hide();
	}
	
	/// <summary>
	/// Drinking. A prior smell in the same opening decides whether the water is safe; without a
	/// smell it is a one-in-three chance of being chemical. Unsafe water leads to the death
	/// callback, and safe water heals only when health is below 5.
	/// </summary>
	private void UseWaterBottle(){

		if(GlobalVariables.bShowDebug) {
            Debug.Log("Using Water Bottle.");
        }
		
		// The flag is cleared in both branches so each smell result is used for one drink at most.
		if(GlobalVariables.bSmelled){
			GlobalVariables.bSmelled = false;
			// Smelled and drinkable falls through to the health check below without a roll.
			if(!GlobalVariables.bWaterCanDrink){
				Hide();
				Messenger<bool>.Invoke("CloseInventoryBox", true);

                // The warning names the player through the format argument. Pressing the dialog
                // button runs callbackChemicalBottle, which applies the penalty and kills the
                // player.
                string text = string.Format(Localisation.instance.GetText("ID_ChemicalBottle_Warning"), PlayerProfile.Nickname);

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                          ExpressionType.Captain_Depress, false, callbackChemicalBottle);
				return;
			}
		}else{
			GlobalVariables.bSmelled = false;
			// Same one-in-three roll as in onLock: Random.Range(0, 3) gives 0, 1 or 2, and 0 means
			// chemical.
			int random = Random.Range(0, 3);
			if(random == 0){
				Hide();
				Messenger<bool>.Invoke("CloseInventoryBox", true);
                
                string text = string.Format(Localisation.instance.GetText("ID_ChemicalBottle_Warning"), PlayerProfile.Nickname);

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                          ExpressionType.Captain_Depress, false, callbackChemicalBottle);
				return;
			}	
		}
		
		// Example: at 3 health points the bottle is consumed and 5 points are added; at 5 or more,
		// the bottle is kept and a health-full notice is shown instead.
		if(PlayerProfile.HealthPoints < 5){
			
			// Clearing bWaterCanDrink also affects onReturn, which treats a water bottle with this
			// flag false as a chemical disposal.
			GlobalVariables.bWaterCanDrink = false;
			HealthManager.instance.IncreasePoint(5);
			InventoryManager.instance.UseInventory(inventoryItem);
			// After the bottle is used up, the inventory manager is asked to check the water and
			// refill it.
			InventoryManager.instance.CheckWaterAndRefillIt();
			
			Messenger<bool>.Invoke("CloseInventoryBox", true);
		}else{
			Hide();
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			
			
			UI_MessageBox_Text.instance.Show(Localisation.instance.GetText("ID_HealthFull"), Color.red, 1.5f, false);
		}
	}
	
	/// <summary>
	/// A known chemical bottle is always lethal: it goes straight to the warning dialog and
	/// callbackChemicalBottle, with no roll and no health check.
	/// </summary>
	private void UseWaterBottleWithChemical(){
		if(GlobalVariables.bShowDebug) {
            Debug.Log("Using Chemcical Bottle.");
        }
		
		Hide();
		Messenger<bool>.Invoke("CloseInventoryBox", true);

        string text = string.Format(Localisation.instance.GetText("ID_ChemicalBottle_Warning"), PlayerProfile.Nickname);

        string[] texts = { text };
        DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                  ExpressionType.Captain_Depress, false, callbackChemicalBottle);
	}
	
	/// <summary>
	/// Worn-item toggle, repeated for each piece of PPE below. Only taking the item off is gated by
	/// CheckPPECanReturn, and putting it on never is. The toggled flag then drives CheckPlayerItems
	/// and the equipped state passed to EquipInventory.
	/// </summary>
	private void UseGloves(){
		if(PlayerProfile.GlovesOn && !CheckPPECanReturn(InventoryType.Glove))
			return;
		
		PlayerProfile.GlovesOn = !PlayerProfile.GlovesOn;
		PlayerController.instance.CheckPlayerItems();
		// Passes the new flag value, so the inventory shows the item as equipped exactly when the
		// profile says it is worn.
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.GlovesOn);
	}
	
	private void UseEarMuffs(){
		if(PlayerProfile.EarMuffsOn && !CheckPPECanReturn(InventoryType.EarMuffs))
			return;
		
		PlayerProfile.EarMuffsOn = !PlayerProfile.EarMuffsOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.EarMuffsOn);
	}
	
	private void UseHelmet(){
		if(PlayerProfile.SafetyHatOn && !CheckPPECanReturn(InventoryType.Helmet))
			return;
		
		PlayerProfile.SafetyHatOn = !PlayerProfile.SafetyHatOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.SafetyHatOn);
	}
	
	private void UseSafetyGlasses(){
		if(PlayerProfile.SafetyGlassesOn && !CheckPPECanReturn(InventoryType.SafetyGlasses))
			return;
		
		PlayerProfile.SafetyGlassesOn = !PlayerProfile.SafetyGlassesOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.SafetyGlassesOn);
	}
	
	private void UseWinterCoat(){
		// No return gate here; WinterCoat is not one of the types CheckPPECanReturn restricts, so
		// the coat toggles freely in every scene.
		PlayerProfile.FreezerWearOn = !PlayerProfile.FreezerWearOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.FreezerWearOn);
	}
	
	private void UseBoilerSuitPackage(){
		if(GlobalVariables.bShowDebug) {
            Debug.Log("Shared scene object type : " + GlobalVariables.sharedSceneObjectType);
        }
		
		// The package works only when the player is at the chief engineer. There it dresses him,
		// turns him to face the player and shows a named thank-you; anywhere else only a
		// wrong-place dialog appears.
		if(GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.ChiefEngineer){
			
			ChiefEngineer.instance.WearBoilerSuit();
			// Consumes a newly built item of the same type rather than the stored inventoryItem.
			InventoryManager.instance.UseInventory(new InventoryItem(InventoryType.BoilerSuitPackage, 2));
			ChiefEngineer.instance.TurnTowardsPlayer();
			
            string text = 
                string.Format(Localisation.instance.GetText("ID_BoilerSuitPackage_Given"), PlayerProfile.Nickname);

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.ChiefEngineer_Happy, false);
		}else{

            string text = Localisation.instance.GetText("ID_BoilerSuitPackageWrongPlace");

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Talk, false);
		}
	}
	
	private void UseBoilerSuit(){
		if(PlayerProfile.BoilerSuitOn && !CheckPPECanReturn(InventoryType.BoilerSuit))
			return;
		
		PlayerProfile.BoilerSuitOn = !PlayerProfile.BoilerSuitOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.BoilerSuitOn);
	}
	
	private void UseLifeJacket(){
		// LifeJacket is not among the types CheckPPECanReturn restricts, so this gate always
		// passes.
		if(PlayerProfile.LifejacketOn && !CheckPPECanReturn(InventoryType.LifeJacket))
			return;
		
		PlayerProfile.LifejacketOn = !PlayerProfile.LifejacketOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.LifejacketOn);
	}
	
	private void UseSafetyShoes(){
		if(PlayerProfile.SafetyShoesOn && !CheckPPECanReturn(InventoryType.SafetyShoes))
			return;
		
		PlayerProfile.SafetyShoesOn = !PlayerProfile.SafetyShoesOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.SafetyShoesOn);
	}
	
	private void UseTorchLight(){
		if(PlayerProfile.TorchLightOn && !CheckPPECanReturn(InventoryType.TorchLight))
			return;
		
		PlayerProfile.TorchLightOn = !PlayerProfile.TorchLightOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.TorchLightOn);
	}
	
	private void UseWalkieTalkie(){
		if(PlayerProfile.WalkieTalkieOn && !CheckPPECanReturn(InventoryType.WalkieTalkie))
			return;
		
		PlayerProfile.WalkieTalkieOn = !PlayerProfile.WalkieTalkieOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.WalkieTalkieOn);
	}
	
	private void UseSafetyHarness(){
		if(PlayerProfile.SafetyHarnessOn && !CheckPPECanReturn(InventoryType.SafetyHarness))
			return;
		
		PlayerProfile.SafetyHarnessOn = !PlayerProfile.SafetyHarnessOn;
		PlayerController.instance.CheckPlayerItems();
		InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.SafetyHarnessOn);
	}
	
	private void UseKey(){
		Hide();
		// The key works only at the storage door. There it unlocks the room, takes control away
		// from the player and plays the go-to-store-room sequence; anywhere else a wrong-key
		// notice is shown.
		if(GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.StorageDoor){
			if(GlobalVariables.bShowDebug) {
                Debug.Log("Using the key to open the store room.");
            }
			
			UI_MessageBox_Text.instance.Show("ID_DoorOpenedWithKeys", Color.green, 1f, true);
			GlobalVariables.bStorageRoomLocked = false;
			PlayerController.instance.SetCharacterControllable(false);
			SequenceManager.instance.PlaySequence(SequenceScene002Type.GoToStoreRoom);
			
			ScoresManager.instance.ScoreGoToStorageRoom();
			Hide();
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			// When the ladder was in use, the player's ladder routine is started on this component
			// as a coroutine.
			if(PlayerProfile.LadderUsed){
				StartCoroutine(PlayerController.instance.UseLadder(0.5f));
			}
		}else{
			Hide();
			UI_MessageBox_Text.instance.Show("ID_WrongKey", Color.red, 1f, true);
			Messenger<bool>.Invoke("CloseInventoryBox", true);
		}
	}
	
	private void UseFireExtinguisher(){
		
		if(GlobalVariables.bShowDebug) {
            Debug.Log("Pre using Fire extinguisher " + GlobalVariables.sharedSceneObjectType + ", " + PlayerProfile.SceneIndex);
        }
		
		// The extinguisher only applies in scene 6 while a smoke drill is running and not yet
		// completed. Using it there is penalised, and the drill flag is cleared at once so a
		// second use takes the else branch.
		if(PlayerProfile.SceneIndex == 6 
		   && GlobalVariables.bSmokeDrillStarted
			&& !PlayerProfile.SmokeDrillCompleted){
			Hide();
			
			if(GlobalVariables.bShowDebug) {
                Debug.Log("Using Fire extinguisher");
            }
			
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			
			GlobalVariables.bSmokeDrillStarted = false;

			ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_FireExtinguisher",
			                                   "ID_DA_Wrong_FireExtinguisher_Suggestion", string.Empty);

            string text = Localisation.instance.GetText("ID_Warning_FireExtinguisher");

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Talk, false, callBackFireExtinguisher);
		}
		else{

            string text = Localisation.instance.GetText("ID_WarningFireExtinguisher_Used");

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Depress, false);
		}
	}
	
	private void UseTowel(){
		if(GlobalVariables.bShowDebug) {
            Debug.Log("Share scene object type is " + GlobalVariables.sharedSceneObjectType);
        }
		
		// Cleaning succeeds only if the pylon has been placed, the towel is unused, and the player
		// is at LeakedOilInfo or MooringStation. At LeakedOil itself the towel never succeeds and
		// falls to the third branch.
		if(PlayerProfile.OrangePylonUsed && !PlayerProfile.TowelUsed
		   && (GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.LeakedOilInfo
			   || GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.MooringStation)){
				// Setting TowelUsed makes onReturn refuse the towel and sends later uses to the
				// already-used message.
				PlayerProfile.TowelUsed = true;
				
				LeakedOilController.instance.CleanLeakedOil();	
				Messenger<bool>.Invoke("LeakedOilCleaned", true);

                // The used towel is stored in the profile as a waste item, serialised to JSON,
                // keeping the scene index the item carries.
                WasteItem item = new WasteItem(inventoryItem.inventoryType, 
											   inventoryItem.sceneIndex);

				PlayerProfile.AddToWasteItems(item.GetJSONData());

                string text = Localisation.instance.GetText("ID_LeakOil_Cleaned");

				string[] texts = {text};
  				DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
				                          ExpressionType.Captain_Happy, false);
		}
		else if(PlayerProfile.TowelUsed){
                string text = Localisation.instance.GetText("ID_Towel_Used");

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                          ExpressionType.Captain_Depress, false);
		}
		else if (GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.LeakedOil
				|| GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.LeakedOilInfo
				|| GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.MooringStation){

                string text = Localisation.instance.GetText("ID_Towel_CantUsed");

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                          ExpressionType.Captain_Depress, false);
		}else{

                string text = Localisation.instance.GetText("ID_Towel_CantUsed_Anywhere");

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                          ExpressionType.Captain_Depress, false);
		}
	}
	
	private void UseOrangePylon(){
		// Pylon use depends on where the player is. At the oil spot it places or takes back the
		// pylon; at the ballast tank it follows a sequence of conditions; anywhere else it takes
		// back a placed pylon or penalises the attempt.
		if(GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.LeakedOilInfo
		   || GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.MooringStation){
			if(!PlayerProfile.OrangePylonUsed){
				OrangePylonController.instance.UseOrangePylon();
				
				Hide();
				Messenger<bool>.Invoke("CloseInventoryBox", true);
			}else{
				// A second use at the oil spot takes the pylon back. ScorePutOrangePylon below
				// still runs on this branch too.
				OrangePylonController.instance.ReturnOrangePylon();
				Messenger<bool>.Invoke("InventoryReturned", true);
			}
			
			// Reads OrangePylonUsed after the controller call, so the equipped state follows
			// whatever the controller left in the profile.
			InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.OrangePylonUsed);
			ScoresManager.instance.ScorePutOrangePylon();
		}else if(GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankOpen
			|| GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankClose){
				
			// Order of the ballast-tank checks: oil must be cleaned first; a pylon still at the
			// oil spot is taken back; an unplaced pylon needs the approval letter; a pylon at the
			// tank cannot be removed while the tank is open; otherwise it is taken back from the
			// tank.
			if(!PlayerProfile.LeakedOilCleaned){
				string text = Localisation.instance.GetText("ID_LeakOilNeedsToCleanFirst");

				string[] texts = {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
										  ExpressionType.Captain_Talk, false);				
			}else if(PlayerProfile.OrangePylonUsed){
				OrangePylonController.instance.ReturnOrangePylon();
				InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.OrangePylonUsed);
				Messenger<bool>.Invoke("InventoryReturned", true);
			}
			else if(!PlayerProfile.OrangePylonUsedBallastTank){
				if(PlayerProfile.ApprovalLetterReceived){
					InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.OrangePylonUsed);
					ScoresManager.instance.ScorePutOrangePylonBallastTank();
					Hide();
					Messenger<bool>.Invoke("CloseInventoryBox", true);
					
					BallastTankPylonController.instance.UseOrangePylon();
					// Placing at the tank consumes the item through UseInventory, after the box
					// has been hidden and closed.
					InventoryManager.instance.UseInventory(inventoryItem);
				}else{
					string text = Localisation.instance.GetText("ID_NoApprovalLetter");
					
					string[] texts = {text};
					DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
					                          ExpressionType.ChiefEngineer_Talk, false);	
				}
			}
			else if(PlayerProfile.BallastTankOpened){
				string text = Localisation.instance.GetText("ID_PylonShouldUseWithBallastTank");
				
				string[] texts = {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
				                          ExpressionType.Captain_Depress, false);					
			}else{
				BallastTankPylonController.instance.ReturnOrangePylon();
				InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.OrangePylonUsed);
			}
		}else{
			if(PlayerProfile.OrangePylonUsed){
				OrangePylonController.instance.ReturnOrangePylon();
				InventoryManager.instance.EquipInventory(inventoryItem, PlayerProfile.OrangePylonUsed);
				
				Messenger<bool>.Invoke("InventoryReturned", true);
			}else{
				// Trying to place the pylon anywhere else costs 200 points and leaves it in the
				// inventory.
				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_PylonPlaced", 
				                                   "ID_DA_Wrong_PylonPlaced_Suggestion", string.Empty);

                string text = Localisation.instance.GetText("ID_OrangePylon_CantPlaced");

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                          ExpressionType.Captain_Depress, false);
			}
		}
	}
	
	private void UseLadder(){
		
		if(GlobalVariables.bShowDebug) {
            Debug.Log("Using ladder on scene index : " + PlayerProfile.SceneIndex);
        }
		// The ladder can only be used in scene 2. There it is placed, scored, consumed and
		// reported with the real UseInventory result; anywhere else only a dialog is shown.
		if(PlayerProfile.SceneIndex == 2){

            string text = Localisation.instance.GetText("ID_LadderFirstTimeUsed");

            string[] texts = { text };
            // The extra arguments pass no callback and false for the final option, unlike the
            // other dialogs here.
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Talk, false, null, false);
			PlayerProfile.FirstTimeLadderUsed = true;
			ScoresManager.instance.ScorePutLadder();
				
			LadderController.instance.UseLadder();
			
			StartCoroutine(PlayerController.instance.UseLadder(0.1f));
			
			bool result = InventoryManager.instance.UseInventory(inventoryItem);
			
			if(GlobalVariables.bShowDebug) {
                Debug.Log("On Return " + result);
            }
			Hide();
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			Messenger<bool>.Invoke("InventoryReturned", result);
		}
		else{

            string text = Localisation.instance.GetText("ID_LadderCantUsed");

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Depress, false);
		}
	}
	
	private void UseGasFreeingFan(){
		
		if(GlobalVariables.bShowDebug) {
            Debug.Log(GlobalVariables.sharedSceneObjectType);
        }
		
		// Fan use needs the ballast tank, the tank open, and the gas detector already used.
		// Skipping the detector costs one compliance point and 200 score points and leaves the fan
		// in the inventory.
		if(GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankOpen
		   || GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankClose){
			if(!PlayerProfile.BallastTankOpened){
				
				string text = Localisation.instance.GetText("ID_NeedBallastTankOpened");
							
				string[] texts = {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
												  ExpressionType.Captain_Talk, false);	
			}else if (!PlayerProfile.GasDetectorUsed){
				
				ComplianceManager.instance.ReducePoint(1);

				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_GasDetectorNotUsed", 
				                                   "ID_DA_Wrong_GasDetectorNotUsed_Suggestion", string.Empty);
				
				string text = Localisation.instance.GetText("ID_NoGasDetector_Used");

				string[] texts = {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
				                          ExpressionType.Captain_Depress, false);					
			}else if(PlayerProfile.GasDetectorUsed){
				GasFreeingPanController.instance.UseGasFreeingPan();
				PlayerProfile.GasFreeingPanUsed = true;

				// Both the fan-used and all-gases-freed flags are set together; the fan is then
				// consumed and the box closed.
				PlayerProfile.FreedAllGases = true;
				
				string text = Localisation.instance.GetText("ID_GasFreeingFanCompleted");

                string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0.5f,
				                          ExpressionType.Captain_Happy, false);
				
				InventoryManager.instance.UseInventory(inventoryItem);
				Hide();
				Messenger<bool>.Invoke("InventoryReturned", true);
				Messenger<bool>.Invoke("CloseInventoryBox", true);
			}
		}
		else{

            string text = Localisation.instance.GetText("ID_GasFreeingFan_WrongPlace");

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Depress, false);
		}
	}
	
	private void UseFireHose(){
		// The hose works only at the ballast tank and only once it is open. The closed-tank case
		// returns without a penalty, while any other place costs 200 points.
		if(GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankOpen
		   || GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankClose){
			if(!PlayerProfile.BallastTankOpened){

				string text = Localisation.instance.GetText("ID_BallastTankShouldOpen");

				string[] texts = { text };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
				                          ExpressionType.Captain_Depress, false);
				
				return;
			}
			
			ScoresManager.instance.ScoreUseFirehose();
			FirehoseController.instance.UseFirehose();

			InventoryManager.instance.UseInventory(inventoryItem);
			
			Messenger<bool>.Invoke("InventoryReturned", true);
			Hide();
		}else {

			ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_GasFreeingFanPlaced", 
			                                   "ID_DA_Wrong_GasFreeingFanPlaced_Suggestion", string.Empty);

            string text = Localisation.instance.GetText("ID_GasFreeingFan_WrongPlace");

            string[] texts = { text };
            DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
                                      ExpressionType.Captain_Depress, false);
		}
	}
	
	private void UseGasDetector(){
		// The calibrated detector scores only at an open ballast tank. It also opens the panel in
		// scenes 2 and 13 wherever the player is, but without scoring. At a closed tank outside
		// those scenes it falls to the penalty branch.
		if((GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankOpen
		   || GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankClose)
		   && PlayerProfile.BallastTankOpened){
				ScoresManager.instance.ScoreUseDetectorTop();
				
				Hide();
				
				// Set before the panel is shown, so GasDetectorPanelBox can tell which detector
				// opened it.
				GlobalVariables.bUsingCalibratedGasDetector = true;
				
				Messenger<bool>.Invoke("CloseInventoryBox", true);
				GasDetectorPanelBox.instance.Show();
		}
		else if(PlayerProfile.SceneIndex == 2
            || PlayerProfile.SceneIndex == 13){
			Hide();
			GlobalVariables.bUsingCalibratedGasDetector = true;
			
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			GasDetectorPanelBox.instance.Show();
		}else{
			ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_GasDetectorPlaced", 
			                                   "ID_DA_Wrong_GasDetectorPlaced_Suggestion", string.Empty);
			string text = Localisation.instance.GetText("ID_GasDetector_WrongPlace");

			string[] texts = {text};
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
			                          ExpressionType.Captain_Depress, false);
		}
	}
	
	private void UseGasDetectorNotCalibrated(){
		// Unlike the calibrated detector, this one opens the panel at the ballast tank whether or
		// not the tank is open, and never scores; only the flag differs.
		if(GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankOpen
		   || GlobalVariables.sharedSceneObjectType == SharedSceneObjectType.BallastTankClose){			
			GlobalVariables.bUsingCalibratedGasDetector = false;
			
			Hide();
			
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			GasDetectorPanelBox.instance.Show();
		}
		else if(PlayerProfile.SceneIndex == 2 
            || PlayerProfile.SceneIndex == 13){
			Hide();
			GlobalVariables.bUsingCalibratedGasDetector = false;
			
			Messenger<bool>.Invoke("CloseInventoryBox", true);
			GasDetectorPanelBox.instance.Show();
		}else{
			ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_GasFreeingFanPlaced", 
			                                   "ID_DA_Wrong_GasFreeingFanPlaced_Suggestion", string.Empty);
			string text = Localisation.instance.GetText("ID_GasFreeingFan_WrongPlace");
			
			string[] texts = {text};
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
			                          ExpressionType.Captain_Depress, false);
		}
	}

	private void UseEntryPermitForm(){
		// With the approval letter already received, the item-receiver box opens instead of the
		// permit form; either way this popup and the inventory close.
		if(PlayerProfile.ApprovalLetterReceived)
			ItemReceiverBox.instance.Show();
		else
			UI_EntryPermitFormBox.instance.Show();
		
		Hide();
		Messenger<bool>.Invoke("CloseInventoryBox", true);
	}

	private void UseGangwayNet() {
		// The net can only be fixed in scene 14; the final Hide runs on both branches.
		if (PlayerProfile.SceneIndex == 14) {

			string text = Localisation.instance.GetText("ID_GangwayNet_Fixed");
			
			string[] texts = { text };
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
			                          ExpressionType.Captain_Happy, false);
			
			GangwayNetController.instance.FixGangwayNet();
			// Consumes a newly built GangwayNet item rather than the stored inventoryItem.
			InventoryManager.instance.UseInventory(new InventoryItem(InventoryType.GangwayNet, 2));

			ScoresManager.instance.ScoreFixNet();
			Messenger<bool>.Invoke("CloseInventoryBox", true);
		} else {
			string text = Localisation.instance.GetText("ID_GangwayNet_WrongPlace");

			string[] texts = { text };
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
			                          ExpressionType.Captain_Depress, false);
		}
		
		Hide();
	}

	// Callback function from the DialogBox button event

	private int callbackThrowOnBoard(bool val){

		// Runs only after the throw-away dialog's button, so the reputation loss follows the score
		// penalty applied in onReturn. The bool argument is ignored.
		ReputationManager.instance.ReducePoint(5);
		return 0;
	}

	private int callbackChemicalBottle(bool val){
		// The chemical-bottle penalty and the player's death happen only when the warning dialog's
		// button is pressed, not when the bottle is drunk.
		ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_DrunkChemicalBottle", 
		                                   "ID_DA_Wrong_DrunkChemicalBottle_Suggestion", string.Empty);
		PlayerController.instance.MakePlayerDead();
		Messenger<bool>.Invoke("CloseInventoryBox", true);
		return 0;
	}

	private int callBackFireExtinguisher(bool val){
		
		SequenceManager.instance.PlaySequence(SequenceScene007Type.UseFireExtinguisher);
		
		// ResetSmoke is scheduled by name through MonoBehaviour.Invoke, three seconds after the
		// sequence starts. Renaming the method stops it from being called.
		Invoke("ResetSmoke", 3f);
		return 0;
	}


	
	private void ResetSmoke(){
		// Repeats the clear done in UseFireExtinguisher, after the extinguisher sequence has
		// started.
		GlobalVariables.bSmokeDrillStarted = false;
	}

	private void RestartLevel() {

		LoadingBox.instance.StartRestartLevelAsync();
	}

	/// <summary>
	/// Decides whether a worn item may be taken off. Types outside the listed nine always pass with
	/// no side effects. For listed types, a refusal shows a dialog, costs 200 points and hides the
	/// box before returning false.
	/// </summary>
	private bool CheckPPECanReturn(InventoryType type) {

		if (type == InventoryType.BoilerSuit
			|| type == InventoryType.EarMuffs
			|| type == InventoryType.Glove
			|| type == InventoryType.Helmet
			|| type == InventoryType.SafetyGlasses
			|| type == InventoryType.SafetyShoes
			|| type == InventoryType.TorchLight
			|| type == InventoryType.WalkieTalkie
			|| type == InventoryType.SafetyHarness) {

			// Scenes 9, 10, 13, 14 and 15 are restricted until both the gangway net and the stairs
			// are fixed. In every other scene, or once both are fixed, every listed type passes.
			if((PlayerProfile.SceneIndex != 9
			   && PlayerProfile.SceneIndex != 10
			   && PlayerProfile.SceneIndex != 13
               && PlayerProfile.SceneIndex != 14
               && PlayerProfile.SceneIndex != 15)
			   ||(PlayerProfile.GangwayNetFixed && PlayerProfile.GangwayStairsFixed)){
				return true;
			} else if(PlayerProfile.SceneIndex == 9
                      || PlayerProfile.SceneIndex == 10) {
				
				// In scenes 9 and 10, only ear muffs, harness, torch and walkie-talkie may come
				// off. Example: a helmet in scene 10 with the net unfixed is refused.
				if(type == InventoryType.EarMuffs
					|| type == InventoryType.SafetyHarness
					|| type == InventoryType.TorchLight
					|| type == InventoryType.WalkieTalkie){
					return true;	
				}
			} else if(PlayerProfile.SceneIndex == 15) {
				// Scene 15 is the strictest: only ear muffs may come off, so a torch there is
				// refused and penalised.
				if(type == InventoryType.EarMuffs
					){
					return true;	
				}
			}else{
				// This branch covers scenes 13 and 14 and allows the same four items as scenes 9
				// and 10.
				if(type == InventoryType.EarMuffs
					|| type == InventoryType.SafetyHarness
					|| type == InventoryType.TorchLight
					|| type == InventoryType.WalkieTalkie){
					return true;	
				}
			}

            // Reached only by a listed type that none of the scene rules allowed.
            string text = Localisation.instance.GetText("ID_PPEReturned_NotRight");
			 

			string[] texts = {text};
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0,
			                          ExpressionType.Captain_Depress, false);

			ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_ReturnPPEItemOnDuty", 
			                                   "ID_DA_Wrong_ReturnPPEItemOnDuty_Suggestion", string.Empty);

			Hide();
			return false;
		} 

		// Non-PPE types pass, which lets onReturn call this gate for every item type.
		return true;
	}
}
