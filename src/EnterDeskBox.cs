/*
 * A HUD box for sitting at the desk. Entering hides the main HUD, moves the camera to the desk
 * view and locks player movement, and leaving undoes all three. The desk light controls the
 * telephone list and the water bottle and condom pickups, and each pickup shows only while its
 * item is not in the inventory. CheckDeskLight redraws this state after a light toggle, on entry,
 * shortly after start, and on every InventoryReturned message while the script is enabled.
 */
using UnityEngine;

public class EnterDeskBox : HUDBox {

	public ItemAnimator Background;
	public GameObject RealtimeLight;

	public GameObject objTelephoneList;
	public GameObject objBottle;
	public GameObject objCondom;

	public UI_Button btnDeskLight;
	public UI_Button btnReadTelephoneList;

	public ItemAnimator itemDeskLight;
	public ItemAnimator itemReadTelephoneList;
	public ItemAnimator itemClose;
	public ItemAnimator itemDeskEnter;

	public bool bLightOn = false;

	protected override void Started()
    {
    	btnDeskLight.AddEventListener(gameObject, "onDeskLight", "onSelectionChanged");
        btnReadTelephoneList.AddEventListener(gameObject, "onReadTelephoneList", "onSelectionChanged");

		Invoke("CheckDeskLight", 0.1f); //This one is called because the item properties item added to inventory should be checked when it gets back from inventory
    }

	protected override void OnScriptEnable() {
		base.OnScriptEnable();
		Messenger<bool>.AddListener("InventoryReturned", InventoryReturned);
    }
    
    protected override void OnScriptDisable() {
		base.OnScriptDisable();
		Messenger<bool>.RemoveListener("InventoryReturned", InventoryReturned);
    }

	/// <summary>
	/// The bool payload is ignored; any return simply triggers a redraw.
	/// </summary>
	private void InventoryReturned(bool val)
	{
		CheckDeskLight();
	}

	public void CheckDeskLight()
    {
    	if (bLightOn)
    	{
			RealtimeLight.SetActive(true);
			objTelephoneList.SetActive(true);
			btnReadTelephoneList.gameObject.SetActive(true);
			itemReadTelephoneList.ShowAnimations();

			// A new InventoryItem of each type is built to query the inventory. A held item hides
			// the desk copy; an item not held is reactivated, and its SelectableObject objects are
			// enabled again on every redraw.
			if (InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.WaterBottle, 0), false))
			{
				if (GlobalVariables.bShowDebug)
					Debug.Log("Settin bottle : false");
				objBottle.SetActive(false);
			}
			else
			{
				if (GlobalVariables.bShowDebug)
					Debug.Log("Settin bottle : true");
				objBottle.SetActive(true);
				objBottle.GetComponent<SelectableObject>().EnableObjects();
			}

			if (InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.Condom, 0), false))
			{
				objCondom.SetActive(false);
			}
			else
			{
				objCondom.SetActive(true);
				objCondom.GetComponent<SelectableObject>().EnableObjects();
			}
    	}
    	else
    	{
    		// With the light off, both pickups are hidden whether or not they are held.
    		RealtimeLight.SetActive(false);
			objTelephoneList.SetActive(false);
			itemReadTelephoneList.HideAnimations();
			btnReadTelephoneList.gameObject.SetActive(false);
			objBottle.SetActive(false);
			objCondom.SetActive(false);
    	}
    }

    protected override void onEnter()
    {
        base.onEnter();
		
		IngameHUDMenu.instance.Hide();

		CameraController.instance.GoToDeskView();

        Background.ShowAnimations();
        itemDeskLight.ShowAnimations();
        itemClose.ShowAnimations();
		itemDeskEnter.HideAnimations();
		
		// Movement stays locked until onBack restores it.
		PlayerController.instance.SetCharacterControllable(false);

        CheckDeskLight();
    }
    
    protected override void onBack()
    {
        base.onBack();

        CameraController.instance.GoBackToNormal();

		IngameHUDMenu.instance.Show();

        Background.HideAnimations();
        itemDeskLight.HideAnimations();
		itemReadTelephoneList.HideAnimations();
        itemClose.HideAnimations();
		itemDeskEnter.ShowAnimations();

		PlayerController.instance.SetCharacterControllable(true);
    }

    private void onDeskLight()
    {
    	bLightOn = !bLightOn;

    	CheckDeskLight();

    }

	private void onReadTelephoneList()
    {
		// The score check runs on every press, before the menu opens.
		ScoresManager.instance.ScoreCheckTelephoneList();
		IngameMenuManager.instance.CreateBox(IngameMenuType.TelephoneListMenu);
    }
}
