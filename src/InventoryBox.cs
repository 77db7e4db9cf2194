/*
 * Inventory HUD panel that, while open, takes movement and camera input away from the player and
 * refreshes every inventory button. Messenger events can refresh it or close it. Listeners are
 * added in OnEnable and removed in OnDisable, so they follow the object's active state.
 */
using UnityEngine;
using System.Collections;

public class InventoryBox : HUDBox
{
	public InventoryButton[] btnInventories;

	public UnityEngine.UI.Image[] iconInventories;
	public Sprite originalSprite;

	public Hashtable inventoryTable;
	
	#region Singleton
	static InventoryBox s_Instance = null;
	public static InventoryBox instance
	{
		get 
		{
			// The scene is searched only while the cached field is null; a failed search leaves it
			// null, so the next access searches again.
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(InventoryBox)) as InventoryBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	#endregion

	protected override void Started ()
	{
		inventoryTable = new Hashtable ();
	}

	public override void Show ()
	{
		base.Show();
		if(CameraController.instance)
		{
			CameraController.instance.DisableInput();
		}
		PlayerController.instance.SetCharacterControllable (false);
		PlayerController.instance.StopMoving ();
		UpdateInventory ();
	}

	void UpdateInventory()
	{
		foreach (InventoryButton item in btnInventories) 
		{
			item.UpdateInventory();	
		}
	}
	
	public override void Hide ()
	{
		base.Hide();
		// When PlayerProfile.SceneIndex is 2, closing the box leaves player control off.
		if (PlayerProfile.SceneIndex != 2 && PlayerController.instance != null) 
		{
			PlayerController.instance.SetCharacterControllable (true);	
		}

		if(CameraController.instance)
		{
			CameraController.instance.EnableInput();
		}
	}

	void OnEnable()
	{
		Messenger<bool>.AddListener("InventoryReturned", new Callback<bool>(OnInventoryReturned));
		Messenger<bool>.AddListener("CloseInventoryBox", new Callback<bool>(CloseInventoryBox));
	}

	void OnDisable()
	{
		// A new Callback wrapping the same method still matches the one added in OnEnable, because
		// delegates compare equal by target and method.
		Messenger<bool>.RemoveListener("InventoryReturned", new Callback<bool>(OnInventoryReturned));
		Messenger<bool>.RemoveListener("CloseInventoryBox", new Callback<bool>(CloseInventoryBox));
	}

	void OnInventoryReturned(bool val)
	{
		if(val)
		{
			UpdateInventory();
		}
	}

	void CloseInventoryBox(bool val)
	{
		Hide();
	}
}
