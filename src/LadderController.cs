/*
 * Keeps the saved PlayerProfile.LadderUsed flag and the ladder object in step. Start restores the
 * saved state through the same public methods players use. UseLadder also asks ScoresManager for
 * the ladder score. SelectableObject reads the same flag to decide whether high items can be
 * picked up.
 */
using UnityEngine;

// ----------------------------------------------
// LadderController.cs
// ----------------------------------------------

public class LadderController : MonoBehaviour 
{
    public GameObject objLadder;
    
    #region SINGLETON PATTERN
    private static LadderController s_Instance = null;
    public static LadderController instance 
    {
        get
        {
            if (s_Instance == null) 
            {
                s_Instance = FindObjectOfType(typeof(LadderController)) as LadderController;
                if (s_Instance == null) 
                {
                    Debug.Log("Could not locate an LadderController object. \n You have to have exactly one LadderController in the scene.");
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
        // Restoring through UseLadder means the score call also runs on every scene load with the
        // ladder placed.
        if (PlayerProfile.LadderUsed) UseLadder();
        else RemoveLadder();
    }

    /// <summary>
    /// The ladder score is awarded once (Score_PutLadder), so the call from Start on a reload
    /// scores nothing again.
    /// </summary>
    public void UseLadder()
    {
        ScoresManager.instance.ScorePutLadder();
        PlayerProfile.LadderUsed = true;
        objLadder.SetActive(true);
    }


    public void RemoveLadder()
    {
        // Clearing the flag blocks pickups of objects marked bHigh again.
        PlayerProfile.LadderUsed = false;
        objLadder.SetActive(false);
    }
}
