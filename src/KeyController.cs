/*
 * Shows the key in the scene only while no unused Key item is in the inventory. No flag of its own
 * is kept; the state comes from InventoryManager.HasInInventory. That lookup reads PlayerProfile
 * directly, so it works in Awake before InventoryManager's Start has run.
 */
using UnityEngine;

// ----------------------------------------------
// KeyController.cs
// ----------------------------------------------

public class KeyController : MonoBehaviour 
{
    public GameObject objKey;
    
    #region SINGLETON PATTERN
    private static KeyController s_Instance = null;
    public static KeyController instance 
    {
        get
        {
            if (s_Instance == null) 
            {
                s_Instance = FindObjectOfType(typeof(KeyController)) as KeyController;
                if (s_Instance == null) 
                {
                    Debug.Log("Could not locate an KeyController object. \n You have to have exactly one KeyController in the scene.");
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

    private void Awake()
    {
        // A key that is in the inventory but marked used counts as absent, so the scene key is
        // shown again.
        if (InventoryManager.instance.HasInInventory(InventoryType.Key) != null)
        {
            RemoveKey();
        }
        else
        {
            ReturnKey();
        }
    }

    public void RemoveKey()
    {
        objKey.SetActive(false);
    }


    public void ReturnKey()
    {
        objKey.SetActive(true);
    }
}
