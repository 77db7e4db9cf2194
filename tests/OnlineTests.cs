using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using AldaRex;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
	/// <summary>A request of another client, or of the server's admin, straight to the game server.</summary>
	static void Post(string path, params object[] fields)
	{
		// Every form carries the three admin credentials, and the arguments are name and value
		// pairs. Post(path, "title", t, "entry_fees", 50) sends title=t and entry_fees=50 with the
		// credentials, and a pair named like a credential replaces it.
		Dictionary<string, string> form = new Dictionary<string, string> { ["app_id"] = "admin", ["app_key"] = "admin", ["secret_code"] = "admin" };
		// Arguments must come in pairs: an odd count makes fields[i + 1] run past the end and
		// throw.
		for (int i = 0; i < fields.Length; i += 2)
			form[(string)fields[i]] = fields[i + 1].ToString();
		using (HttpClient client = new HttpClient())
			client.PostAsync("http://127.0.0.1:" + Server.Port + path, new FormUrlEncodedContent(form)).Wait();
	}

	/// <summary>
	/// Ten hex digits of a new GUID follow the prefix, so "u" becomes an 11-character name. This
	/// keeps names from clashing with records that earlier tests left on the shared server.
	/// </summary>
	static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 10); }

	/// <summary>
	/// The server keeps _id as a dictionary holding the id under "$oid"; a record shaped otherwise
	/// makes the cast or the lookup throw.
	/// </summary>
	static string Oid(Dictionary<string, object> record) { return ((Dictionary<string, string>)record["_id"])["$oid"]; }

	/// <summary>Registers a new account through the register menu, which opens the challenges.</summary>
	static string SignUp()
	{
		// The name field gets "Ann " plus the user name, which later checks read back. The email
		// and password fields are addressed through PR_RegisterMenu because the login menu has
		// fields with the same names. The final second lets the register reply arrive and the
		// challenges open.
		string user = Unique("u");
		Load("AldaRex_Menu");
		Do("click btnChallenge", "click btnRegister", "wait 0.5", "type inputName Ann " + user, "type inputUsername " + user,
			"type PR_RegisterMenu/inputEmail " + user + "@mail.test", "type inputAge 30", "type PR_RegisterMenu/inputPassword pw",
			"type inputPasswordConfirm pw", "click PR_RegisterMenu/btnRegister", "wait 1");
		return user;
	}

	static string Competition(int fee)
	{
		// The admin makes a one-round, one-player competition. Its title is also its session name,
		// which is what a join sends.
		string title = Unique("Cup ");
		Post("/esport/new", "title", title, "session_name", title, "entry_fees", fee, "num_rounds", 1, "num_players", 1);
		return title;
	}

	static void Enter(string title)
	{
		// Clicks the button of the listed row whose title matches, and First throws if the
		// competition is not listed. The second that follows lets the join reply and the level
		// load happen.
		Input.Click(Get<PR_ChallengeMenu>().GetComponentsInChildren<btnEnterCompetition>().First(r => r.txtTitle.Text == title).btnCompetition.gameObject);
		Wait(1f);
	}

	static void More(string title)
	{
		// Opens the More bar and clicks the item with that title.
		Do("click AldaRexMenuManager/btnMore");
		Input.Click(MoreItemBar.instance.GetComponentsInChildren<btnMoreItem>().First(i => i.txtTitle.Text == title).btnMore.gameObject);
		Wait(0.5f);
	}

	static int Requests(string path)
	{
		lock (Server)
			return Server.Received.Count(r => r.Path == path);
	}

	static Dictionary<string, string> Sent(string path)
	{
		// Returns the fields of the newest request to a path; Last throws if none was sent.
		lock (Server)
			return Server.Received.Last(r => r.Path == path).Fields;
	}

	static string Message()
	{
		UI_MessageBox box = Get<UI_MessageBox>();
		return Shown(box) ? box.txtMessage.Text : null;
	}

	[Fact]
	public void RegisterAndEmailLoginReachTheServerAndOpenTheChallenges()
	{
		string user = SignUp();
		// Sign-up sends the typed email and names the account with the typed name.
		Assert.Equal(user + "@mail.test", Sent("/user/register")["email"]);
		Assert.Equal("Ann " + user, PR_User.User.name);
		Assert.True(Shown(Get<PR_ChallengeMenu>()));

		// the game's own logout is on the main menu's leaderboard
		PlayerProfile.NicknameEntered = true;
		Load("Menu");
		Do("wait 1", "click btnLeaderboard", "wait 1", "click btnLogout", "click UI_MessageBox/btnEnter", "wait 1");
		Assert.False(PR_User.LoggedIn);
		Load("AldaRex_Menu");
		Do("click btnChallenge", "type inputEmail " + user, "type inputPassword pw", "click btnLogin", "wait 1");
		Assert.True(PR_User.LoggedIn);
		Assert.Equal("Successful!", Get<ToastBox>().txtToast.Text);
		Assert.True(Shown(Get<PR_ChallengeMenu>()));
	}

	[Fact]
	public void FacebookLoginReachesTheServerAndOpensTheChallenges()
	{
		Load("AldaRex_Menu");
		Do("click btnChallenge", "click btnLoginWithFacebook", "wait 1");
		// The fb_id sent is the local Facebook user's id.
		Assert.Equal(FB.LocalUserId, Sent("/user/facebook")["fb_id"]);
		Assert.True(PR_User.LoggedIn);
		Assert.True(Shown(Get<PR_ChallengeMenu>()));
	}

	[Fact]
	public void EmptyLoginFieldsAreRefusedAndAnEmptyRegistrationIsNotSent()
	{
		// Counts are taken first, so the final equalities prove that no login or register request
		// left the client. The checks run in order: no name, then a name with no password, then an
		// empty registration, which is refused first for its age.
		int logins = Requests("/user/login"), registrations = Requests("/user/register");
		Load("AldaRex_Menu");
		Do("click btnChallenge", "click btnLogin");
		Assert.Equal("You must provide either username or email address.", Message());
		Do("click UI_MessageBox/btnEnter", "type inputEmail ann", "click btnLogin");
		Assert.Equal("You must provide your password", Message());
		Do("click UI_MessageBox/btnEnter", "click btnRegister", "wait 0.5", "click PR_RegisterMenu/btnRegister", "wait 0.5");
		Assert.Equal("You must provide your age", Message());
		Assert.Equal(logins, Requests("/user/login"));
		Assert.Equal(registrations, Requests("/user/register"));
		Assert.True(Shown(Get<PR_RegisterMenu>()));
	}

	[Fact]
	public void RegistrationNeedsANumericAgeAndAMatchingConfirmation()
	{
		// A non-numeric age gets the same message as a missing one. Once the age is fixed, the
		// mismatched confirmation is caught, and only after both are fixed is the form sent,
		// carrying age "30".
		string user = Unique("u");
		int registrations = Requests("/user/register");
		Load("AldaRex_Menu");
		Do("click btnChallenge", "click btnRegister", "wait 0.5", "type inputName Ann", "type inputUsername " + user,
			"type PR_RegisterMenu/inputEmail " + user + "@mail.test", "type inputAge thirty", "type PR_RegisterMenu/inputPassword pw",
			"type inputPasswordConfirm wp", "click PR_RegisterMenu/btnRegister", "wait 0.5");
		Assert.Equal("You must provide your age", Message());
		Do("click UI_MessageBox/btnEnter", "type inputAge 30", "click PR_RegisterMenu/btnRegister", "wait 0.5");
		Assert.Equal("The passwords do not match", Message());
		Assert.Equal(registrations, Requests("/user/register"));
		Do("click UI_MessageBox/btnEnter", "type inputPasswordConfirm pw", "click PR_RegisterMenu/btnRegister", "wait 1");
		Assert.Equal("30", Sent("/user/register")["age"]);
		Assert.True(Shown(Get<PR_ChallengeMenu>()));
	}

	[Fact]
	public void LoginTellsAWrongPasswordFromAnUnknownUser()
	{
		string user = Unique("u");
		// The account is made straight on the server, so the client only logs in. A wrong password
		// and the same name with an x in front get different messages, and the login menu stays
		// up.
		Post("/user/register", "username", user, "email", user + "@mail.test", "password", "pw");
		Load("AldaRex_Menu");
		Do("click btnChallenge", "type inputEmail " + user, "type inputPassword nope", "click btnLogin", "wait 0.5");
		Assert.Equal("Username or password wrong", Message());
		Do("click UI_MessageBox/btnEnter", "type inputEmail x" + user, "click btnLogin", "wait 0.5");
		Assert.Equal("User doesn't exist", Message());
		Assert.False(PR_User.LoggedIn);
		Assert.True(Shown(Get<PR_LoginMenu>()));
	}

	[Fact]
	public void DrawerOpensEachSectionAndMoreBarItemsSendTheirActions()
	{
		string user = SignUp();
		NavigationDrawer drawer = Get<NavigationDrawer>();
		Do("click btnNavigationBar");
		Assert.True(Shown(drawer));
		Assert.Equal("Ann " + user, drawer.txtTitle.Text);
		// A new account holds 500 game credits and no main credits, shown on two lines in the
		// drawer.
		Assert.Equal("Main : 0\nGame Credits : 500", drawer.txtCredits.Text);
		// Each drawer button must show its own menu and close the drawer. The button name is the
		// assert message, so a failure tells which button broke.
		foreach ((string button, Menu menu) in new (string, Menu)[] { ("btnGameSessions", Get<PR_GameSessionsMenu>()), ("btnRankings", Get<PR_RankingsMenu>()),
			("btnLeaderboards", Get<PR_LeaderboardMenu>()), ("btnBuyCredits", Get<PR_BuyCreditsMenu>()), ("btnGifts", Get<PR_GiftsMenu>()),
			("btnProfile", Get<PR_ProfileMenu>()), ("btnChallenges", Get<PR_ChallengeMenu>()) })
		{
			Do("click btnNavigationBar", "click " + button, "wait 0.5");
			Assert.True(Shown(menu), button);
			Assert.False(Shown(drawer));
		}

		Do("click btnNavigationBar", "click btnChallenges", "wait 0.5");
		Assert.True(Shown(Get<PR_ChallengeMenu>()));

		// More's Back returns from the profile to the challenge menu it was opened from.
		More("Profile");
		Assert.True(Shown(Get<PR_ProfileMenu>()));
		More("Back");
		Assert.True(Shown(Get<PR_ChallengeMenu>()));
		Assert.False(Shown(Get<PR_ProfileMenu>()));

		Do("click btnNavigationBar", "click btnGameSessions", "wait 0.5");
		More("Profile");
		Assert.True(Shown(Get<PR_ProfileMenu>()));
		// With the sessions menu opened again, More's About ends on the about page with game
		// sessions hidden.
		Do("click btnNavigationBar", "click btnGameSessions", "wait 0.5");
		More("About");
		Assert.True(Shown(Get<AldaRexMenuManager>().objAboutMenu));
		Assert.False(Shown(Get<PR_GameSessionsMenu>()));

		// Exit in the drawer closes both the drawer and the about page and returns to the AldaRex
		// main menu.
		Do("click btnNavigationBar", "click btnExit", "wait 0.5");
		Assert.False(Shown(drawer));
		Assert.False(Shown(Get<AldaRexMenuManager>().objAboutMenu));
		Assert.True(Shown(Get<AldaRex_MainMenu>()));
	}

	[Fact]
	public void DrawerSectionsAskForLoginWhenLoggedOut()
	{
		Load("AldaRex_Menu");
		Do("click btnChallenge", "click btnNavigationBar");
		Assert.True(Shown(Get<NavigationDrawer>()));
		// With no one logged in, a drawer section opens the login menu instead of itself.
		Do("click btnRankings", "wait 0.5");
		Assert.True(Shown(Get<PR_LoginMenu>()));
		Assert.False(Shown(Get<PR_RankingsMenu>()));
	}

	[Fact]
	public void CompetitionsAreListedAndEnteringOneJoinsASession()
	{
		// The competition is made before SignUp, so the challenges that sign-up opens already list
		// it.
		string title = Competition(50);
		SignUp();
		btnEnterCompetition[] rows = Get<PR_ChallengeMenu>().GetComponentsInChildren<btnEnterCompetition>();
		// There is one row per competition on the server, earlier tests' included.
		lock (Server)
			Assert.Equal(Server.ESports.Count, rows.Length);
		// A 50 entry fee shows 45 credits to win.
		Assert.Equal("PLAY NOW and win 45 credits", rows.First(r => r.txtTitle.Text == title).txtWinCredits.Text);

		// Joining sends the title as session name and loads the challenge level. It takes the fee
		// from 500 credits, leaving 450, and stores the new session's id.
		Enter(title);
		Assert.Equal(title, Sent("/game_session/create_or_join")["session_name"]);
		Assert.Equal("AldaRex_Game_Challenge", Application.loadedLevelName);
		Assert.Equal(450, PR_Player.Player.credits);
		Assert.NotEmpty(PR_GameSession.GameSession._id);
	}

	[Fact]
	public void CompetitionsComeFromTheCacheUntilRefreshed()
	{
		SignUp();
		// Sign-up loads the competitions first, so the one made after it exists only on the
		// server. Reloading the menu makes no new /esport/all request and does not list it.
		string title = Competition(10);
		int loads = Requests("/esport/all");
		Load("AldaRex_Menu");
		Do("click btnChallenge", "wait 0.5");
		Assert.Equal(loads, Requests("/esport/all"));
		Assert.DoesNotContain(Get<PR_ChallengeMenu>().GetComponentsInChildren<btnEnterCompetition>(), r => r.txtTitle.Text == title);
		// More's Refresh fetches again, lists the new competition, keeps it in PR_Profile.ESports
		// and hides the busy box.
		More("Refresh");
		Assert.Contains(Get<PR_ChallengeMenu>().GetComponentsInChildren<btnEnterCompetition>(), r => r.txtTitle.Text == title);
		Assert.Contains(title, PR_Profile.ESports);
		Assert.False(Shown(Get<BusyIndicatorBox>()));
	}

	[Fact]
	public void CompetitionsLoadedOfflineTellTheError()
	{
		// a player logged in before, now on a device with no connection
		PR_Profile.User = "{\"_id\":{\"$oid\":\"a1\"},\"name\":\"Ann\"}";
		PR_Profile.Player = "{\"_id\":{\"$oid\":\"b1\"},\"credits\":500}";
		Scenes.Register(Scenes.FindAssets(), "http://offline.example");
		Load("AldaRex_Menu");
		Do("click btnChallenge", "wait 0.5");
		// The challenge menu still opens, and the failed load shows the connection error.
		Assert.True(Shown(Get<PR_ChallengeMenu>()));
		Assert.Equal("Unknown error while retrieving the data. Please check your connection and try again later!", Message());
	}

	[Fact]
	public void EnteringWithoutEnoughCreditsSendsNothing()
	{
		// A 600 fee exceeds a new account's 500 credits, so entering sends no join and the game
		// stays on the menu.
		string title = Competition(600);
		SignUp();
		int joins = Requests("/game_session/create_or_join");
		Enter(title);
		Assert.Equal(joins, Requests("/game_session/create_or_join"));
		Assert.Equal("AldaRex_Menu", Application.loadedLevelName);
	}

	[Fact]
	public void NamedRoomIsCreatedAndJoined()
	{
		string room = Unique("Room ");
		SignUp();
		// The room name and password go in the join request. The id the client keeps is the $oid
		// of the server's only session with that name.
		Do("click btnCreateNew", "type inputName " + room, "type PR_CreateGameBox/inputPassword pw", "click btnCreate", "wait 1");
		Assert.Equal("AldaRex_Game_Challenge", Application.loadedLevelName);
		Assert.Equal("pw", Sent("/game_session/create_or_join")["session_password"]);
		lock (Server)
			Assert.Equal(Oid(Server.Sessions.Single(s => (string)s["session_name"] == room)), PR_GameSession.GameSession._id);
	}

	[Fact]
	public void PrivateRoomIsFoundByNameAndJoinedAndANewRoomNeedsAName()
	{
		string room = Unique("Room "), other = Unique("u");
		// Another player registers straight on the server, and the newest player record's $oid is
		// taken as Bob's player id. With it he opens a private two-player Duel room with password
		// pw.
		Post("/user/register", "username", other, "name", "Bob", "password", "pw");
		lock (Server)
			other = Oid(Server.Players.Last());
		Post("/game_session/create_or_join", "player_id", other, "player_name", "Bob", "session_name", room, "session_password", "pw",
			"type", "Duel", "entry_fees", 20, "num_players", 2, "num_rounds", 1);
		SignUp();
		// Creating a room with no name is refused with a message.
		Do("click btnCreateNew", "click btnCreate");
		Assert.Equal("You need to give a room name", Message());
		// Searching for the name with an x in front finds nothing. The right name gives exactly
		// one result, and joining it leaves the server's session with two round_data entries.
		Do("click UI_MessageBox/btnEnter", "click PR_CreateGameBox/btnBack", "type inputSearch x" + room, "click btnSearch", "wait 0.5");
		Assert.Equal("No sessions exist with the given name. Please try again later!", Message());

		Do("click UI_MessageBox/btnEnter", "type inputSearch " + room, "click btnSearch", "wait 0.5");
		Assert.True(Shown(Get<PR_SearchResultBox>()));
		btnSessionResult row = Get<PR_SearchResultBox>().GetComponentsInChildren<btnSessionResult>().Single();
		Assert.Equal(room, row.txtName.text);
		Input.Click(row.btnJoin.gameObject);
		Wait(1f);
		Assert.Equal("AldaRex_Game_Challenge", Application.loadedLevelName);
		lock (Server)
			Assert.Equal(2, ((IDictionary)Server.Sessions.Single(s => (string)s["session_name"] == room)["round_data"]).Count);
	}

	[Fact]
	public void SessionHistoryAndRankingsComeFromTheServer()
	{
		// Competition runs before SignUp in this declaration, so the challenges list it when they
		// open.
		string title = Competition(50), name = "Ann " + SignUp();
		Enter(title);
		// The 3.5 seconds outlast the ready countdown, one tap scores 1, and ten seconds end the
		// round. Exiting the summary and pressing challenge returns to the challenge menu.
		Do("wait 3.5", "tap screen", "wait 10", "click AldaRex_SummaryMenu/btnExit", "wait 1", "click btnChallenge");

		Do("click btnNavigationBar", "click btnGameSessions", "wait 0.5");
		// The history asks only for completed sessions. The single one shows Won, this player as
		// winner and one of one players.
		Assert.Equal("true", Sent("/game_session/datas")["completed"]);
		Assert.False(Shown(Get<BusyIndicatorBox>()));
		btnGameSession session = Get<PR_GameSessionsMenu>().GetComponentsInChildren<btnGameSession>().Single();
		Assert.Equal("Won", session.txtStatus.Text);
		Assert.Equal(name, session.txtWinner.Text);
		Assert.Equal("(1/1)", session.txtPeople.Text);

		// Rankings hold one row per player on the server, and this player shows one win.
		Do("click btnNavigationBar", "click btnRankings", "wait 0.5");
		btnRank[] ranks = Get<PR_RankingsMenu>().GetComponentsInChildren<btnRank>();
		lock (Server)
			Assert.Equal(Server.Players.Count, ranks.Length);
		Assert.Equal("1", ranks.Single(r => r.txtName.Text == name).txtWin.Text);

		// After a reload the history comes from the cache: there is no new /game_session/datas
		// request, and the Won row is still shown.
		int loads = Requests("/game_session/datas");
		Load("AldaRex_Menu");
		Do("click btnChallenge", "click btnNavigationBar", "click btnGameSessions", "wait 0.5");
		Assert.Equal(loads, Requests("/game_session/datas"));
		Assert.Equal("Won", Get<PR_GameSessionsMenu>().GetComponentsInChildren<btnGameSession>().Single().txtStatus.Text);
	}

	[Fact]
	public void OnlineLeaderboardShowsTheServersScores()
	{
		// The locale "my" is set before the game starts, so the local tab has a country to ask
		// for.
		PR_Profile.Locale = "my";
		Load("AldaRex_Menu");
		// Logs in with Facebook, plays one normal round with one tap and opens the leaderboard.
		// The board starts on the global tab with country_code "all".
		Do("click btnChallenge", "click btnLoginWithFacebook", "wait 1", "click btnPlay", "wait 3.5", "tap screen", "wait 10",
			"click AldaRex_SummaryMenu/btnExit", "wait 1", "click btnLeaderboard", "wait 0.5");
		Assert.Equal("all", Sent("/leaderboard/datas")["country_code"]);
		PR_LeaderboardMenu board = Get<PR_LeaderboardMenu>();
		btnLeaderboard[] rows = board.GetComponentsInChildren<btnLeaderboard>();
		lock (Server)
			Assert.Equal(Server.Scores.Count, rows.Length);
		Assert.Contains(rows, r => r.txtName.Text == PR_User.User.name);
		Assert.False(board.objTxtNotAvailable.activeSelf);

		// The local tab sends the locale and shows only scores from that country. The friends tab
		// sends the Facebook id as fb_ids and shows only that id's scores.
		Do("click toggleLocal", "wait 0.5");
		Assert.Equal("my", Sent("/leaderboard/datas")["country_code"]);
		Assert.Contains(board.GetComponentsInChildren<btnLeaderboard>(), r => r.txtName.Text == PR_User.User.name);
		lock (Server)
			Assert.Equal(Server.Scores.Count(s => (string)s["country_code"] == "my"), board.GetComponentsInChildren<btnLeaderboard>().Length);
		Do("click toggleFacebook", "wait 0.5");
		Assert.Equal(FB.LocalUserId, Sent("/leaderboard/datas")["fb_ids"]);
		lock (Server)
			Assert.Equal(Server.Scores.Count(s => (string)s["fb_id"] == FB.LocalUserId), board.GetComponentsInChildren<btnLeaderboard>().Length);
		// Going back to global fetches again instead of reusing the first load.
		int loads = Requests("/leaderboard/datas");
		Do("click toggleGlobal", "wait 0.5");
		Assert.Equal(loads + 1, Requests("/leaderboard/datas"));
	}

	[Fact]
	public void ProfileShowsTheAccountAndExchangeSendsTheCredits()
	{
		string user = SignUp();
		Do("click btnNavigationBar", "click btnProfile", "wait 0.5");
		PR_ProfileMenu profile = Get<PR_ProfileMenu>();
		// The profile shows the email, the name in an editable field and both credit balances.
		Assert.Equal(user + "@mail.test", profile.txtEmail.Text);
		Assert.Equal("Ann " + user, profile.inputName.text);
		Assert.Equal("Main : 0      Game : 500", profile.txtCredits.Text);

		// Exchange with nothing entered still sends an update for this player with credits_to_add
		// "0" and closes the box. The gifts menu then still shows 500.
		Do("click btnExchangeCredits");
		Assert.True(Shown(Get<PR_ExchangeCreditsBox>()));
		Do("click btnExchange");
		Assert.Equal(PR_Player.ID, Sent("/player/update_credits")["_id"]);
		Assert.Equal("0", Sent("/player/update_credits")["credits_to_add"]);
		Assert.False(Shown(Get<PR_ExchangeCreditsBox>()));

		Do("click btnNavigationBar", "click btnGifts", "wait 0.5");
		Assert.Equal("Game Credits : 500", Get<PR_GiftsMenu>().txtCreditsGame.Text);
	}

	[Fact]
	public void WithoutCreditsExchangeOffersToBuyAndBuyingStaysUnpaid()
	{
		// Only this sign-up gets no bonus. The finally puts 500 back even if sign-up throws, since
		// later tests share the server and its bonus.
		Server.BonusCredits = 0;
		try
		{
			SignUp();
		}
		finally
		{
			Server.BonusCredits = 500;
		}
		// With 0 in both accounts, the exchange button offers to buy instead, and OK opens the buy
		// menu showing 0 game credits.
		Do("click btnNavigationBar", "click btnProfile", "wait 0.5", "click btnExchangeCredits");
		Assert.Equal("No credits left in both accounts! Do you want to buy some credits now?", Message());
		Do("click UI_MessageBox/btnEnter", "wait 0.5");
		PR_BuyCreditsMenu buy = Get<PR_BuyCreditsMenu>();
		Assert.True(Shown(buy));
		Assert.Equal("Game Credits : 0", buy.txtCreditsGame.Text);
	}

	[Fact]
	public void TapChallengeCountsTapsAndPostsTheRound()
	{
		string title = Competition(50);
		SignUp();
		Do("click btnPlay", "wait 4", "click btnPause", "click AldaRex_PauseMenu/btnExit", "wait 1", "click btnChallenge");
		Enter(title);
		// Half a second after entering, the ready box counts from 3. A tap during the countdown
		// does not score, and a second later it reads 2.
		Wait(0.5f);
		PR_ReadyBox ready = Get<PR_ReadyBox>();
		Assert.True(Shown(ready));
		Assert.Equal("3", ready.txtCountdown.text);
		Do("tap screen", "wait 1");
		Assert.Equal("2", ready.txtCountdown.text);
		// Two more seconds end the countdown and hide the box.
		Wait(2f);
		Assert.False(Shown(ready));

		// Three taps then count: the summary shows 3, and update_round posts score 3 for the
		// joined session.
		Do("tap screen", "tap screen", "wait 5", "tap screen", "wait 5");
		AldaRex_SummaryMenu summary = Get<AldaRex_SummaryMenu>();
		Assert.True(Shown(summary));
		Assert.Equal("Your score : 3", summary.txtYourScore.text);
		Assert.Equal("3", Sent("/game_session/update_round")["score"]);
		Assert.Equal(PR_GameSession.GameSession._id, Sent("/game_session/update_round")["session_id"]);
		// 500 less the 50 fee is 450, and winning the one-player round adds the 45 shown on its
		// row, giving 495 and one win.
		Assert.Equal(495, PR_Player.Player.credits);
		Assert.Equal(1, PR_Player.Player.win);
	}

	[Fact]
	public void PauseStopsTheRoundAndOutsideAChallengeTheScoreIsPosted()
	{
		SignUp();
		Do("click btnPlay", "wait 0.5");
		// Play outside a challenge loads the normal mode.
		Assert.Equal("AldaRex_Game_NormalMode", Application.loadedLevelName);
		int rounds = Requests("/game_session/update_round");
		// One tap counts, but the tap made while paused does not. Twenty paused seconds neither
		// end the round nor show the summary.
		Do("wait 3.5", "tap screen", "click btnPause", "tap screen", "wait 20");
		Assert.True(Shown(Get<AldaRex_PauseMenu>()));
		Assert.False(Shown(Get<AldaRex_SummaryMenu>()));
		Assert.Equal(1, GameTapTap.instance.numTap);

		// After resuming, a second tap brings the score to 2. It is posted to /player/level_data
		// with no update_round request.
		Do("click btnResume", "tap screen", "wait 10");
		Assert.Equal("Your score : 2", Get<AldaRex_SummaryMenu>().txtYourScore.text);
		Assert.Equal("2", Sent("/player/level_data")["score"]);
		Assert.Equal(rounds, Requests("/game_session/update_round"));
		Do("click AldaRex_SummaryMenu/btnExit", "wait 1");
		Assert.Equal("AldaRex_Menu", Application.loadedLevelName);
	}

	[Fact]
	public void LeaderboardPictureIsFetchedOnceThenReadFromTheCache()
	{
		PlayerProfile.ClearSavedData();
		PlayerProfile.NicknameEntered = true;
		Load("Menu");
		Do("wait 1", "click btnLeaderboard", "click UI_LoginWithFacebookBox/btnEnter", "wait 0.5");
		// After the Facebook login on the main menu, the player's picture path is counted from
		// here.
		string picture = "/" + FB.LocalUserId + "/picture";
		int fetches = Requests(picture);

		// Four items score 800, and that row's picture is fetched from the server at 50 pixels
		// wide.
		LeaderboardMenu board = PlayThenOpenTheLeaderboard(InventoryType.Helmet, InventoryType.TorchLight, InventoryType.Towel, InventoryType.LifeJacket);
		Assert.Equal(50, board.parentItems.GetComponentsInChildren<LeaderboardItem>().Single(r => r.txtScore.text == "800").imgIcon.sprite.texture.width);
		Assert.True(Requests(picture) > fetches);
		fetches = Requests(picture);
		// Refresh draws the same picture from the cache with no new fetch.
		Do("click btnRefresh", "wait 0.5");
		Assert.Equal(fetches, Requests(picture));
		Assert.Equal(50, board.parentItems.GetComponentsInChildren<LeaderboardItem>().Single(r => r.txtScore.text == "800").imgIcon.sprite.texture.width);

		// A small picture of id 0 given to the cache is not kept: neither the check nor the lookup
		// finds it.
		string tiny = "http://graph.facebook.com/0/picture?type=small";
		PR_CacheManager.AddImageToCache(tiny, new Texture2D(8, 8));
		Assert.False(PR_CacheManager.HasCachedImage(tiny));
		Assert.Null(PR_CacheManager.GetImageFromCache(tiny));
	}

	[Fact]
	public void LeaderboardRowWithoutAFacebookIdShowsThePlaceholderPicture()
	{
		// an email player taps twice, a Facebook player once: the email player's row leads the global board
		SignUp();
		// The email account taps twice for a score of 2. After logging out on the main menu and
		// signing in with Facebook, one tap scores 1.
		Do("click btnPlay", "wait 3.5", "tap screen", "tap screen", "wait 10", "click AldaRex_SummaryMenu/btnExit", "wait 1");
		PlayerProfile.NicknameEntered = true;
		Load("Menu");
		Do("wait 1", "click btnLeaderboard", "wait 1", "click btnLogout", "click UI_MessageBox/btnEnter", "wait 1",
			"click btnLeaderboard", "click UI_LoginWithFacebookBox/btnEnter", "wait 0.5");
		Load("AldaRex_Menu");
		Do("click btnPlay", "wait 3.5", "tap screen", "wait 10", "click AldaRex_SummaryMenu/btnExit", "wait 1");

		// the friends tab puts the Facebook player's picture on the first row, which the global tab then reuses
		Load("Menu");
		Do("wait 1", "click btnLeaderboard", "wait 1", "click btnFacebook", "wait 0.5", "click btnGlobal", "wait 0.5");
		LeaderboardItem[] rows = Get<LeaderboardMenu>().parentItems.GetComponentsInChildren<LeaderboardItem>();
		// Row 1 keeps the 50-pixel Facebook picture. Row 2 must show its iconImage placeholder,
		// the very same sprite object.
		Assert.Equal(50, rows.Single(r => r.txtScore.text == "1").imgIcon.sprite.texture.width);
		LeaderboardItem email = rows.Single(r => r.txtScore.text == "2");
		Assert.Same(email.iconImage, email.imgIcon.sprite);
	}

	[Fact]
	public void ServerValuesParseFromNumbersOrStringsAndMissingOnesGiveDefaults()
	{
		// Numbers may arrive as strings or floats: "12" parses to 12, 3.0 to 3 and "True" to true,
		// and _id is read as a nested table.
		Hashtable row = "{\"credits\":\"12\",\"win\":3.0,\"completed\":\"True\",\"_id\":{\"$oid\":\"a1\"}}".toHashtable();
		Assert.Equal(12, row.ParseInt("credits"));
		Assert.Equal(3, row.ParseInt("win"));
		Assert.True(row.ParseBool("completed"));
		Assert.Equal("a1", row.ParseHashtable("_id").ParseString("$oid"));
		// Missing data gives defaults: a missing key's table yields "" for $oid, a null table
		// gives 0, and an empty string parses to an empty table.
		Assert.Equal("", PR_Utility.ParseString(PR_Utility.ParseHashtable(row, "missing"), "$oid"));
		Assert.Equal(0, PR_Utility.ParseInt(null, "credits"));
		Assert.Empty(PR_Extensions.toHashtable(""));
	}
}
