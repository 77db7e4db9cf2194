/*
 * Keeps the saved PlayerProfile.LeakedOilCleaned flag and the oil object in step. Start reapplies
 * the saved state, and the object is hidden while the flag is set. InventoryButton reads the same
 * flag to show the towel as crumpled once the oil is cleaned.
 */
using UnityEngine;

// ----------------------------------------------
// LeakedOilController.cs
// ----------------------------------------------

public class LeakedOilController : MonoBehaviour 
{
    public GameObject objLeakedOil;
    
    #region SINGLETON PATTERN
    private static LeakedOilController s_Instance = null;
    public static LeakedOilController instance 
    {
        get
        {
            if (s_Instance == null) 
            {
                s_Instance = FindObjectOfType(typeof(LeakedOilController)) as LeakedOilController;
                if (s_Instance == null) 
                {
                    Debug.Log("Could not locate an LeakedOilController object. \n You have to have exactly one LeakedOilController in the scene.");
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
        // Start goes through the same methods, so the flag is written back with its own value and
        // the object follows it.
        if (PlayerProfile.LeakedOilCleaned) CleanLeakedOil();
        else UndoLeakedOilCleaning();
    }

    public void CleanLeakedOil()
    {
        PlayerProfile.LeakedOilCleaned = true;
        objLeakedOil.SetActive(false);
    }


    public void UndoLeakedOilCleaning()
    {
        PlayerProfile.LeakedOilCleaned = false;
        objLeakedOil.SetActive(true);
    }
}
