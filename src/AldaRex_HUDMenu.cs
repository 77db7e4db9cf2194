/*
 * HUD panel with a single pause button that sets GlobalVariables.bGamePaused and asks
 * IngameMenuManager to create the pause menu.
 */
using UnityEngine;

public class AldaRex_HUDMenu : Menu
{
	public UI_Button btnPause;

	//=============

	protected override void Started()
	{
		base.Started();

		btnPause.AddEventListener(gameObject, "onPause");
	}

	public override void SetupMenu()
	{
		base.SetupMenu();
	}

	protected override void OnScriptEnable()
	{
		base.OnScriptEnable();
	}

	protected override void OnScriptDisable()
	{
		base.OnScriptDisable();
	}

	void onPause()
	{
		GlobalVariables.bGamePaused = true;
		IngameMenuManager.instance.CreateBox(IngameMenuType.PauseMenu);
	}
}
