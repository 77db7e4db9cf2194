/*
 * Drives the main menu. It wires each button to a handler, prompts for a nickname a second after
 * starting if none was entered, and opens boxes or other menus through MainMenuManager. Escape and
 * the exit button share one quit confirmation, guarded by bMessageBoxShowing so only one is open,
 * and the message box handlers clear that flag. Facebook sharing logs the user in first when
 * needed and resumes the share once the registration event arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System;

public class MainMenu : Menu
{

	public UI_Button btnCampaign;
	public UI_Button btnBriefings;
	public UI_Button btnLeaderboard;
	public UI_Button btnSettings;
	public UI_Button btnDisclaimer;
	public UI_Button btnInfo;
	public UI_Button btnShareOnFacebook;
	public UI_Button btnExit;

	bool bMessageBoxShowing;

	protected override void Started()
	{
		base.Started();
		
		// Handlers are named by string here and must match the method names below.
		btnCampaign.AddEventListener(gameObject, "onCampaign", "onSelectionChanged");
		btnBriefings.AddEventListener(gameObject, "onBriefings", "onSelectionChanged");
		btnLeaderboard.AddEventListener(gameObject, "onLeaderboard", "onSelectionChanged");
		btnSettings.AddEventListener(gameObject, "onSettings", "onSelectionChanged");
		btnDisclaimer.AddEventListener(gameObject, "onDisclaimer", "onSelectionChanged");
		btnInfo.AddEventListener(gameObject, "onInfo", "onSelectionChanged");
		btnShareOnFacebook.AddEventListener(gameObject, "onFacebookShare", "onSelectionChanged");
		btnExit.AddEventListener(gameObject, "onExit", "onSelectionChanged");

		btnShareOnFacebook.gameObject.SetActive(true);

		// Invoke calls by method name, so renaming CheckForNickname silently stops the prompt.
		Invoke("CheckForNickname", 1.0f);
	}

	void CheckForNickname()
	{
		if (PlayerProfile.NicknameEntered == false)
		{
			UI_NicknameBox.instance.Show();
		}
	}

	protected override void onBack()
	{
		if (bActive == true && bMessageBoxShowing == false)
		{
			// Skipped while another popup has set the shared flag, so Escape does not stack a quit
			// box over it.
			if (GlobalVariables.bShowingPopupBox== false)
			{
				bMessageBoxShowing = true;
				UI_MessageBox.instance.Show(gameObject, "ID_Warning", "ID_QuitMessage", MessageBoxType.OK_CANCEL, 1, true);
			}
		}
	}

	void onExit()
	{
		bMessageBoxShowing = true;
		UI_MessageBox.instance.Show(gameObject, "ID_Warning", "ID_QuitMessage", MessageBoxType.OK_CANCEL, 1, true);
	}

	public override void SetupMenu()
	{
		base.SetupMenu();

		Debug.Log("Fading In the whole screen from main menu");
		FadeManager.instance.FadeIn();
	}

	#region Event Handling Methods

	protected override void OnScriptEnable()
	{
		base.OnScriptEnable();

		// Added on enable and removed on disable, so a disabled menu receives neither menu
		// requests nor registration events.
		Messenger<MenuType>.AddListener("OnLoadNextMenu", new Callback<MenuType>(OnLoadNextMenu));
		
		AldaRex.PR_Events.onUserRegistered += onUserRegistered;
	}

	protected override void OnScriptDisable()
	{
		base.OnScriptDisable();

		Messenger<MenuType>.RemoveListener("OnLoadNextMenu", new Callback<MenuType>(OnLoadNextMenu));
		
		AldaRex.PR_Events.onUserRegistered -= onUserRegistered;
	}

	void onCampaign()
	{
		// The current box is hidden before the level load starts.
		MainMenuManager.instance.DestroyBox();
		LoadingBox.instance.StartLoadLevelAsync();
	}

	void OnLoadNextMenu(MenuType type)
	{
		CreateNextMenu(type);
	}

	void onLeaderboard()
	{
		if (AldaRex.PR_User.LoggedIn == true)
		{
			AnalyticsManager.instance.AddViewLeaderboards();
			CreateNextMenu(MenuType.LeaderboardMenu);
		}
		else
		{
			UI_LoginWithFacebookBox.instance.Show();
		}
	}

	void onBriefings()
	{
		AnalyticsManager.instance.AddViewBriefings();
		BriefingsBox.instance.Show();
	}

	void onDisclaimer()
	{
		AnalyticsManager.instance.AddViewDisclaimer();
		DisclaimerBox.instance.Show();
	}

	void onInfo()
	{
		AnalyticsManager.instance.AddViewCredits();
		CreditsBox.instance.Show();
	}

	void onFacebookShare()
	{
		if (FB.IsLoggedIn == true)
		{
			string shareValue = "https://play.google.com/store/apps/details?id=com.example.desolo";
			string shareIcon = "https://s3.amazonaws.com/desolo.example/Icon_Desolo.png";
			string caption = Localisation.instance.GetText("ID_EscapeFromDesolo");
			string description = Localisation.instance.GetText("ID_Social_GameSharingDescription");
			FB.ShareLink(new Uri(shareValue), caption, description, new Uri(shareIcon), onShareResult);
		}
		else
		{
			// Remembers the pending share; onUserRegistered reads it after login and retries
			// onFacebookShare once.
			GlobalVariables.bSharing = true;
			AldaRex.AldaRex.LoginWithFacebook();
		}
	}

	void onUserRegistered(bool val)
	{
		if (GlobalVariables.bSharing == true)
		{
			// Cleared before retrying, so a later registration event cannot repeat the share.
			GlobalVariables.bSharing = false;
			onFacebookShare();
		}
	}

	void onShareResult(IShareResult result)
	{
		// Only a share that was not cancelled and has no error is counted in analytics.
		if (result.Cancelled == false && String.IsNullOrEmpty(result.Error))
		{
			AnalyticsManager.instance.AddShareOnFacebook();
		}
	}

	void onSettings()
	{
		SettingsBox.instance.Show();
	}

	void onMessageBoxOKClicked(int returnedCode)
	{
		// 1 is the return code passed to Show for the quit box in onBack and onExit.
		if (returnedCode == 1)
		{
			// Call quit game
			Application.Quit();
		}

		// Reset on both OK and cancel so Escape can open the quit box again.
		bMessageBoxShowing = false;
	}

	void onMessageBoxCancelledClicked(int returnedCode)
	{
		bMessageBoxShowing = false;
	}

	#endregion
}
