/*
 * Creates one copy of the ManageResources prefab when the scene has none, and offers a lazily
 * found static instance.
 */
using UnityEngine;

public class ResourcesManager : MonoBehaviour
{

    #region Variables
    public GameObject ManageResources;
    #endregion

    #region Singleton
    private static ResourcesManager s_Instance = null;
    public static ResourcesManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ResourcesManager)) as ResourcesManager;
                if (s_Instance == null)
                {
                    Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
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

    void Awake()
    {
        // Detection relies on the name Unity gives an instantiated clone, so it only recognises a
        // copy of a prefab named ManagedResources that has not been renamed or deactivated; since
        // that copy survives scene loads, later scenes find it and skip creating another.
        if (GameObject.Find("ManagedResources(Clone)") == null && ManageResources)
        {
            Debug.Log("Creating resource manager");
            Instantiate(ManageResources);
        }
    }
}
