/*
 * Marks a hotspot in the first scene that starts hidden. When entered, it plays a connect sound
 * and acts on objectType: it opens the cabin door, opens the telephone or bookshelf menu, or picks
 * up the keys.
 */
using UnityEngine;

public class Scene001_InteractiveObject : HUDBox {
	public Scene001ObjectType objectType;

	protected override void Started () {
		base.Started ();

		Hide();
	}

	public override void Show() {
		// The keys prompt does not show once a key is in the inventory.
		if(objectType == Scene001ObjectType.Keys) {
			if(!InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.Key, (int)Scene001ObjectType.Null), false)) {
				base.Show();
			}
		} else {
			base.Show();
		}
	}

	protected override void onEnter () {
		SoundManager.instance.PlaySFX (SFXType.SFX_Connect, Vector3.zero, 1.0f);

		switch(objectType) {
		case Scene001ObjectType.CabinDoor:
			DoorManager.instance.OpenLvl01CabinDoor();
			break;
		case Scene001ObjectType.Telephone:
			IngameMenuManager.instance.CreateBox(IngameMenuType.TelephoneMenu);
			break;
		case Scene001ObjectType.Shelf:
			ScoresManager.instance.ScoreEnterBookshelf();
			IngameMenuManager.instance.CreateBox(IngameMenuType.BookShelfMenu);
			break;
		case Scene001ObjectType.Keys:
			ScoresManager.instance.ScoreGetKeys();
			if(InventoryManager.instance.HasInInventory(InventoryType.Key) == null) {
				InventoryItem	item = GetComponent<InventoryItemObject>().ToInventoryItem();
				// The object hides only if AddInventory succeeds, but the key checks run either
				// way.
				if(InventoryManager.instance.AddInventory(item, true)) Hide();
				CheckKeyController.instance.CheckKeyReturned();
				KeyController.instance.RemoveKey();
			}
			break;
		}



	}

	void CloseDoor() {


	}
}
