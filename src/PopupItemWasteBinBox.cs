/*
 * Popup singleton that lists the player's waste items. Show locks character control and rebuilds
 * one WasteItemButton per non-null profile entry under parentItems, and Hide gives control back.
 * Every rebuild despawns the previous buttons first, and an empty result shows a placeholder text
 * object instead.
 */
using UnityEngine;
using System.Collections;

public class PopupItemWasteBinBox : HUDBox 
{
	static PopupItemWasteBinBox s_Instance = null;
	
	public static PopupItemWasteBinBox instance
	{ 
		get
		{ 
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(PopupItemWasteBinBox)) as PopupItemWasteBinBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an PopupItemWasteBinBox object. \n You have to have exactly one PopupItemWasteBinBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{ 
		s_Instance = null;
	}

	public WasteItemButton wasteItemButton;
	public GameObject objTextNoWasteItems;

	public Transform parentItems;

	/// <summary>
	/// Tracks the buttons currently spawned; it is created in Started, so PopulateData relies on
	/// Started having run first.
	/// </summary>
	ArrayList wasteItems;

	protected override void Started ()
	{
		wasteItems = new ArrayList();
	}

	public override void Show()
	{
		base.Show ();

		if(PlayerController.instance)
			PlayerController.instance.SetCharacterControllable(false);

		PopulateData();
	}

	public override void Hide()
	{
		base.Hide ();

		if(PlayerController.instance)
			PlayerController.instance.SetCharacterControllable(true);
	}

	public void PopulateData()
	{
		RemoveItems();

		// Null entries in the profile array are skipped, so index counts only the buttons actually
		// spawned.
		Hashtable[] ht = PlayerProfile.GetWasteItemArray();

		int index = 0;
		foreach(Hashtable item in ht)
		{
			if(item == null)
				continue;
			WasteItem wasteItem = new WasteItem(item);
			WasteItemButton wasteItemButton = SpawnManager.instance.SpawnWasteItemButton(Vector3.zero);
			wasteItemButton.Initialise(wasteItem);
			// Assigning parent keeps world transforms, so rotation and local scale are reset
			// afterwards to fit the button to parentItems.
			wasteItemButton.transform.parent = parentItems;
			wasteItemButton.transform.rotation = Quaternion.identity;
			wasteItemButton.transform.localScale = new Vector3(1, 1, 1);

			wasteItems.Add(wasteItemButton);
			index++;
		}

		// index is zero when the array was empty or every entry was null.
		if(index <= 0)
		{
			objTextNoWasteItems.SetActive(true);
		}
		else
		{
			objTextNoWasteItems.SetActive(false);
		}
	}

	/// <summary>
	/// Despawning and clearing first means repeated Show calls never stack duplicate buttons.
	/// </summary>
	void RemoveItems()
	{
		foreach(WasteItemButton wasteItem in wasteItems)
			wasteItem.DeSpawn();

		wasteItems.Clear();
	}

	void RefreshWasteItems()
	{
		PopulateData();
	}
}
