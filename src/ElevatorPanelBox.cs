/*
 * A HUD box for the elevator-panel desk view, where the desk-light toggle controls everything
 * else. With bLightOn set, CheckDeskLight turns on the light and the telephone list. It also lets
 * CheckBottleStatus show the bottle and its collect button only while the bottle is not in the
 * inventory. With the light off, all of these are hidden. Listeners are wired in Started, and
 * onEnter re-runs the check so the box matches the light state each time it opens.
 */
using UnityEngine;

public class ElevatorPanelBox: HUDBox {

	public ItemAnimator Background;
	public GameObject RealtimeLight;

	public GameObject objBottle;
	public GameObject objTelephoneList;
    
	public UI_Button btnDeskLight;
    public UI_Button btnCollectBottle;
	public UI_Button btnReadTelephoneList;
    
    public ItemAnimator itemDeskLight;
    public ItemAnimator itemCollectBottle;
	public ItemAnimator itemReadTelephoneList;
    public ItemAnimator itemClose;
    
    public bool bLightOn = false;

    protected override void Started()
    {
        btnDeskLight.AddEventListener(gameObject, "onDeskLight", "onSelectionChanged");
        btnCollectBottle.AddEventListener(gameObject, "onCollectBottle", "onSelectionChanged");
		btnReadTelephoneList.AddEventListener(gameObject, "onReadTelephoneList", "onSelectionChanged");

		CheckDeskLight();
    }

	public void CheckDeskLight()
    {
    	if (bLightOn)
    	{
			RealtimeLight.SetActive(true);
			objTelephoneList.SetActive(true);
    		CheckBottleStatus();
			btnReadTelephoneList.gameObject.SetActive(true);
			itemReadTelephoneList.ShowAnimations();
    	}
    	else
    	{
    		RealtimeLight.SetActive(false);
			objBottle.SetActive(false);
			objTelephoneList.SetActive(false);
			itemCollectBottle.HideAnimations();
			itemReadTelephoneList.HideAnimations();
			btnCollectBottle.gameObject.SetActive(false);
			btnReadTelephoneList.gameObject.SetActive(false);
    	}
    }

    private void CheckBottleStatus()
    {
    	// When the bottle is already held, or the light is off, the bottle, its button and its
    	// animation are all hidden together.
    	if (!InventoryManager.instance.HasInInventory(objBottle.GetComponent<InventoryItemObject>().ToInventoryItem(), false) && bLightOn)
    	{
    		btnCollectBottle.gameObject.SetActive(true);

    		objBottle.SetActive(true);
    		itemCollectBottle.ShowAnimations();
    	}
    	else
    	{
    		btnCollectBottle.gameObject.SetActive(false);
    		objBottle.SetActive(false);
    		itemCollectBottle.HideAnimations();
    	}
    }
    
    protected override void onEnter()
    {
        base.onEnter();

        Background.ShowAnimations();
        itemDeskLight.ShowAnimations();
        itemClose.ShowAnimations();

        CheckDeskLight();
    }
    
    protected override void onBack()
    {
        base.onBack();

        CameraController.instance.GoBackToNormal();

        Background.HideAnimations();
        itemDeskLight.HideAnimations();
        itemCollectBottle.HideAnimations();
		itemReadTelephoneList.HideAnimations();
        itemClose.HideAnimations();
    }

    private void onDeskLight()
    {
    	// Each press flips the light, and CheckDeskLight then redraws the view from the new value.
    	bLightOn = !bLightOn;

    	CheckDeskLight();

    }
    
    private void onCollectBottle()
    {
        // The bottle is hidden only when AddInventory returns true; on false everything stays as
        // it was. This method does not deactivate the collect button itself.
        if (InventoryManager.instance.AddInventory(objBottle.GetComponent<InventoryItemObject>().ToInventoryItem(), true))
        {
        	itemCollectBottle.HideAnimations();
    		objBottle.SetActive(false);
        }
    }

    private void onReadTelephoneList()
    {
    	IngameMenuManager.instance.CreateBox(IngameMenuType.TelephoneListMenu);
    }
}
