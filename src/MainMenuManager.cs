/*
 * Scene singleton that maps MenuType values to the two menus it holds. Starting deactivates boxes,
 * opens the menu for curMenuType, then calls Initialise, which the base Start has already called
 * once.
 */
using UnityEngine;

public class MainMenuManager : MenuManager
{
	static MainMenuManager s_Instance=null;
	
	public static MainMenuManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (MainMenuManager)) as MainMenuManager;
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
		s_Instance = null;
	}
	
	public Menu objMainMenu;
	public Menu objLeaderboardMenu;

	protected override void Started()
	{
		DeactivateBoxes();
		CreateBox(curMenuType);
		
		Initialise();
	}

	#region Event Handling Methods

	protected override void OnScriptEnable()
	{

	}

	protected override void onScriptDisable()
	{

	}

	#endregion

	protected override void ActivateBox()
	{
		activeObject = GetActiveObject(curMenuType);
		// Types with no menu leave activeObject null, so a later DestroyBox does nothing.
		if (activeObject == false)
		{
			if (GlobalVariables.bShowDebug)
				Debug.Log(curMenuType + " menu type doesn't exist");

			return;
		}

		// Positions the menu, then SetupMenu makes it visible and interactive.
		activeObject.GetComponent<Menu>().MoveUIObjectTo(curEndPos, openingTweenType, transitionTime);
		activeObject.GetComponent<Menu>().SetupMenu();
	}

	protected override Menu GetActiveObject(MenuType type)
	{
		Menu activeObject=null;
		
		// Any type other than these two returns null.
		switch (type)
		{
		case MenuType.MainMenu:
			activeObject = objMainMenu;
			break;
			
		case MenuType.LeaderboardMenu:
			activeObject = objLeaderboardMenu;
			break;
		}
		
		return activeObject;
	}

	protected override void DeactivateBoxes()
	{
	}
}
