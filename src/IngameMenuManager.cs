/*
 * Opens the in-game menu panel that matches curIngameMenuType. Started calls DeactivateBoxes,
 * which does nothing here, and then ActivateBox. ActivateBox looks up the Menu through
 * GetActiveObject and enables it. It tweens the panel to curEndPos with the inherited opening
 * tween type and transition time, then calls SetupMenu on it. The instance property finds the
 * manager in the scene on first use and caches it until the application quits.
 */
using UnityEngine;

public class IngameMenuManager : MenuManager {

    private static IngameMenuManager s_Instance = null;
    public static IngameMenuManager instance{
        get {
            if(s_Instance == null){
                s_Instance = FindObjectOfType(typeof(IngameMenuManager)) as IngameMenuManager;
                if(s_Instance == null)
                    Debug.Log("Could not locate an IngameMenuManager object. \n You have to have exactly one IngameMenuManager in the scene.");
            }
            return s_Instance;
        }
    }
    public Menu objInGameMainMenu;
    public Menu objPauseMenu;
    public Menu objBookShelfMenu;
    public Menu objBookDetailsMenu;
    public Menu objTelephoneMenu;
    public Menu objTelephoneListMenu;
    public Menu objElectricPanelMenu;
    public Menu objNearMissFormMenu;

    public RectTransform myRectTransform;
    public RectTransform inventoryAnimationPoint;
    public RectTransform objInventoryButton;

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    protected override void Started(){
        
        DeactivateBoxes();
        ActivateBox();
    }

    /// <summary>
    /// These overrides never call their base versions, so initialisation, enable and disable
    /// handling and box deactivation do nothing for this manager.
    /// </summary>
    public override void Initialise(){}
    protected override void OnScriptEnable () {}
    protected override void onScriptDisable () {}
    
    protected override void ActivateBox(){

        activeObject = GetActiveObject(curIngameMenuType);
        
        if(activeObject == null && GlobalVariables.bShowDebug) {
            Debug.Log(curIngameMenuType + " doesn't exist");
        }
        
        activeObject.gameObject.SetActive(true);

        // The opening tween is started before SetupMenu fills the panel.
        activeObject.GetComponent<Menu>().MoveUIObjectTo(curEndPos, openingTweenType, transitionTime, false);
        activeObject.GetComponent<Menu>().SetupMenu();
    }

    /// <summary>
    /// Maps each menu type to its panel field; a type with no case here yields null.
    /// </summary>
    protected override Menu GetActiveObject(IngameMenuType type){
        Menu activeBox = null;

        switch(type) {
            case IngameMenuType.MainMenu:
            activeBox = objInGameMainMenu;
            break;
            case IngameMenuType.PauseMenu:
            activeBox = objPauseMenu;
            break;
            case IngameMenuType.BookShelfMenu:
            activeBox = objBookShelfMenu;
            break;
            case IngameMenuType.BookDetailsMenu:
            activeBox = objBookDetailsMenu;
            break;
            case IngameMenuType.TelephoneMenu:
            activeBox = objTelephoneMenu;
            break;
            case IngameMenuType.TelephoneListMenu:
            activeBox = objTelephoneListMenu;
            break;
            case IngameMenuType.ElectricPanelMenu:
            activeBox = objElectricPanelMenu;
            break;
            case IngameMenuType.NearMissFormMenu:
            activeBox = objNearMissFormMenu;
            break;
        }
        return activeBox;
    }
    
    protected override void DeactivateBoxes(){}
}
