/*
 * Shows either the water bottle or the alcohol object in the scene, driven by the saved
 * PlayerProfile.AlcoholSwapped flag. Start applies the saved flag when the scene loads.
 * SwapAlcoholWithWaterBottle sets the flag and reapplies it, so the choice persists across
 * reloads. The static instance is found lazily in the scene and cached for later callers.
 */
using UnityEngine;
using AldaRex;

// ----------------------------------------------
// InteractiveObjectsController.cs
// ----------------------------------------------

public class InteractiveObjectsController : MonoBehaviour 
{
    public  GameObject objWaterBottle;
    public  GameObject objAlcohol;

    #region SINGLETON PATTERN
    /// <summary>
    /// Cached result of the scene lookup; stays null, and the getter returns null with a log line,
    /// when no such component exists.
    /// </summary>
    private static InteractiveObjectsController s_Instance = null;
    public static InteractiveObjectsController instance 
    {
        get
        {
            if (s_Instance == null) 
            {
                s_Instance = FindObjectOfType(typeof(InteractiveObjectsController)) as InteractiveObjectsController;
                if (s_Instance == null) 
                {
                    Debug.Log("Could not locate an InteractiveObjectsController object. \n You have to have exactly one InteractiveObjectsController in the scene.");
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
        CheckAlcoholBottleSwapped();
    }

    
    public void SwapAlcoholWithWaterBottle()
    {
        PlayerProfile.AlcoholSwapped = true;
        CheckAlcoholBottleSwapped();
    }


    /// <summary>
    /// Exactly one of the two objects is left active, so both references must be assigned or
    /// SetActive throws.
    /// </summary>
    private void CheckAlcoholBottleSwapped()
    {
        if (PlayerProfile.AlcoholSwapped)
        {
            objWaterBottle.SetActive(true);
            objAlcohol.SetActive(false);
        }
        else
        {
            objWaterBottle.SetActive(false);
            objAlcohol.SetActive(true);
        }
    }

}
