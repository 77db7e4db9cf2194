/*
 * Keeps the saved PlayerProfile.OrangePylonUsed flag and the pylon object in step. Start reapplies
 * the saved state. Unlike the oil, the object is shown while the flag is set and hidden once the
 * pylon is returned.
 */
using UnityEngine;

// ----------------------------------------------
// OrangePylonController.cs
// ----------------------------------------------

public class OrangePylonController : MonoBehaviour 
{
    public GameObject objOrangePylon;
    
    #region SINGLETON PATTERN
    private static OrangePylonController s_Instance = null;
    public static OrangePylonController instance 
    {
        get
        {
            if (s_Instance == null) 
            {
                s_Instance = FindObjectOfType(typeof(OrangePylonController)) as OrangePylonController;
                if (s_Instance == null) 
                {
                    Debug.Log("Could not locate an OrangePylonController object. \n You have to have exactly one OrangePylonController in the scene.");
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
        // Restoring through the public methods keeps the flag and the object's visibility matched
        // after a reload.
        if (PlayerProfile.OrangePylonUsed) UseOrangePylon();
        else ReturnOrangePylon();
    }

    public void UseOrangePylon()
    {
        PlayerProfile.OrangePylonUsed = true;
        objOrangePylon.SetActive(true);
    }


    public void ReturnOrangePylon()
    {
        PlayerProfile.OrangePylonUsed = false;
        objOrangePylon.SetActive(false);
    }
}
