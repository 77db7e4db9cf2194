/*
 * Holds two Inspector-set sprite arrays, Icons and Gifts, and exposes a scene instance through a
 * lazily found static property. The first access searches the scene and caches the result. If none
 * is found, it logs a message and returns null.
 */
using UnityEngine;

public class PR_IconManager : MonoBehaviour {

    private static PR_IconManager s_Instance = null;
    public static PR_IconManager instance
    {
        get
        {

            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(PR_IconManager)) as PR_IconManager;
                if (s_Instance == null)
                    Debug.Log("Could not locate an PR_IconManager object. \n " +
                       "You have to have exactly one PR_IconManager in the scene.");
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // Dropping the cached reference makes any later access search the scene again.
        s_Instance = null;
    }

   
    public Sprite[] Icons;
    public Sprite[] Gifts;
}
