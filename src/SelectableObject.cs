/*
 * Lets a scene object be picked up into the inventory. A press shrinks it and can show an info
 * label. The release adds it through InventoryManager, scores it, flies its icon to the inventory
 * button, and then hides it through CheckItem. Items marked bHigh need the ladder; without it a
 * warning box appears instead. CheckItem runs again on every "InventoryReturned" message, so an
 * item taken back out of the inventory reappears. Hiding turns off the renderer, children and
 * collider rather than the GameObject, so OnDisable never runs and the message listeners stay
 * registered.
 */
using UnityEngine;

public class SelectableObject : InventoryItemObject
{
	private ItemAnimator itemAnimator;
    private bool bSelected;
    private Vector3 originalSize;

    private Renderer renderer;
    private BoxCollider boxCollider;
    public  GameObject  childObjects;
    public  string      strInfoName;
    public bool bShowInfo = false;
    public bool bHigh = false;

    /// <summary>
    /// Subclasses that override this skip the component lookups, and those references stay null.
    /// </summary>
    protected virtual void Started()
    {
        renderer = GetComponent<Renderer>();
        boxCollider = GetComponent<BoxCollider>();
        CheckItem();
    }

    /// <summary>
    /// originalSize is captured in Start, so calling Show before Start scales the object to zero.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        LeanTween.scale(gameObject, originalSize, 0.2f).setEase(LeanTweenType.easeOutQuart);
    }


    public virtual void Hide()
    {
        LeanTween.scale(gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.2f).setEase(LeanTweenType.easeOutQuart);
        // The delay outlasts the 0.2s shrink, so the object is deactivated only after it has
        // visibly shrunk.
        Invoke("HideObject", 0.25f);
    }

    private void HideObject()
    {
        gameObject.SetActive(false);
    }

    void Start()
    {
        Started();
        // originalSize is read after Started, so any scale change made in Started becomes the rest
        // size.
        originalSize = transform.localScale;
    }
    
    void OnEnable()
    {
        Messenger<TouchInfo3D>.AddListener("CancelledOnScreen3D", new Callback<TouchInfo3D>(CancelledOnScreen3D));
        Messenger<bool>.AddListener("InventoryReturned", OnInventoryReturned);
    }

    void OnDisable()
    {
        Messenger<TouchInfo3D>.RemoveListener("CancelledOnScreen3D", new Callback<TouchInfo3D>(CancelledOnScreen3D));
        Messenger<bool>.RemoveListener("InventoryReturned", OnInventoryReturned);
    }

    void OnInventoryReturned(bool val)
    {
        CheckItem();   
    }

    protected void ClickedOnObject3D(TouchInfo3D touchInfo)
    {
        if(bShowInfo)
        {
            Vector2 pos = GetObjectCanvasPosition();
            InventoryInfoManager.instance.ShowInfo(pos, strInfoName);
        }


        // Pressed objects shrink to 90%; CancelledOnScreen3D or a pickup animation brings them
        // back.
        Vector3 newSize = originalSize * 0.9f;
        LeanTween.scale(gameObject, newSize, 0.2f).setEase(LeanTweenType.easeOutQuart);
        bSelected = true;
    }

    protected void CancelledOnScreen3D(TouchInfo3D touchInfo)
    {
        LeanTween.scale(gameObject, originalSize, 0.2f).setEase(LeanTweenType.easeInQuart);

        if(bShowInfo)
            InventoryInfoManager.instance.Hide();
    }

    protected virtual void ExitOnObject3D()
    {
        if(bShowInfo)
            InventoryInfoManager.instance.Hide();

        // A high item without the ladder stops here with a warning box; onMessageBoxOKClicked
        // reacts to its OK.
        if (bHigh)
        {
            if (PlayerProfile.LadderUsed == false)
            {
                UI_MessageBox.instance.Show(gameObject, "ID_Warning",
                       "ID_Risk_High",
                       MessageBoxType.OK_CANCEL, 0);
                return;
            }
        }

        if (bSelected)
        {
            InventoryItem item = new InventoryItem(inventoryType, sceneIndex);

            // The pickup steps below run only when AddInventory reports success, so a full
            // inventory leaves the object in place.
            if (InventoryManager.instance.AddInventory(item))
            {
                // score inventory collected
                ScoresManager.instance.ScoreInventoryCollected(inventoryType);
                
                Vector2 viewportPos = InputManager3D.instance.cam.WorldToViewportPoint(transform.position);
                RectTransform canvasSize = IngameMenuManager.instance.myRectTransform;
                // Viewport coordinates from 0 to 1 are mapped to canvas space centred on the
                // middle. On an 800x600 canvas, viewport (0.75, 0.5) gives (0.75*800-400,
                // 0.5*600-300) = (200, 0).
                Vector2 screenPos = new Vector2(viewportPos.x * canvasSize.rect.width - canvasSize.rect.width * 0.5f, viewportPos.y * canvasSize.rect.height - canvasSize.rect.height * 0.5f);
                StorageRoomManager.instance.CheckItems(sceneIndex);

                if (GlobalVariables.bShowDebug)
                {
                    Debug.Log("Viewport point : " + viewportPos);
                    Debug.Log("Screen position : " + screenPos);

                    Debug.Log("Target position : " + IngameMenuManager.instance.inventoryAnimationPoint.localPosition);
                }

                InventoryManager.instance.ShowInventoryAddAnimation(inventoryType, screenPos, (Vector2)IngameMenuManager.instance.inventoryAnimationPoint.localPosition, 0.5f);
                // The item is now in the inventory with the same type and scene index, so this
                // hides the object.
                CheckItem();
            }
        }

    }


    private Vector2 GetObjectCanvasPosition()
    {
        Vector2 viewportPos = InputManager3D.instance.cam.WorldToViewportPoint(transform.position);
        RectTransform canvasSize = IngameMenuManager.instance.myRectTransform;
        Vector2 screenPos = new Vector2(viewportPos.x * canvasSize.rect.width - canvasSize.rect.width * 0.5f, viewportPos.y * canvasSize.rect.height - canvasSize.rect.height * 0.5f);
        return screenPos;
    }

    public void EnableObjects()
    {
        if(renderer)
            renderer.enabled = true;

        if(childObjects)
            childObjects.SetActive(true);

        if(boxCollider)
            boxCollider.enabled = true;
    }


    public void DisableObjects()
    {
        if(renderer)
            renderer.enabled = false;

        if(childObjects)
            childObjects.SetActive(false);

        if(boxCollider)
            boxCollider.enabled = false;
    }

    /// <summary>
    /// Visibility follows an exact type and scene index match, so copies of one type in other
    /// scenes do not hide this one.
    /// </summary>
    public void CheckItem()
    {
        InventoryItem item = new InventoryItem(inventoryType, sceneIndex);
        if(InventoryManager.instance.HasInInventory(item, false))
        {
            DisableObjects();
        }
        else
        {
            EnableObjects();
        }

        // For these wearables the player model is also refreshed through
        // PlayerController.CheckPlayerItems.
        if( inventoryType == InventoryType.Glove ||
            inventoryType == InventoryType.Helmet ||
            inventoryType == InventoryType.WinterCoat ||
            inventoryType == InventoryType.SafetyGlasses ||
            inventoryType == InventoryType.SafetyShoes)
        {
            PlayerController.instance.CheckPlayerItems();
        }
    }


    private void CheckItems()  { StorageRoomManager.instance.CheckItems(sceneIndex); } 



    /// <summary>
    /// The pickup without a ladder goes ahead only if the ladder is still unused when OK is
    /// pressed.
    /// </summary>
    private void onMessageBoxOKClicked(int returnedCode)
    {
        if (!PlayerProfile.LadderUsed)
            PlayerController.instance.PickupHighItemWithoutLadder();
    }
}
