/*
 * Drives the game's main menu as a player would: it loads scenes, types the command strings that
 * GameTest passes to Program.Execute and lets engine time pass. It then checks what PlayerProfile
 * saved, which boxes are shown and which requests reached the loopback game server. Most tests
 * start from OpenMenu, which clears saved data but marks the nickname as entered, so the nickname
 * box that a fresh profile opens does not cover the menu. Message and Requests read state back:
 * the message box's text only while it is shown, and how many requests for a path the server has
 * received so far.
 */
using System.Linq;
using AldaRex;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>The main menu after a first run that gave a nickname.</summary>
	static void OpenMenu()
	{
		// The flag is set after the clear so the clear cannot undo it; with it set, the nickname
		// box that a fresh profile shows by 1.5 seconds stays closed.
		PlayerProfile.ClearSavedData();
		PlayerProfile.NicknameEntered = true;
		Load("Menu");
		// A second lets the menu open before any click; the settings test that skips this wait
		// checks that clicks made during the opening still work.
		Wait(1f);
	}

	static void LogIn()
	{
		// While logged out, the leaderboard button opens the login box instead of the board. Its
		// Enter signs in through the loopback server, and half a second lets that reply arrive.
		Do("click btnLeaderboard", "click UI_LoginWithFacebookBox/btnEnter", "wait 0.5");
	}

	static string Message()
	{
		UI_MessageBox box = Get<UI_MessageBox>();
		// Returning null while the box is hidden lets a test assert that no message is up, not
		// just compare texts.
		return Shown(box) ? box.txtMessage.Text : null;
	}

	static int Requests(string path)
	{
		// Received grows as the server answers, so it is read under the lock the tests take for
		// every server list. Earlier tests' requests stay in it, so callers take a count before
		// acting and compare it with one taken after.
		lock (Server)
			return Server.Received.Count(r => r.Path == path);
	}

	[Fact]
	public void BootClearsFirstRunDataAndReachesTheMainMenu()
	{
		// A first boot from PreSplash leaves music volume at the 0.5 default.
		Load("PreSplash");
		Assert.Equal(0.5f, PlayerProfile.VolumeMusic);
		// Fourteen seconds of splash time end on IntroMenu, whose skip button leads to the main
		// menu with the campaign button visible.
		Wait(14f);
		Assert.Equal("IntroMenu", Application.loadedLevelName);
		Do("click btnSkip", "wait 3");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shown(Get<MainMenu>()));
		Assert.True(Get<MainMenu>().btnCampaign.gameObject.activeInHierarchy);

		// A second boot must keep a changed value: 0.2 set now still reads 0.2 after PreSplash
		// loads again, so the first-run clearing does not repeat.
		PlayerProfile.VolumeMusic = 0.2f;
		Load("PreSplash");
		Assert.Equal(0.2f, PlayerProfile.VolumeMusic);
	}

	[Fact]
	public void FirstRunAsksForANicknameAndSavesIt()
	{
		// There is no OpenMenu call here, so the profile is fresh and NicknameEntered is false.
		Load("Menu");
		// The nickname box is still hidden at 0.5 seconds and shown by 1.5, so it opens after the
		// menu has come in.
		Wait(0.5f);
		Assert.False(Shown(Get<UI_NicknameBox>()));
		Wait(1f);
		Assert.True(Shown(Get<UI_NicknameBox>()));
		Do("type txtNickname Ricky", "click UI_NicknameBox/btnEnter", "wait 0.5");
		Assert.Equal("Ricky", PlayerProfile.Nickname);
		Assert.True(PlayerProfile.NicknameEntered);
		Assert.False(Shown(Get<UI_NicknameBox>()));

		// After the nickname is saved, loading the menu again leaves the box closed.
		Load("Menu");
		Wait(1.5f);
		Assert.False(Shown(Get<UI_NicknameBox>()));
	}

	[Fact]
	public void EmptyNicknameIsRefusedWithAWarning()
	{
		Load("Menu");
		Wait(1.5f);
		// Whitespace is written straight into the field; the warning proves that a blank-looking
		// name counts as empty.
		Get<UI_NicknameBox>().txtNickname.text = "  ";
		Do("click UI_NicknameBox/btnEnter");
		Assert.Equal(Localisation.instance.GetText("ID_NicknameNeedText"), Message());
		// Closing the warning with OK must leave the flag unset and keep the nickname box open for
		// another try.
		Do("click UI_MessageBox/btnEnter", "wait 0.5");
		Assert.False(PlayerProfile.NicknameEntered);
		Assert.True(Shown(Get<UI_NicknameBox>()));
	}

	[Fact]
	public void SettingsSaveVolumesAndLanguageAndRelocaliseTexts()
	{
		OpenMenu();
		SettingsBox box = Get<SettingsBox>();
		FontSelector label = null;
		// A FontSelector with bChangeAtStart is added under the settings box as a sample localised
		// label, so the test can watch both its font and its text follow the language.
		SceneLoader.Build(() =>
		{
			label = SceneLoader.Add<FontSelector>("txtTitle", box.transform);
			label.strID = "ID_Warning";
			label.bChangeAtStart = true;
		});
		Do("click btnSettings");
		// Moving the sliders saves the volumes at once, with no confirm button.
		box.sliderSFX.Value = 0.3f;
		box.sliderMusic.Value = 0.6f;
		Assert.Equal(0.3f, PlayerProfile.VolumeSFX);
		Assert.Equal(0.6f, PlayerProfile.VolumeMusic);

		// Picking Myanmar saves the language, swaps the label to the Myanmar font and sets its
		// ID_Warning text again.
		Do("wait 0.5", "click btnMyanmar");
		Assert.Equal("Myanmar", PlayerProfile.Language);
		Assert.Same(UI_FontManager.instance.unityFontMyanmar, label.txtFont.font);
		Assert.Equal("Warning", label.Text);

		// back to English in the same opening; pressed again, English stays on
		Do("wait 0.5", "click btnEnglish");
		Assert.Equal("English", PlayerProfile.Language);
		Assert.Same(UI_FontManager.instance.unityFontUnicode, label.txtFont.font);
		// A second press on English, which is already on, leaves English on and Myanmar off. The
		// language buttons act as a group that a press cannot switch off.
		Do("wait 0.5", "click btnEnglish");
		Assert.True(box.btnEnglish.IsOn());
		Assert.False(box.btnMyanmar.IsOn());
	}

	[Fact]
	public void SettingsOpenedAtOnceOrReopenedAtOnceStayOpen()
	{
		// This is the OpenMenu set-up without its wait, so the settings button is clicked while
		// the menu is still opening.
		PlayerProfile.ClearSavedData();
		PlayerProfile.NicknameEntered = true;
		Load("Menu");
		Do("click btnSettings", "wait 0.5");
		Assert.True(Shown(Get<SettingsBox>()));
		// Back and settings are clicked with no wait between them, and the box must still end up
		// shown with its language buttons active.
		Do("click SettingsBox/btnBack", "click btnSettings", "wait 0.5");
		Assert.True(Shown(Get<SettingsBox>()));
		Assert.True(Get<SettingsBox>().btnEnglish.gameObject.activeSelf);
	}

	[Fact]
	public void ResetDataAsksThenClearsTheProfileAndAsksForANickname()
	{
		OpenMenu();
		// Two health points and a nickname are set first. A cancelled reset can then be seen to
		// keep them, and a confirmed one to restore the defaults of 5 health points and an empty
		// nickname.
		PlayerProfile.Nickname = "Ricky";
		PlayerProfile.HealthPoints = 2;
		Do("click btnSettings", "click btnResetData");
		Assert.Equal(Localisation.instance.GetText("ID_DataResetConfirm"), Message());
		Do("click UI_MessageBox/btnBack", "wait 0.5");
		Assert.Equal(2, PlayerProfile.HealthPoints);

		// Confirming also unsets NicknameEntered, closes settings and reopens the nickname box, as
		// on a first run.
		Do("click btnResetData", "click UI_MessageBox/btnEnter", "wait 0.5");
		Assert.Equal(5, PlayerProfile.HealthPoints);
		Assert.Equal("", PlayerProfile.Nickname);
		Assert.False(PlayerProfile.NicknameEntered);
		Assert.False(Shown(Get<SettingsBox>()));
		Assert.True(Shown(Get<UI_NicknameBox>()));
	}

	[Fact]
	public void OpeningSettingsKeepsTheSavedAutoPostAndTheToggleSavesIt()
	{
		OpenMenu();
		// The saved values are set before the box opens, so the checks prove that opening reads
		// them into the toggles rather than writing the toggles' state over them.
		PlayerProfile.FBAutoPost = true;
		PlayerProfile.Language = "Myanmar";
		Do("click btnSettings", "wait 0.5");
		Assert.True(PlayerProfile.FBAutoPost);
		Assert.True(Get<SettingsBox>().btnAutoPost.IsOn());
		Assert.True(Get<SettingsBox>().btnMyanmar.IsOn());
		// Clicking the auto-post toggle saves false at once, and closing and reopening the box
		// must keep both the saved value and the toggle off.
		Do("click btnAutoPost");
		Assert.False(PlayerProfile.FBAutoPost);
		Do("click SettingsBox/btnBack", "wait 0.5", "click btnSettings", "wait 0.5");
		Assert.False(PlayerProfile.FBAutoPost);
		Assert.False(Get<SettingsBox>().btnAutoPost.IsOn());
	}

	[Fact]
	public void FeedbackIsPostedAndTheReplyShownAndRateOpensTheStore()
	{
		OpenMenu();
		// The typed feedback goes to /feedback/new in the message field. The reply shows
		// ID_Feedback_Received, and its OK marks FeedbackGiven and closes the briefings box.
		Do("click btnBriefings", "type txtFeedback Great training", "click BriefingsBox/btnSubmit", "wait 0.5");
		lock (Server)
			Assert.Contains(Server.Received, r => r.Path == "/feedback/new" && r.Fields["message"] == "Great training");
		Assert.Equal(Localisation.instance.GetText("ID_Feedback_Received"), Message());
		Do("click UI_MessageBox/btnEnter", "wait 0.5");
		Assert.True(PlayerProfile.FeedbackGiven);
		Assert.False(Shown(Get<BriefingsBox>()));

		// Rate opens the store page, which the engine records in lastOpenedURL.
		Do("click btnBriefings", "click btnRate");
		Assert.StartsWith("https://play.google.com/store/apps/details", Application.lastOpenedURL);
	}

	[Fact]
	public void EmptyFeedbackWarnsAndItsOkDoesNotMarkFeedbackGiven()
	{
		OpenMenu();
		// The count is taken first, so the final equality proves that the empty submit sent
		// nothing.
		int posted = Requests("/feedback/new");
		Do("click btnBriefings", "click BriefingsBox/btnSubmit");
		Assert.Equal(Localisation.instance.GetText("ID_FeedbackNeedText"), Message());
		// Unlike OK on the reply to sent feedback, OK on this warning leaves FeedbackGiven false
		// and the briefings box open.
		Do("click UI_MessageBox/btnEnter", "wait 0.5");
		Assert.False(PlayerProfile.FeedbackGiven);
		Assert.True(Shown(Get<BriefingsBox>()));
		Assert.Equal(posted, Requests("/feedback/new"));
	}

	[Fact]
	public void DisclaimerAndCreditsOpenAndCloseAndCreditsScroll()
	{
		OpenMenu();
		Do("click btnDisclaimer");
		Assert.True(Shown(Get<DisclaimerBox>()));
		Do("click DisclaimerBox/btnBack", "wait 0.5");
		Assert.False(Shown(Get<DisclaimerBox>()));

		// The credits box is fetched before it opens, so the same object can be checked after it
		// closes.
		CreditsBox credits = Get<CreditsBox>();
		// After five seconds open, the credit text has scrolled up past -800, and Back puts it at
		// exactly -880.
		Do("click btnInfo", "wait 5");
		Assert.True(Shown(credits));
		Assert.True(credits.creditText.localPosition.y > -800f);
		Do("click CreditsBox/btnBack", "wait 0.5");
		Assert.False(Shown(credits));
		Assert.Equal(-880f, credits.creditText.localPosition.y);
	}

	[Fact]
	public void LeaderboardAsksToLogInThenShowsTheServersScores()
	{
		OpenMenu();
		// While logged out, the leaderboard button opens the Facebook login box, and its Enter
		// signs in.
		Do("click btnLeaderboard");
		Assert.True(Shown(Get<UI_LoginWithFacebookBox>()));
		Do("click UI_LoginWithFacebookBox/btnEnter", "wait 0.5");
		Assert.True(PR_User.LoggedIn);

		// One helmet picked up in the campaign gives a score of 200. The global tab lists one row
		// per score the server holds, which GameTest clears before each test, and it hides the
		// no-data text.
		LeaderboardMenu board = PlayThenOpenTheLeaderboard(InventoryType.Helmet);
		Assert.True(Shown(board));
		LeaderboardItem[] rows = board.parentItems.GetComponentsInChildren<LeaderboardItem>();
		lock (Server)
			Assert.Equal(Server.Scores.Count, rows.Length);
		Assert.Contains(rows, r => r.txtScore.text == "200");
		Assert.False(board.txtDataNotAvailable.activeSelf);

		// the friends tab lists the logged-in player's scores
		Do("click btnFacebook", "wait 0.5");
		// The friends tab keeps only scores whose fb_id is the signed-in player's, so its row
		// count is compared with that filtered count.
		rows = board.parentItems.GetComponentsInChildren<LeaderboardItem>();
		lock (Server)
			Assert.Equal(Server.Scores.Count(s => (string)s["fb_id"] == Facebook.Unity.AccessToken.CurrentAccessToken.UserId), rows.Length);
		Assert.Contains(rows, r => r.txtScore.text == "200");
		// refresh reloads the friends tab
		Do("click btnRefresh", "wait 0.5");
		Assert.Contains(board.parentItems.GetComponentsInChildren<LeaderboardItem>(), r => r.txtScore.text == "200");
		// the tabs switch both ways
		int loads = Requests("/leaderboard/datas");
		Do("click btnGlobal", "wait 0.5", "click btnFacebook", "wait 0.5");
		Assert.Equal(loads + 2, Requests("/leaderboard/datas"));
	}

	[Fact]
	public void LeaderboardRefreshReloadsAndLogoutAsksFirst()
	{
		OpenMenu();
		LogIn();
		// Three items give 600, against 200 for the helmet alone.
		LeaderboardMenu board = PlayThenOpenTheLeaderboard(InventoryType.Helmet, InventoryType.TorchLight, InventoryType.Towel);
		// Refresh fetches once more instead of reusing the loaded rows.
		int loads = Requests("/leaderboard/datas");
		Do("click btnRefresh", "wait 0.5");
		Assert.Equal(loads + 1, Requests("/leaderboard/datas"));
		Assert.Contains(board.parentItems.GetComponentsInChildren<LeaderboardItem>(), r => r.txtScore.text == "600");

		// Logout asks first. Back keeps the session, while OK logs out and returns to the main
		// menu with the board hidden.
		Do("click btnLogout");
		Assert.Equal(Localisation.instance.GetText("ID_LogoutConfirm"), Message());
		Do("click UI_MessageBox/btnBack", "wait 0.5");
		Assert.True(PR_User.LoggedIn);
		Do("click btnLogout", "click UI_MessageBox/btnEnter", "wait 1");
		Assert.False(PR_User.LoggedIn);
		Assert.True(Shown(Get<MainMenu>()));
		Assert.False(Shown(board));
	}

	[Fact]
	public void ShareOnFacebookWhenLoggedInIsCounted()
	{
		OpenMenu();
		LogIn();
		// Logged turns the debug log on and captures it; exactly one ShareOnFacebook analytics
		// line means the share was counted once.
		string log = Logged("click btnShareOnFacebook");
		Assert.Single(log.Split('\n'), l => l.Contains("Analytics : ShareOnFacebook"));
	}

	[Fact]
	public void ShareOnFacebookWhenLoggedOutLogsInFirstThenShares()
	{
		OpenMenu();
		// While logged out, sharing first makes one /user/facebook login request and then shares
		// once in the same run. bSharing is false once it is done.
		int logins = Requests("/user/facebook");
		string log = Logged("click btnShareOnFacebook", "wait 0.5");
		Assert.Equal(logins + 1, Requests("/user/facebook"));
		Assert.True(PR_User.LoggedIn);
		Assert.Single(log.Split('\n'), l => l.Contains("Analytics : ShareOnFacebook"));
		Assert.False(GlobalVariables.bSharing);
	}

	[Fact]
	public void ExitAsksAndOkQuits()
	{
		OpenMenu();
		// OK on the quit question asks the application to quit.
		Do("click btnExit");
		Assert.Equal(Localisation.instance.GetText("ID_QuitMessage"), Message());
		Do("click UI_MessageBox/btnEnter");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void EscapeAsksAndCancelClosesTheBox()
	{
		OpenMenu();
		// Escape raises the same quit question. Back closes it without quitting, and a second
		// Escape can raise it again.
		Do("key Escape");
		Assert.Equal(Localisation.instance.GetText("ID_QuitMessage"), Message());
		Do("click UI_MessageBox/btnBack", "wait 0.5");
		Assert.Null(Message());
		Assert.False(Application.quitRequested);
		Do("key Escape");
		Assert.NotNull(Message());
	}

	[Fact]
	public void CampaignShowsATipAndProgressThenLoadsTheGame()
	{
		OpenMenu();
		Do("click btnCampaign");
		// The loading box shows before the level loads, with 0% progress and one of the tips
		// ID_Tips01 to ID_Tips08, since Range(1, 8) yields 1 to 8. A second later the Game level
		// is loaded and progress reads 100%.
		LoadingBox loading = Get<LoadingBox>();
		Assert.True(Shown(loading));
		Assert.Contains(loading.txtTip.Text, Enumerable.Range(1, 8).Select(i => Localisation.instance.GetText("ID_Tips0" + i)));
		Assert.Equal("0%", loading.txtProgress.Text);
		Wait(1f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("100%", loading.txtProgress.Text);
	}

	[Fact]
	public void CompletedCampaignLoadsTheEnding()
	{
		OpenMenu();
		// A completed campaign sends the same button to EndingMenu instead of Game.
		PlayerProfile.CampaignCompleted = true;
		Do("click btnCampaign", "wait 1");
		Assert.Equal("EndingMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonSendsItsLevelAndTheGameLoads()
	{
		OpenMenu();
		// curLevel starts at 3, so reading 2 afterwards proves the button set it.
		GlobalVariables.curLevel = 3;
		// A level menu built with bHideAtStart false is visible at once, holding one UI_Button
		// that carries a LevelSelectionButton for level 2.
		SceneLoader.Build(() =>
		{
			LevelSelectionMenu levels = SceneLoader.Add<LevelSelectionMenu>();
			levels.bHideAtStart = false;
			SceneLoader.Add<UI_Button>("btnLevel", levels.transform).gameObject.AddComponent<LevelSelectionButton>().lvlIndex = 2;
		});
		// A tenth of a second lets the built objects start before the click.
		Do("wait 0.1", "click btnLevel", "wait 1");
		Assert.Equal(2, GlobalVariables.curLevel);
		Assert.Equal("Game", Application.loadedLevelName);
	}
}
