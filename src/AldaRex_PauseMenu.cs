/*
 * Pause menu: resume clears the global pause flag and destroys this menu, and exit fades out, then
 * loads the menu scene 0.5 seconds later.
 */
using UnityEngine;

public class AldaRex_PauseMenu : Menu
{
	public UI_Button btnResume;
	public UI_Button btnExit;

	//=============

	protected override void Started()
	{
		base.Started();

		btnResume.AddEventListener(gameObject, "onResume");
		btnExit.AddEventListener(gameObject, "onExit");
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

	void onResume()
	{
		GlobalVariables.bGamePaused = false;
		DestroyMenu();
	}

	void onExit(MenuType type)
	{
		FadeManager.instance.FadeOut();
		// Invoke calls LoadMenu by name after 0.5 seconds, which gives the fade time to run before
		// the scene is replaced.
		Invoke("LoadMenu", 0.5f);
	}

	void LoadMenu()
	{
		Application.LoadLevel("AldaRex_Menu");
	}
}
