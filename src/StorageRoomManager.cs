/*
 * Holds scene references to the storage room objects. CheckItems runs with scene index 2 from
 * Start and on every "InventoryReturned" message. SelectableObject also calls it with its own
 * scene index after each successful pickup. The static instance is found lazily in the scene like
 * the other controllers.
 */
using UnityEngine;

// ----------------------------------------------
// StorageRoomManager.cs
// ----------------------------------------------

public class StorageRoomManager : MonoBehaviour 
{
    public GameObject objWaterBottle;
    public GameObject objOrangePylon;
    public GameObject objGasFreeingPan;
    public GameObject objFireHose;
    public GameObject objTowel;

    public GameObject objHelmet;
    public GameObject objGloves;
    public GameObject objSafetyGlasses;
    public GameObject objEarMuffs;
    public GameObject objSafetyShoes;
    public GameObject objWinterCoat;
    public GameObject objGasDetector;
    public GameObject objGangwayNet;

    public GameObject objFireExtinguisher;


    #region SINGLETON PATTERN
    private static StorageRoomManager s_Instance = null;
    public static StorageRoomManager instance 
    {
        get
        {
            if (s_Instance == null) 
            {
                s_Instance = FindObjectOfType(typeof(StorageRoomManager)) as StorageRoomManager;
                if (s_Instance == null) 
                {
                    Debug.Log("Could not locate an StorageRoomManager object. \n You have to have exactly one StorageRoomManager in the scene.");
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


    void Start()
    {
        // Start and the return handler both pass the fixed index 2, while pickups pass their own
        // sceneIndex.
        CheckItems(2);
    }

    void OnEnable()
    {
        // The listener is added on enable and removed on disable, so a disabled manager gets no
        // "InventoryReturned" calls.
        Messenger<bool>.AddListener("InventoryReturned", InventoryReturned);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("InventoryReturned", InventoryReturned);
    }

    void InventoryReturned(bool val)
    {
       CheckItems(2);
    }

    #endregion 

    public void CheckItems(int sceneIndex)                              { }
    private void CheckItem(InventoryType type, int sceneIndex)
    {
    }
}
