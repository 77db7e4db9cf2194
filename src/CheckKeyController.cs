/*
 * Checks that the storage room is locked and its key handed back. CheckKeyReturned enables the box
 * collider and returns false while the room is unlocked or the key is still in the inventory, and
 * disables it and returns true once both are done. CheckKey deducts 200 points and shows a
 * captain's message for the first failing condition, and only re-runs CheckKeyReturned when
 * neither fails.
 */
using UnityEngine;

public class CheckKeyController : MonoBehaviour {

	public GameObject objGangwayNet;

	public BoxCollider boxCollider;

	// Singleton Management
	private static CheckKeyController s_Instance = null;
	public static CheckKeyController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(CheckKeyController)) as CheckKeyController;
				if (s_Instance == null)
					Debug.Log("Could not locate an CheckKeyController object. \n You have to have exactly one CheckKeyController in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit(){
		s_Instance = null;
	}
	// ================================
	
	void Start () {
		// The first collider update runs half a second after Start, and its returned bool is
		// discarded.
		Invoke("CheckKeyReturned", 0.5f);
	}

	public bool CheckKeyReturned()
	{
		if (!GlobalVariables.bStorageRoomLocked || InventoryManager.instance.HasInInventory(InventoryType.Key) != null)
		{
			boxCollider.enabled = true;
			return false;
		}
		else
		{
			boxCollider.enabled = false;
			return true;
		}
	}

	public void CheckKey()
	{
		// The unlocked test comes first: if the room is unlocked and the key is also held, only
		// the locked-room penalty and message apply.
		if (!GlobalVariables.bStorageRoomLocked)
		{
			ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_LockedStorageRoom", "ID_DA_Wrong_LockedStorageRoom_Suggestion");
			string s = Localisation.instance.GetText("ID_DoorLock_Wrong");
			DialogBox_Cabin.instance.ShowWithTexts(new string[]{s}, 0, ExpressionType.Captain_Talk, false, null, true);
		}
		else if (InventoryManager.instance.HasInInventory(InventoryType.Key) != null)
		{
			ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_ForgotKeyReturn", "ID_DA_Wrong_ForgotKeyReturn_Suggestion");
			string s = Localisation.instance.GetText("ID_KeyForgotToReturn");
			DialogBox_Cabin.instance.ShowWithTexts(new string[]{s}, 0, ExpressionType.Captain_Talk, false, null, true);
		}
		else
		{
			CheckKeyReturned();
		}
	}
}
