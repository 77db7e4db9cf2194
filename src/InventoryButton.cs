/*
 * Drives one inventory slot button, bound by inventoryIndex to one entry of the PlayerProfile
 * inventory array. UpdateInventory reads that entry and wraps it in an InventoryItem. It then sets
 * the icon through InventoryManager and shows the equip marker and its text when the item is
 * equipped. The wrapped item is cached in inventoryItem, which a later click passes to
 * PopupItemUsageBox. A click before the first UpdateInventory, or on an empty slot, finds null and
 * shows an error message instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InventoryButton : MonoBehaviour 
{
	public 	UI_Button 		btnInventory;

	public 	Sprite 			originalSprite;
	public 	Image 			iconInventory;
	public  GameObject      objEquip;

	public 	int inventoryIndex;
    public  FontSelector    txtEquip;

    private InventoryItem inventoryItem;

    void Start()
    {
		// The click handler is named here by a string, so renaming onInventoryClicked needs this
		// string changed too.
		btnInventory.AddEventListener(gameObject, "onInventoryClicked", "onSelectionChanged");
    }

	public void UpdateInventory()
	{
		Hashtable[] items = PlayerProfile.GetInventoryArray();
		// inventoryIndex must lie inside the profile's array, and a null entry means the slot is
		// empty.
		Hashtable item = items[inventoryIndex];
		if(item != null)
		{
			InventoryItem invItem = new InventoryItem(item);
            inventoryItem = invItem;
			iconInventory.sprite = InventoryManager.instance.GetInventoryIcon(invItem.inventoryType);
            // This overrides the normal towel icon once the leaked oil has been cleaned.
            if (PlayerProfile.LeakedOilCleaned && invItem.inventoryType == InventoryType.Towel)
            {
                iconInventory.sprite = InventoryManager.instance.crumbledTowel;
            }
			iconInventory.SetNativeSize();



            if (invItem.hasEquipped)
            {
                objEquip.SetActive(true);
                UpdateText(invItem.inventoryType);
                
            }
            else
            {
                objEquip.SetActive(false);
            }
		}
		else
		{
			// An empty slot falls back to the inspector sprite and clears the cached item, so a
			// click reports that nothing is there.
			iconInventory.sprite = originalSprite;
			iconInventory.SetNativeSize();
            inventoryItem = null;
            objEquip.SetActive(false);
		}
	}

    private void UpdateText(InventoryType type)
    {
        // Wearable types read "ID_WearingIt"; every other equipped type reads "ID_InUse".
        if (type     == InventoryType.BoilerSuit ||
            type    == InventoryType.EarMuffs ||
            type    == InventoryType.Glove ||
            type    == InventoryType.Helmet ||
            type    == InventoryType.LifeJacket ||
            type    == InventoryType.SafetyGlasses ||
            type    == InventoryType.SafetyShoes ||
            type    == InventoryType.WinterCoat || 
            type    == InventoryType.SafetyHarness
           )
        {
            txtEquip.SetText("ID_WearingIt", true);
        }
        else
        {

            txtEquip.SetText("ID_InUse", true);
        }
    }


    private void onInventoryClicked(int btnIndex)
    {
        if (inventoryItem != null)
            PopupItemUsageBox.instance.Show(inventoryItem);
        else
        {
            UI_MessageBox_Text.instance.Show("No inventory item found.", Color.red, 1.0f, false);
        }
    }
}
