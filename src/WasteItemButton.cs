/*
 * One pooled entry in the waste item list. Initialise stores the item and sets its icon. A throw
 * click judges the item against the bin in GlobalVariables.sharedSceneObjectType, which the last
 * TriggerArea the player entered set. A wrong item costs one reputation point and 300 points and
 * leaves the inventory unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class WasteItemButton : PoolObject {
	public UI_Button btnThrow;
	public Image iconInventory;
	private WasteItem wasteItem;

	/// <summary>
	/// Hooks the button to this object's handlers by method name, so renaming onThrowClicked breaks
	/// the link.
	/// </summary>
	protected override void Started(){
		btnThrow.AddEventListener(gameObject, "onThrowClicked", "onSelectionChanged");
	}
	
	public void Initialise(WasteItem item){
		this.wasteItem = item;
		// Towels use the crumbled towel sprite instead of the regular inventory icon.
		if(item.inventoryType == InventoryType.Towel){
			iconInventory.sprite = InventoryManager.instance.crumbledTowel;
		}else{
			iconInventory.sprite = InventoryManager.instance.GetInventoryIcon(item.inventoryType);
		}
		
		// Resizes the image to whichever sprite was chosen, so icons keep their own proportions.
		iconInventory.SetNativeSize();
	}

	void onThrowClicked(){
		if(GlobalVariables.bShowDebug)	Debug.Log("Throw Clicked on scene : "+GlobalVariables.sharedSceneObjectType);

		// The bin comes from the player's location, not the button, so the same item passes at one
		// bin and fails at another.
		switch(GlobalVariables.sharedSceneObjectType){
		// The black bin accepts the towel and both lubricant cans.
		case SharedSceneObjectType.WasteBin_Black:
			if(wasteItem.inventoryType == InventoryType.Towel){
				string text = Localisation.instance.GetText("ID_CorrectBin_Towel");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Happy, false, null, false);
				// Each correct throw does the same steps: take the item from the inventory, record
				// the throw, score it, set its flag, count it and refresh the list.
				PlayerProfile.UseInventory(new InventoryItem(wasteItem.inventoryType, wasteItem.sceneIndex));
				PlayerProfile.ThrowWasteItem(wasteItem);
				PlayerProfile.TowelThrown = true;
				ScoresManager.instance.ScoreRubbishCorrectBinThrown(wasteItem.inventoryType);
				PlayerProfile.ThrownWasteItemCount++;
				// DontRequireReceiver avoids an error when no parent defines RefreshWasteItems.
				SendMessageUpwards("RefreshWasteItems", SendMessageOptions.DontRequireReceiver);
			}else if(wasteItem.inventoryType == InventoryType.WasteCan01 || wasteItem.inventoryType == InventoryType.WasteCan02){
				string text = Localisation.instance.GetText("ID_CorrectBin_LubricantCan");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Happy, false, null, false);
				PlayerProfile.UseInventory(new InventoryItem(wasteItem.inventoryType, wasteItem.sceneIndex));
				PlayerProfile.ThrowWasteItem(wasteItem);
				ScoresManager.instance.ScoreRubbishCorrectBinThrown(wasteItem.inventoryType);

				if(wasteItem.inventoryType == InventoryType.WasteCan01){
					PlayerProfile.WasteCan01Thrown = true;
				}else{
					PlayerProfile.WasteCan02Thrown = true;
				}
				// Counts one per correct throw across all bins; e.g. a towel and then a can leave
				// it two higher.
				PlayerProfile.ThrownWasteItemCount++;
				SendMessageUpwards("RefreshWasteItems", SendMessageOptions.DontRequireReceiver);
			}else{
				string text = Localisation.instance.GetText("ID_WrongBin");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Depress, false, null, false);
				ReputationManager.instance.ReducePoint(1);
				ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_BinBlack", "ID_DA_Wrong_BinBlack_Suggestion");
			}
			break;
		// The blue bin accepts either plastic item.
		case SharedSceneObjectType.WasteBin_Blue:
			if(wasteItem.inventoryType == InventoryType.WastePlastic01 || wasteItem.inventoryType == InventoryType.WastePlastic02){
				string text = Localisation.instance.GetText("ID_CorrectBin_Plastic");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Happy, false, null, false);
				PlayerProfile.UseInventory(new InventoryItem(wasteItem.inventoryType, wasteItem.sceneIndex));
				PlayerProfile.ThrowWasteItem(wasteItem);
				ScoresManager.instance.ScoreRubbishCorrectBinThrown(wasteItem.inventoryType);
				
				if(wasteItem.inventoryType == InventoryType.WastePlastic01){
					PlayerProfile.WastePlastic01Thrown = true;
				}else{
					PlayerProfile.WastePlastic02Thrown = true;
				}
				PlayerProfile.ThrownWasteItemCount++;
				SendMessageUpwards("RefreshWasteItems", SendMessageOptions.DontRequireReceiver);
			}else{
				string text = Localisation.instance.GetText("ID_WrongBin");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Depress, false, null, false);
				ReputationManager.instance.ReducePoint(1);
				ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_BinBlue", "ID_DA_Wrong_BinBlue_Suggestion");
			}
			break;
		// The red bin accepts only alcohol.
		case SharedSceneObjectType.WasteBin_Red:
			if(wasteItem.inventoryType == InventoryType.Alcohol){
				string text = Localisation.instance.GetText("ID_CorrectBin_Alcohol");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Happy, false, null, false);
				PlayerProfile.UseInventory(new InventoryItem(wasteItem.inventoryType, wasteItem.sceneIndex));
				PlayerProfile.ThrowWasteItem(wasteItem);
				ScoresManager.instance.ScoreRubbishCorrectBinThrown(wasteItem.inventoryType);

				PlayerProfile.AlcoholThrown = true;
				PlayerProfile.ThrownWasteItemCount++;
				SendMessageUpwards("RefreshWasteItems", SendMessageOptions.DontRequireReceiver);
			}else{
				string text = Localisation.instance.GetText("ID_WrongBin");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Depress, false, null, true);
				ReputationManager.instance.ReducePoint(1);
				ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_BinRed", "ID_DA_Wrong_BinRed_Suggestion");
			}
			break;
		// The yellow bin accepts either wood item.
		case SharedSceneObjectType.WasteBin_Yellow:
			if(wasteItem.inventoryType == InventoryType.WasteWood01 || wasteItem.inventoryType == InventoryType.WasteWood02){
				string text = Localisation.instance.GetText("ID_CorrectBin_Woods");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Happy, false, null, false);
				PlayerProfile.UseInventory(new InventoryItem(wasteItem.inventoryType, wasteItem.sceneIndex));
				PlayerProfile.ThrowWasteItem(wasteItem);
				ScoresManager.instance.ScoreRubbishCorrectBinThrown(wasteItem.inventoryType);

				if(wasteItem.inventoryType == InventoryType.WasteWood01){
					PlayerProfile.WasteWoods01Thrown = true;
				}else{
					PlayerProfile.WasteWoods02Thrown = true;
				}
				PlayerProfile.ThrownWasteItemCount++;
				SendMessageUpwards("RefreshWasteItems", SendMessageOptions.DontRequireReceiver);
			}else{
				string text = Localisation.instance.GetText("ID_WrongBin");
				string[] texts = new string[1] {text};
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0, ExpressionType.Captain_Depress, false, null, false);
				ReputationManager.instance.ReducePoint(1);
				ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_BinYellow", "ID_DA_Wrong_BinYellow_Suggestion");
			}
			break;
			// Not at a known bin: only the wrong-bin dialog, with no score or reputation penalty.
			default:
			string wrongBinText = Localisation.instance.GetText("ID_WrongBin");
			string[] wrongBinTexts = new string[1] {wrongBinText};
			DialogBox_Cabin.instance.ShowWithTexts(wrongBinTexts, 0, ExpressionType.Captain_Depress, false, null, false);
			break;
		}
	}
}
