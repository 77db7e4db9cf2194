/*
 * Main menu panel: play loads the game scene, and challenge and leaderboard open the
 * AldaRexMenuManager canvas. Back asks for quit confirmation through UI_MessageBox, which answers
 * through onMessageBoxOKClicked or onMessageBoxCancelledClicked.
 */
using UnityEngine;

public class AldaRex_MainMenu : Menu
{
	public UI_Button btnPlay;
	public UI_Button btnChallenge;
	public UI_Button btnLeaderboard;
	public UI_Button btnTestSuite;
	public UI_Button btnShowInterstitial;
	public UI_Button btnShowBanner;

	/// <summary>
	/// Set while the quit box is open so that repeated back presses don't open another one; both
	/// message box callbacks clear it.
	/// </summary>
	private bool bMessageBoxShowing = false;

	//=============

	protected override void Started()
	{
		base.Started();

		btnPlay.AddEventListener(gameObject, "onPlay");
		btnChallenge.AddEventListener(gameObject, "onChallenge");
		btnLeaderboard.AddEventListener(gameObject, "onLeaderboards");
	}

	protected override void onBack()
	{
		if (bActive && !bMessageBoxShowing)
		{
			bMessageBoxShowing = true;
			UI_MessageBox.instance.Show(gameObject, "WARNING!", "Are you sure you want to quit the application?",
			                            MessageBoxType.OK_CANCEL, 1);
		}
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

	void onPlay()
	{
		LoadGame();
	}

	void onChallenge(MenuType type)
	{
		// Passing None lets ShowCanvas choose the challenge or login menu by login state.
		AldaRex.AldaRexMenuManager.instance.ShowCanvas(PR_MenuType.None);
	}

	void onLeaderboards()
	{
		AldaRex.AldaRexMenuManager.instance.ShowCanvas(PR_MenuType.LeaderboardsMenu);
	}

	void onMessageBoxOKClicked(int returnedCode)
	{
		// Only code 1, the value onBack passes to Show, quits the application; any other code just
		// clears the flag.
		if (returnedCode == 1)
		{
			Application.Quit();
		}

		bMessageBoxShowing = false;
	}

	void onMessageBoxCancelledClicked(int returnedCode)
	{
		bMessageBoxShowing = false;
	}

	void LoadGame()
	{
		Application.LoadLevel("AldaRex_Game_NormalMode");
	}
}
