/*
 * Level-selection menu that waits for an OnLevelSelected message, stores the chosen level in
 * GlobalVariables.curLevel, closes the current box and only then starts loading the level
 * asynchronously.
 */
using UnityEngine;

public class LevelSelectionMenu : Menu 
{
	protected override void Started ()
	{
		base.Started ();
	}
	
	public override void  SetupMenu ()
	{
		base.SetupMenu ();
		
	}
	
	protected override void OnScriptEnable()
	{
		Messenger<int>.AddListener("OnLevelSelected", OnLevelSelected);	
	}
	
	protected override void OnScriptDisable()
	{
		Messenger<int>.RemoveListener("OnLevelSelected", OnLevelSelected);
	}
	
	private void OnLevelSelected(int val)
	{			
		GlobalVariables.curLevel = val;
		MainMenuManager.instance.DestroyBox ();
		LoadingBox.instance.StartLoadLevelAsync ();		
	}
}
