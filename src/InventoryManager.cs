/*
 * Acts as the scene's single inventory service between gameplay objects and the saved inventory in
 * PlayerProfile. The lookups re-read PlayerProfile.GetInventoryArray on every call and wrap each
 * slot in an InventoryItem. Because of that, they reflect adds and removes made elsewhere at once.
 * AddInventory saves the item, refreshes the 12-slot cache, plays a sound and records waste items.
 * Use, equip and remove pass straight through to PlayerProfile. CheckWaterAndRefillIt counts water
 * uses and clears the water bottles when the count runs out. ShowInventoryAddAnimation flies an
 * icon onto the inventory button with LeanTween.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AldaRex;

public class InventoryManager : MonoBehaviour 
{
	/// <summary>
	/// Indexed by enum value minus one, so element 0 is the icon for value 1, and a type whose
	/// value is 0 gives index -1 and throws.
	/// </summary>
	public Sprite[] InventoryIcons;
    public Sprite   crumbledTowel;

    /// <summary>
    /// Twelve-slot copy of the saved inventory, filled in Start and refreshed after every
    /// AddInventory.
    /// </summary>
    private Hashtable[] inventoryArray;

    public Image 			    imgInventoryIcon;
    public SelectableObject[]   waterBottles;
    /// <summary>
    /// Number of water uses allowed before all water bottles are taken out of the inventory.
    /// </summary>
    private int numWaterBottle  = 4;

    #region SINGLETON PATTERN
    private static InventoryManager s_Instance = null;
    public static InventoryManager instance 
    {
        get
        {
            if (s_Instance == null) 
            {
                s_Instance = FindObjectOfType(typeof(InventoryManager)) as InventoryManager;
                if (s_Instance == null) 
                {
                    Debug.Log("Could not locate an InventoryManager object. \n You have to have exactly one InventoryManager in the scene.");
                }
            }
            return s_Instance;
        }
    }
  
    void OnApplicationQuit() 
    {
        // release reference on exit
        s_Instance = null;
    }
    #endregion

    void Start()
    {
	inventoryArray = new Hashtable[12];
	for(int i=0; i<inventoryArray.Length; i ++)
	{
	    inventoryArray[i] = PlayerProfile.GetInventory(i);
	}
    }



#region JSON
    /// <summary>
    /// With ignoreSceneIndex, any slot of the same type matches. Without it, type and scene index
    /// must both match through IsSame. Used flags are not checked, and a null item returns false.
    /// </summary>
    public bool HasInInventory(InventoryItem inventoryItem, bool ignoreSceneIndex = false)
    {
        if (inventoryItem == null) return false;

        Hashtable[] items = PlayerProfile.GetInventoryArray();
        for (int i = 0; i < items.Length; i++)
        {
            Hashtable hash = items[i];
            InventoryItem curInvItem = new InventoryItem(hash);
            if (ignoreSceneIndex)
            {
                if (curInvItem.inventoryType == inventoryItem.inventoryType)
                    return true;
            }
            else
            {
                if (inventoryItem.IsSame(curInvItem))
                    return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Returns the first slot of this type whose hasUsed is false, or null. Used copies are
    /// skipped, so a used key counts as absent.
    /// </summary>
    public InventoryItem HasInInventory(InventoryType inventory)
    {
        Hashtable[] items = PlayerProfile.GetInventoryArray();
        for (int i = 0; i < items.Length; i++)
        {
            Hashtable hash = items[i];
            InventoryItem curInvItem = new InventoryItem(hash);
            if (curInvItem.inventoryType == inventory && !curInvItem.hasUsed)
            {
                return curInvItem;
            }
        }

        return null;
    }


    #endregion

    /// <summary>
    /// The counter is raised before the check, so with numWaterBottle 4 the uses run 1, 2, 3 and
    /// the fourth call resets the counter to 0. That call also removes every WaterBottle entry.
    /// </summary>
    public void CheckWaterAndRefillIt()
    {
        PlayerProfile.CurWaterBottleUsage++;

        Hashtable[] items = PlayerProfile.GetInventoryArray();

        
        if (PlayerProfile.CurWaterBottleUsage >= numWaterBottle)
        {
            // if all water amount has used, then clear the water 
            // and reset the water amount temporarily.
            PlayerProfile.CurWaterBottleUsage = 0;

            for (int i = 0; i < items.Length; i++)
            {
                Hashtable hash = items[i];
                InventoryItem curInvItem = new InventoryItem(hash);

                if (curInvItem.inventoryType == InventoryType.WaterBottle)
                    RemoveInventory(curInvItem);
            }


            // check the mesh to show after removing.
            foreach (SelectableObject waterBottle in waterBottles)
            {
                // The bottles are no longer in the inventory, so CheckItem turns their renderers,
                // children and colliders back on.
                waterBottle.CheckItem();
            }
        }
    }

    public void ShowInventoryAddAnimation(InventoryType type, Vector2 startPos, Vector2 endPos, float time)
    {
        if (GlobalVariables.bShowDebug)
            Debug.Log("Showing Icon Type "+ type + " with index of " + (int)type);

        imgInventoryIcon.sprite = InventoryIcons[(int)(type) - 1];
        imgInventoryIcon.SetNativeSize();
        // startPos and endPos are anchored positions on the canvas; SelectableObject works out the
        // start from its world position.
        imgInventoryIcon.rectTransform.anchoredPosition3D = (Vector3)startPos;

        // The icon shrinks to half size in 0.2s while it travels; onAnimationCompleted then scales
        // it to zero.
        LeanTween.scale(imgInventoryIcon.gameObject, new Vector3(0.5f, 0.5f, 0.5f), 0.2f).setEase(LeanTweenType.easeOutQuart);
        Vector3 targetPos = (Vector3)endPos;
        // The tween moves the icon by calling OnCanvasPosUpdate each frame, from its current
        // anchored position to endPos over time seconds.
        LeanTween.value(gameObject, OnCanvasPosUpdate, imgInventoryIcon.rectTransform.anchoredPosition, endPos, time)
                .setEase(LeanTweenType.easeInSine)
                .setOnComplete(() =>
                {
                    onAnimationCompleted();
                });

        // The inventory button squeezes at 80% of the flight and springs back when the icon
        // arrives. With time 0.5, the squeeze starts at 0.4s and the elastic return at 0.5s.
        LeanTween.scale(IngameMenuManager.instance.objInventoryButton.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.2f).setEase(LeanTweenType.linear).setDelay(time * 0.8f);

        LeanTween.scale(IngameMenuManager.instance.objInventoryButton.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(time);
    }

    void OnCanvasPosUpdate(Vector2 val)
    {
        imgInventoryIcon.rectTransform.anchoredPosition = val;
    }

    void onAnimationCompleted()
    {
        LeanTween.scale(imgInventoryIcon.gameObject, new Vector3(0f, 0f, 0f), 0.2f).setEase(LeanTweenType.easeOutQuart);
    }

    /// <summary>
    /// Returns PlayerProfile.AddToInventory's result, where false means the item was not added. The
    /// "full" message is shown only when bShowMessageOnFull is true, but the full sound plays in
    /// either case.
    /// </summary>
    public bool AddInventory(InventoryItem inventoryItem, bool bShowMessageOnFull = true)
    {
        string typestring = inventoryItem.inventoryType.ToString();

        bool bRetVal = PlayerProfile.AddToInventory(inventoryItem.GetJSONData());

        if (bRetVal == false && bShowMessageOnFull)
        {
            UI_MessageBox_Text.instance.Show("ID_InventoryFull", Color.red, 1.0f, true);
        }

        // The cache is refreshed after every attempt, whether or not the add worked.
        for(int i=0; i<inventoryArray.Length; i++)
	    {
		   inventoryArray[i] = PlayerProfile.GetInventory(i);
	    }

        if (bRetVal == true)
        {

                SoundManager.instance.PlaySFX(SFXType.SFX_Pickup01, Vector3.zero);
        	InventoryType type = inventoryItem.inventoryType;
        	// Waste pickups and alcohol are also written to the profile's waste list, with the
        	// same type and scene index.
        	if( type== InventoryType.WasteCan01 ||  
        	type == InventoryType.WasteCan02 ||
        	type == InventoryType.WastePlastic01 ||
        	type == InventoryType.WastePlastic02 ||
        	type == InventoryType.WasteWood01 ||
        	type == InventoryType.WasteWood02||
        	type == InventoryType.Alcohol)
        	{
        		WasteItem item = new WasteItem(inventoryItem.inventoryType, inventoryItem.sceneIndex);
        		PlayerProfile.AddToWasteItems(item.GetJSONData());
        	}
        }
        else SoundManager.instance.PlaySFX(SFXType.SFX_InventoryFull, Vector3.zero);
        
        return bRetVal;
    }


    public bool UseInventory(InventoryItem item)    { return PlayerProfile.UseInventory(item); }
    public bool EquipInventory(InventoryItem item, bool val)   { return PlayerProfile.EquipInventory(item, val); }
     
    public bool RemoveInventory(InventoryItem item)  { return PlayerProfile.RemoveFromInventory(item); }


    public Sprite GetInventoryIcon(InventoryType type)
    {
        return InventoryIcons[(int)type - 1];
    }
}
