/*
 * Drives the Game scene through scripted taps, clicks, keys and waits to check play: scoring and
 * the HUD, the pause menu, tutorials, analytics, the inventory and item popups, health, reputation
 * and compliance, trigger zones, and saving. Each test starts through Game, which may wipe the
 * saved profile, loads the scene, lets an optional lambda add level content, and then waits a
 * second. Helpers such as Place, Carry, Enter and OpenItem stand in for the player's own actions.
 * State is shared through the static PlayerProfile, GlobalVariables and InventoryManager.instance,
 * so profile values a test sets before calling Game are meant to reach the run. A restart is
 * checked by testing an earlier Unity object reference as false once it has been destroyed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11-22: playing in the Game scene.</summary>
public class PlayingTests : GameTest
{
	/// <summary>The Game scene with saved data as PreSplash leaves it on a first run, and level content placed as the scene would.</summary>
	static void Game(Action level = null)
	{
		// When LifeStartTime is empty, the profile is wiped before loading; with any other value
		// the stored profile, and whatever a test set on it beforehand, is left as it is.
		if (PlayerProfile.LifeStartTime == "")
			PlayerProfile.ClearSavedData();
		// The scene is loaded before the level lambda runs, so content added by Build sits beside
		// the scene's own managers and player.
		Load("Game");
		if (level != null)
			SceneLoader.Build(level);
		// This second counts toward time-driven state: the health tests start their elapsed time
		// just short of a threshold and rely on this wait to cross it.
		Wait(1f);
	}

	/// <summary>
	/// The animator's Speed parameter is the walking check used throughout: the tests expect 5.5
	/// while moving and 0 while held still.
	/// </summary>
	static float Speed { get { return Get<PlayerController>().GetComponent<Animator>().GetFloat("Speed"); } }

	/// <summary>Picks up a world item, placed as a scene would.</summary>
	static void Carry(InventoryType type, int scene = 0)
	{
		// Place puts the item in the world and the tap picks it up; the scene argument is passed
		// through to Place, which the smelling test uses for a bottle from another area.
		Input.Tap(Place(type, scene).gameObject);
		Wait(0.1f);
	}

	/// <summary>
	/// Sends the trigger message with the player's own collider, as physics would when the player
	/// walks in; a zone given any other collider is expected to ignore it.
	/// </summary>
	static void Enter(TriggerArea zone) { zone.SendMessage("OnTriggerEnter", Get<PlayerController>().GetComponent<Collider>()); }

	/// <summary>Plays the Game scene with the cabin's bookshelf placed and walks up to it.</summary>
	static void EnterTheBookshelf()
	{
		// Filled in by the level lambda; Enter at the end relies on Game having run that lambda.
		TriggerArea zone = null;
		Game(() =>
		{
			zone = SceneLoader.Add<TriggerArea>();
			// Parenting the shelf to the zone's transform keeps the two together, and the zone
			// shows the shelf as its action box when entered.
			Scene001_InteractiveObject shelf = SceneLoader.Add<Scene001_InteractiveObject>("Shelf", zone.transform);
			shelf.objectType = Scene001ObjectType.Shelf;
			zone.ActionHUDBox = shelf;
		});
		Enter(zone);
	}

	/// <summary>Leaked oil the player slips on when walking into it.</summary>
	static TriggerArea Oil()
	{
		TriggerArea zone = SceneLoader.Add<TriggerArea>("LeakedOil");
		zone.objectType = SharedSceneObjectType.LeakedOil;
		// With no action box required, entering the zone applies its effect at once, which is why
		// Enter alone triggers the slip.
		zone.bRequireActionBox = false;
		return zone;
	}

	/// <summary>Opens the inventory and the popup of the item in the first slot.</summary>
	static void OpenItem() { Do("click IngameHUDMenu/btnInventory", "click btnInventory0/btnInventory", "wait 0.2"); }

	/// <summary>
	/// Text of the generic message box, used for the restart and high-item prompts.
	/// </summary>
	static string Message { get { return Get<UI_MessageBox>().txtMessage.Text; } }

	static string[] Rows()
	{
		// Each cell is joined as action|suggestion|points so one assertion checks the whole
		// visible list and its order.
		return Get<Box_GameDetailedAnalytics>().scroller.ScrollRect.content.GetComponentsInChildren<AnalyticsItemCellView>()
			.Select(c => c.txtAction.Text + "|" + c.txtSuggestion.Text + "|" + c.txtPoint.Text).ToArray();
	}

	/// <summary>
	/// Score path: helmet +200 then oil -500. The HUD total is padded to five digits when positive
	/// (00200) but shown unpadded once negative (-300).
	/// </summary>
	[Fact]
	public void HudCountsTheScoreWithPopupsAndOpensPauseAndInventory()
	{
		TriggerArea oil = null;
		Game(() => oil = Oil());
		IngameHUDMenu hud = Get<IngameHUDMenu>();
		FontSelector popup = Get<ScoreManagerBox>().txtScore;
		Assert.True(Shown(hud));
		Assert.Equal("00000", hud.txtScores.Text);
		Place(InventoryType.Helmet);
		Do("tap Helmet");
		Assert.Equal("+200", popup.Text);
		Assert.Equal(Color.green, popup.txtFont.color);
		// The popup shows first; the HUD total only catches up after a short delay, hence the
		// waits before reading it.
		Wait(0.6f);
		Assert.Equal("00200", hud.txtScores.Text);
		Enter(oil);
		Assert.Equal("-500", popup.Text);
		Assert.Equal(Color.red, popup.txtFont.color);
		Wait(0.6f);
		Assert.Equal("-300", hud.txtScores.Text);

		Do("click IngameHUDMenu/btnInventory");
		Assert.True(Shown(Get<InventoryBox>()));
		// The inventory is closed with its back button before pause is clicked, and pause needs a
		// second to appear.
		Do("click InventoryBox/btnBack", "click btnPause", "wait 1");
		Assert.True(Shown(Get<PauseMenu>()));
	}

	/// <summary>
	/// The analytics lines are split on newlines; 3725 seconds becomes 01:02:05 (one hour, two
	/// minutes, five seconds), and the death count of 2 set here shows in its own line.
	/// </summary>
	[Fact]
	public void PauseMenuShowsStatsSetsVolumesAndLanguageAndExitsToTheMenu()
	{
		Game();
		Place(InventoryType.Helmet);
		Place(InventoryType.TorchLight);
		PlayerProfile.NumTimeDeath = 2;
		PlayerProfile.TotalTimePlayed = 3725f;
		// Set here so the exit at the end can be seen to clear it.
		GlobalVariables.bSmokeDrillStarted = true;
		// Only the torch is picked up, so the score line reads 200.
		Do("tap TorchLight", "click btnPause", "wait 1");
		PauseMenu pause = Get<PauseMenu>();
		Assert.Equal(new[] { "200", "01:02:05", "00:00:00", "0", "2", "0", "0" }, pause.txtAnalyticsDetails.Text.Split('\n'));
		Assert.Equal(0.5f, pause.sliderMusic.Value);
		// While paused, tapping the placed helmet must not pick it up.
		Do("tap Helmet", "wait 0.5");
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.Helmet));

		// Moving the sliders writes straight to the profile, and the music value also reaches the
		// live music source.
		pause.sliderMusic.Value = 0.2f;
		pause.sliderSFX.Value = 0.7f;
		Assert.Equal(0.2f, PlayerProfile.VolumeMusic);
		Assert.Equal(0.2f, Get<SoundManager>().audioMusic.volume);
		Assert.Equal(0.7f, PlayerProfile.VolumeSFX);

		// Switching language also swaps the HUD font to that language's font.
		Do("click btnMyanmar", "wait 0.5");
		Assert.Equal("Myanmar", PlayerProfile.Language);
		Assert.Same(UI_FontManager.instance.unityFontMyanmar, Get<IngameHUDMenu>().txtScores.txtFont.font);
		Do("click btnEnglish", "wait 0.5");
		Assert.Equal("English", PlayerProfile.Language);

		// Escape closes the pause menu, after which the same tap now picks the helmet up.
		Do("key Escape", "wait 1", "tap Helmet", "wait 0.5");
		Assert.False(Shown(pause));
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.Helmet));
		// Exiting returns to the Menu scene and resets the drill flag set above.
		Do("click btnPause", "wait 1", "click btnExit", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(GlobalVariables.bSmokeDrillStarted);
	}

	[Fact]
	public void FirstCabinVisitBriefsThenTutorialPagesAdvanceOnTapsAndTheirKeys()
	{
		// A cabin in the level makes the briefing dialog open on its own at the start.
		Game(() => SceneLoader.Add<Scene001_ShipCabin>());
		DialogBox_Cabin dialog = Get<DialogBox_Cabin>();
		Assert.True(Shown(dialog));
		Assert.Equal("Another long day at sea. I need to get ready for work.", dialog.txtDetails.Text);
		// Three lines of briefing, each skipped, lead into the tutorial pages.
		Do("click btnSkip", "wait 0.5", "click btnSkip", "wait 0.5", "click btnSkip", "wait 0.5");
		TutorialsBox tutorials = Get<TutorialsBox>();
		Assert.True(Shown(tutorials));
		Assert.Equal(1, tutorials.sequenceBriefing01.PlayCount);

		// The axis is held through the tutorial to show the player does not walk while it is up.
		Input.SetAxis("Horizontal", 1f);
		Do("wait 20", "tap nothing");
		Assert.Equal(0f, Speed);
		Assert.Equal(1, tutorials.sequenceBriefing02.PlayCount);
		// pages 1-4: a tap, A, D (each key is ignored at the other's step), a tap; the next tap closes
		Do("wait 12", "tap nothing", "key D", "key A", "key A", "key D", "tap nothing");
		Assert.True(Shown(tutorials));
		Do("tap nothing", "wait 0.5");
		Assert.False(Shown(tutorials));
		// Once the tutorial closes, the still-held axis moves the player at full speed.
		Assert.Equal(5.5f, Speed);
		Assert.True(PlayerProfile.DialogShowed_Tutorials);

		// Reopening from the pause menu hides the pause menu and plays the first briefing sequence
		// again, so its count reaches 2.
		Do("click btnPause", "wait 1", "click btnTutorials", "wait 0.5");
		Assert.True(Shown(tutorials));
		Assert.False(Shown(Get<PauseMenu>()));
		Assert.Equal(2, tutorials.sequenceBriefing01.PlayCount);
	}

	[Fact]
	public void AnalyticsListShowsRightOrWrongActionsByTheToggle()
	{
		TriggerArea oil = null;
		Game(() => oil = Oil());
		Place(InventoryType.Helmet);
		Do("tap Helmet");
		Enter(oil);
		// One right action (helmet) and one wrong action (oil) are recorded before the list is
		// opened.
		Do("click btnPause", "wait 1", "click btnAnalytics", "wait 0.5");
		Assert.True(Shown(Get<Box_GameDetailedAnalytics>()));
		// By default the list shows only right actions; the toggle switches it to the wrong ones.
		Assert.Equal(new[] { "Collected Helmet|You did the right thing.|200" }, Rows());
		Do("click toggleWrongs", "wait 0.5");
		Assert.Equal(new[] { "Slipped on the leaked oil|Mark leaked oil with a pylon and clean it up.|-500" }, Rows());
	}

	[Fact]
	public void AnAwardScoresOnceAndIsRecordedOnce()
	{
		// The shelf is entered three times and book 1 read twice, yet the total is 600 and the
		// records are one EnteredBookshelf and one ReadBook per distinct book: repeats earn and
		// record nothing.
		EnterTheBookshelf();
		// the shelf and books 1, 2 and 1 again, each opened from the shelf
		foreach (string book in new[] { "btnBook01", "btnBook02", "btnBook01" })
			Do("wait 0.1", "click Shelf/btnEnter", "wait 1", "click " + book, "wait 1", "click BookDetailsMenu/btnBack", "wait 0.5");
		Assert.Equal(600, PlayerProfile.TotalScore);
		Assert.Equal("00600", Get<IngameHUDMenu>().txtScores.Text);
		Assert.Equal(new[] { "ID_DA_EnteredBookshelf", "ID_DA_ReadBook", "ID_DA_ReadBook" },
			PlayerProfile.DetailedAnalytics.toArrayList().Cast<System.Collections.Hashtable>().Select(h => (string)h["id_reason"]));
	}

	[Fact]
	public void ABookPageRenderedAgainReleasesItsOldTexture()
	{
		EnterTheBookshelf();
		// Two Next clicks bring the third page into view so that pageTextures[2] has been
		// rendered.
		Do("wait 0.1", "click Shelf/btnEnter", "wait 1", "click btnBook01", "wait 1", "click btnNext", "click btnNext");
		MegaBookBuilder book = Get<BookDetailsMenu>().curBuilder;
		// Kept to compare with the texture produced after the page is rendered again.
		Texture2D first = book.pageTextures[2];
		Do("click btnPrevious", "click btnNext", "wait 0.1");
		// Unity's object-to-bool conversion is true for a live texture and false once destroyed,
		// so this pair checks a new texture replaced the old one, which was released.
		Assert.True(book.pageTextures[2]);
		Assert.False(first);
		// opened again, the book renders its pages anew
		Texture2D second = book.pageTextures[1];
		Do("click BookDetailsMenu/btnBack", "wait 0.5", "click Shelf/btnEnter", "wait 1", "click btnBook01", "wait 1", "click btnNext", "wait 0.1");
		Assert.True(book.pageTextures[1]);
		Assert.False(second);
	}

	[Fact]
	public void ScoresAreUploadedOnlyWhenLoggedIn()
	{
		Game();
		// Counts level uploads seen by the test server; the baseline below lets the test ignore
		// uploads from earlier work.
		Func<int> uploads = () => Server.Received.Count(r => r.Path == "/player/level_data");
		int before = uploads();
		Place(InventoryType.Helmet);
		Do("tap Helmet", "wait 0.1");
		// Not logged in, the helmet's score changes nothing on the server.
		Assert.Equal(before, uploads());

		// signs up in the online module, then plays the campaign
		string name = "ricky" + Guid.NewGuid().ToString("N");
		Load("AldaRex_Menu");
		Do("click btnChallenge", "click btnRegister", "wait 0.5", "type inputName Ricky", "type inputUsername " + name,
			"type PR_RegisterMenu/inputEmail " + name + "@ship.test", "type inputAge 30", "type PR_RegisterMenu/inputPassword secret",
			"type inputPasswordConfirm secret", "click PR_RegisterMenu/btnRegister", "wait 1");
		// Registering logs the user in, which is what allows uploads afterwards.
		Assert.True(AldaRex.PR_User.LoggedIn);
		Load("Menu");
		// Back through the menu into the campaign, the profile keeps the earlier helmet score.
		Do("wait 1", "click btnCampaign", "wait 1");
		Place(InventoryType.TorchLight);
		Do("tap TorchLight", "wait 0.1");
		// Exactly one upload follows the torch pickup while logged in.
		Assert.Equal(before + 1, uploads());
		GameServer.Request upload = Server.Received.Last(r => r.Path == "/player/level_data");
		// 200 from the helmet earlier plus 200 for the torch gives 400, so the upload carries the
		// running total.
		Assert.Equal("400", upload.Fields["score"]);
		Assert.Equal("-1", upload.Fields["level_index"]);
		// The player name comes from the Name field, not from the generated username.
		Assert.Equal("Ricky", upload.Fields["player_name"]);
	}

	[Fact]
	public void HealthDropsOverTimeAndDrinkingWaterRestoresIt()
	{
		PlayerProfile.ClearSavedData();
		// Starting at 295, the one-second wait in Game plus the four seconds below bring the
		// elapsed time to about 300, where the test expects the first health point to be lost.
		PlayerProfile.HealthElapsedTime = 295;
		Game();
		Carry(InventoryType.WaterBottle);
		// Seeded so any random roll in the drink comes out the same on every run.
		UnityEngine.Random.InitState(0);
		OpenItem();
		Do("click PopupItemUsageBox/btnEnter", "wait 0.2");
		// At full health the drink is refused and the bottle stays in the inventory.
		Assert.Equal("Your health is already full.", Get<UI_MessageBox_Text>().txtMessage.Text);
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.WaterBottle));
		Wait(4f);
		Assert.Equal(4, PlayerProfile.HealthPoints);
		OpenItem();
		Do("click PopupItemUsageBox/btnEnter", "wait 0.5");
		// Drinking raises health from 4 back to 5, uses up the bottle and closes the inventory.
		Assert.Equal(5, PlayerProfile.HealthPoints);
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.WaterBottle));
		Assert.False(Shown(Get<InventoryBox>()));
	}

	[Fact]
	public void SmellingTheBottleDecidesWhetherItIsSafeToDrink()
	{
		PlayerProfile.ClearSavedData();
		// One point below full, so the drink is not refused.
		PlayerProfile.HealthPoints = 4;
		Game();
		Carry(InventoryType.WaterBottle);
		// the smell rolls clean (1); a drink that rolled again would get the chemical (0)
		UnityEngine.Random.InitState(5);
		OpenItem();
		Do("click PopupItemUsageBox/btnLock", "wait 0.5");
		Assert.Equal("It smells like clean water.", Get<DialogBox_Cabin>().txtDetails.Text);
		// The pickup and the smell together bring the total to 700.
		Assert.Equal(700, PlayerProfile.TotalScore);
		Do("click btnSkip", "click PopupItemUsageBox/btnEnter", "wait 0.5");
		// Health goes back to 5 with no death, so the drink follows the clean smell instead of
		// rolling again.
		Assert.Equal(5, PlayerProfile.HealthPoints);
		Assert.Equal(0, PlayerProfile.NumTimeDeath);

		// a bottle of another area: the drunk one stays in the inventory, used
		Carry(InventoryType.WaterBottle, 3);
		// the smell rolls chemical (0); a drink that rolled again would get clean water (2)
		UnityEngine.Random.InitState(3);
		OpenItem();
		Do("click PopupItemUsageBox/btnLock", "wait 0.5", "click btnSkip", "wait 0.5", "click PopupItemUsageBox/btnEnter", "wait 0.5", "click btnSkip");
		// After the chemical smell, drinking kills the player, so the death count rises to 1.
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
	}

	[Fact]
	public void ThirstTakingTheLastHealthKillsAndRestartsTheLevel()
	{
		PlayerProfile.ClearSavedData();
		// One point left and 299 seconds elapsed: the one-second wait in Game reaches 300, and the
		// wait below lets thirst take that last point.
		PlayerProfile.HealthPoints = 1;
		PlayerProfile.HealthElapsedTime = 299;
		Game();
		HealthManager health = Get<HealthManager>();
		Wait(1f);
		Assert.Equal("You did not drink any water and died of thirst.", Get<DialogBox_Cabin>().txtDetails.Text);
		Do("click btnSkip", "wait 0.5");
		Assert.True(Shown(Get<UI_MessageBox>()));
		Assert.Equal("You have lost all your health. The level will restart.", Message);
		// The death is counted before the player confirms the restart.
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
		Do("click UI_MessageBox/btnEnter", "wait 1.5");
		// The restart reloads Game, destroying the old health manager and setting health back to
		// 5.
		Assert.False(health);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(5, PlayerProfile.HealthPoints);
	}

	[Fact]
	public void LosingAllReputationShowsAMessageAndRestartsWithFullPoints()
	{
		Game();
		Carry(InventoryType.Alcohol);
		ReputationManager reputation = Get<ReputationManager>();
		OpenItem();
		// Alcohol's return button reads Throw instead of Return.
		Assert.Equal("Throw", Get<PopupItemUsageBox>().txtReturn.Text);
		Do("click PopupItemUsageBox/btnReturn", "wait 0.5");
		// Throwing it away costs reputation and leaves the total at -300.
		Assert.Equal(-300, PlayerProfile.TotalScore);
		Do("click btnSkip", "wait 0.5");
		Assert.Equal(0, PlayerProfile.ReputationPoints);
		Assert.Equal("You have lost all your reputation points. The level will restart.", Message);
		Do("click UI_MessageBox/btnEnter", "wait 3");
		// The reputation failure is counted and the reloaded scene brings a new manager with all 5
		// points.
		Assert.Equal(1, PlayerProfile.NumTimeReputationFailed);
		Assert.False(reputation);
		Assert.Equal(5, PlayerProfile.ReputationPoints);
		Assert.Equal(5, Get<ReputationManager>().numPoints);
	}

	[Fact]
	public void TappingAWorldItemPicksItUpIntoASlotWithItsActions()
	{
		Game();
		SelectableObject helmet = Place(InventoryType.Helmet);
		Do("tap Helmet", "wait 1");
		Assert.True(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.Helmet, 0)));
		// The world copy's collider is turned off once held, so the second tap below neither adds
		// a duplicate nor scores again.
		Assert.False(helmet.GetComponent<BoxCollider>().enabled);
		Do("tap Helmet", "wait 1");
		// Only one slot is filled and the total stays at a single 200.
		Assert.Single(PlayerProfile.GetInventoryArray(), h => h != null);
		Assert.Equal(200, PlayerProfile.TotalScore);

		Do("click IngameHUDMenu/btnInventory");
		InventoryButton[] slots = Get<InventoryBox>().btnInventories;
		Assert.True(Shown(Get<InventoryBox>()));
		Assert.Same(InventoryManager.instance.GetInventoryIcon(InventoryType.Helmet), slots[0].iconInventory.sprite);
		// An empty slot keeps the sprite it started with.
		Assert.Same(slots[1].originalSprite, slots[1].iconInventory.sprite);
		Do("click btnInventory0/btnInventory", "wait 0.2");
		PopupItemUsageBox popup = Get<PopupItemUsageBox>();
		Assert.True(Shown(popup));
		Assert.Equal("Wear", popup.txtUse.Text);
		// A helmet has only one action, so the second button stays hidden.
		Assert.False(popup.btnLock.gameObject.activeSelf);
		// Returning the item takes it out of the inventory and turns the world copy's collider
		// back on so it can be picked up again.
		Do("click PopupItemUsageBox/btnReturn", "wait 0.5");
		Assert.False(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.Helmet, 0)));
		Assert.True(helmet.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void HighItemNeedsTheLadderAndAFullInventoryRefusesItems()
	{
		Game(() => SceneLoader.Add<LadderController>());
		PlayerController player = Get<PlayerController>();
		// A high item asks for confirmation before it is reached without a ladder; Back declines,
		// so nothing is picked up.
		Place(InventoryType.TorchLight).bHigh = true;
		Do("tap TorchLight", "wait 0.5");
		Assert.Equal("This item is high up. Reaching it without a ladder is risky. Do you still want to try?", Message);
		Do("click UI_MessageBox/btnBack", "wait 0.5");
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.TorchLight));

		PlayerProfile.SceneIndex = 2;
		Carry(InventoryType.Ladder);
		OpenItem();
		Do("click PopupItemUsageBox/btnEnter", "wait 1", "click btnSkip");
		// Using the ladder marks it used and parents the player to the ladder's point.
		Assert.True(PlayerProfile.LadderUsed);
		Assert.Same(player.LadderPoint, player.transform.parent);
		// Twelve towels added directly through the manager fill the inventory for this check.
		for (int i = 0; i < 12; i++)
			InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.Towel, 2));
		Do("tap TorchLight", "wait 0.2");
		Assert.Equal("Your inventory is full.", Get<UI_MessageBox_Text>().txtMessage.Text);
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.TorchLight));
		// A refused pickup leaves the 700 total unchanged.
		Assert.Equal(700, PlayerProfile.TotalScore);

		// Freeing one slot lets the same tap pick the torch up.
		InventoryManager.instance.RemoveInventory(new InventoryItem(InventoryType.Towel, 2));
		Do("tap TorchLight", "wait 0.2");
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.TorchLight));
	}

	[Fact]
	public void ClimbingForAHighItemWithoutTheLadderIsWarnedAndRestartsTheLevel()
	{
		Game();
		SelectableObject torch = Place(InventoryType.TorchLight);
		torch.bHigh = true;
		// The nickname is worked into the warning line below.
		PlayerProfile.Nickname = "Ricky";
		// Confirming the prompt starts the climb without a ladder, seen through the animator flag.
		Do("tap TorchLight", "wait 0.5", "click UI_MessageBox/btnEnter");
		Assert.True(Get<PlayerController>().GetComponent<Animator>().GetBool("bClimbWithoutLadder"));
		Do("wait 6.5");
		Assert.Equal("Ricky, climbing without a ladder is dangerous!", Get<DialogBox_Cabin>().txtDetails.Text);
		Do("click btnSkip", "wait 0.5", "click btnSkip", "wait 2");
		// After the two dialog lines the level restarts, so the torch placed before is destroyed
		// and was never taken.
		Assert.False(torch);
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.TorchLight));
	}

	/// <summary>
	/// The second argument is the Use label, the third whether btnLock is shown, the fourth the
	/// return button's label.
	/// </summary>
	[Theory]
	[InlineData(InventoryType.WaterBottle, "Drink", true, "Dispose")]
	[InlineData(InventoryType.Ladder, "Place", false, "Return")]
	[InlineData(InventoryType.Key, "Use", true, "Return")]
	public void ItemPopupOffersTheActionsOfTheItem(InventoryType type, string use, bool second, string back)
	{
		Game();
		Carry(type);
		OpenItem();
		PopupItemUsageBox popup = Get<PopupItemUsageBox>();
		Assert.Equal(use, popup.txtUse.Text);
		Assert.Equal(second, popup.btnLock.gameObject.activeSelf);
		Assert.Equal(back, popup.txtReturn.Text);
	}

	[Fact]
	public void DialogShowsLinesOneByOneAndCallsBackAfterTheLast()
	{
		Game();
		DialogBox_Cabin dialog = Get<DialogBox_Cabin>();
		int calls = 0;
		// The bool array picks the side per line: false keeps the first icon, true uses the
		// second, which gets the sprite of that line's expression.
		dialog.ShowWithTexts(new[] { "One", "Two", "Three" }, 0f, new[] { ExpressionType.Ricky_Talk, ExpressionType.Captain_Talk, ExpressionType.Ricky_Happy },
			new[] { false, true, false }, val => ++calls);
		Wait(0.5f);
		Assert.Equal("One", dialog.txtDetails.Text);
		// Every line but the last offers Next; the last offers Close.
		Assert.Equal("Next", dialog.txtNext.Text);
		Assert.True(dialog.imgIcon01.gameObject.activeSelf);
		Do("click btnSkip", "wait 0.5");
		Assert.Equal("Two", dialog.txtDetails.Text);
		Assert.True(dialog.imgIcon02.gameObject.activeSelf);
		Assert.Same(dialog.expressionSprites[(int)ExpressionType.Captain_Talk], dialog.imgIcon02.sprite);
		Do("click btnSkip", "wait 0.5");
		Assert.Equal("Three", dialog.txtDetails.Text);
		Assert.Equal("Close", dialog.txtNext.Text);
		// The callback runs only when the last line is dismissed, and only once.
		Assert.Equal(0, calls);
		Do("click btnSkip", "wait 0.5");
		Assert.Equal(1, calls);
		Assert.False(Shown(dialog));

		// one speaker for every line
		dialog.ShowWithTexts(new[] { "Four", "Five" }, 0f, ExpressionType.Captain_Talk, true);
		Wait(0.5f);
		Assert.Equal("Four", dialog.txtDetails.Text);
		Do("click btnSkip", "wait 0.5");
		Assert.Equal("Five", dialog.txtDetails.Text);
		Assert.Equal("Close", dialog.txtNext.Text);
		Assert.True(dialog.imgIcon02.gameObject.activeSelf);
		Assert.Same(dialog.expressionSprites[(int)ExpressionType.Captain_Talk], dialog.imgIcon02.sprite);
	}

	[Fact]
	public void PlayerWalksWithKeysAndHudButtonsAndStopsWhenLetGo()
	{
		Game();
		Transform player = Get<PlayerController>().transform;
		Input.SetAxis("Horizontal", 1f);
		Wait(0.5f);
		Assert.Equal(5.5f, Speed);
		// A positive horizontal axis faces the player toward negative x.
		Assert.True(player.forward.x < -0.9f);
		Input.SetAxis("Horizontal", 0f);
		Wait(0.1f);
		Assert.Equal(0f, Speed);

		// The HUD button walks the other way; a tap anywhere else lets it go.
		Do("click btnMoveLeft", "wait 0.5");
		Assert.Equal(5.5f, Speed);
		Assert.True(player.forward.x > 0.9f);
		Do("tap nothing", "wait 0.1");
		Assert.Equal(0f, Speed);
	}

	[Fact]
	public void WornPpeShowsOnTheModelAndStaysOnWhileOnDuty()
	{
		Game();
		PlayerController player = Get<PlayerController>();
		Carry(InventoryType.Helmet);
		OpenItem();
		Do("click PopupItemUsageBox/btnEnter", "wait 0.5");
		// Wearing sets the profile flag, shows the helmet on the model and relabels the slot.
		Assert.True(PlayerProfile.SafetyHatOn);
		Assert.True(player.objSafetyHelmet.activeSelf);
		Assert.Equal("Wearing", Get<InventoryBox>().btnInventories[0].txtEquip.Text);

		// In scene 14 the helmet cannot be removed: it stays on and a dialog explains why.
		PlayerProfile.SceneIndex = 14;
		OpenItem();
		Assert.Equal("Remove", Get<PopupItemUsageBox>().txtUse.Text);
		Do("click PopupItemUsageBox/btnEnter", "wait 0.5");
		Assert.True(player.objSafetyHelmet.activeSelf);
		Assert.Equal("You cannot take that off here. You still need it.", Get<DialogBox_Cabin>().txtDetails.Text);
		// After the pickup's 200, the total is 0 at this point.
		Assert.Equal(0, PlayerProfile.TotalScore);

		Do("click btnSkip");
		// Back in scene 2, removing the helmet is allowed and it leaves the model.
		PlayerProfile.SceneIndex = 2;
		OpenItem();
		Do("click PopupItemUsageBox/btnEnter", "wait 0.5");
		Assert.False(player.objSafetyHelmet.activeSelf);
	}

	[Fact]
	public void PlayerRidesTheElevatorFrozenInsideTheCar()
	{
		ElevatorController elevator = null;
		Game(() => elevator = SceneLoader.Add<ElevatorController>());
		PlayerController player = Get<PlayerController>();
		PlayerProfile.SceneIndex = 5;
		// The move parents the player to the car, and the held axis has no effect while riding.
		elevator.MoveElevatorTo(0);
		Assert.Same(player.Elevator, player.transform.parent);
		Input.SetAxis("Horizontal", 1f);
		Wait(1f);
		Assert.Equal(0f, Speed);
		// After the ride the player is released from the car and, with the axis still held, walks
		// at full speed.
		Wait(2.1f);
		Assert.Null(player.transform.parent);
		Assert.Equal(5.5f, Speed);
	}

	[Fact]
	public void DrinkingTheChemicalBottleKillsThePlayerAndRestartsTheLevel()
	{
		Game();
		PlayerController player = Get<PlayerController>();
		// Set below the full 5 so the restart can be seen to restore it.
		PlayerProfile.CompliancePoints = 2;
		Carry(InventoryType.WaterBottleWithChemical);
		OpenItem();
		Do("click PopupItemUsageBox/btnEnter", "wait 0.5", "click btnSkip");
		Assert.True(player.GetComponent<Animator>().GetBool("Dead"));
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
		// The total is -300 once the chemical drink has been taken.
		Assert.Equal(-300, PlayerProfile.TotalScore);
		// Three and a half seconds after the death the level reloads with a new player and
		// compliance back at 5.
		Wait(3.5f);
		Assert.False(player);
		Assert.True(Get<PlayerController>());
		Assert.Equal(5, PlayerProfile.CompliancePoints);
	}

	[Fact]
	public void EnteringAZoneShowsItsActionBoxAndLeavingHidesIt()
	{
		TriggerArea zone = null;
		HUDBox box = null;
		Game(() =>
		{
			box = SceneLoader.Add<HUDBox>("ActionBox");
			zone = SceneLoader.Add<TriggerArea>("CabinStart");
			zone.ActionHUDBox = box;
			zone.SceneIndex = 1;
		});
		// A collider that is not the player's must not trigger the zone.
		zone.SendMessage("OnTriggerEnter", box.gameObject.AddComponent<Collider>());
		Assert.False(Shown(box));
		Enter(zone);
		Assert.True(Shown(box));
		// Entering also sets the scene index and object type from the zone and copies the time
		// played so far into the time taken.
		Assert.Equal(1, PlayerProfile.SceneIndex);
		Assert.Equal(SharedSceneObjectType.LevelStartPoint, GlobalVariables.sharedSceneObjectType);
		Assert.True(PlayerProfile.TotalTimePlayed >= 1f);
		Assert.Equal(PlayerProfile.TotalTimePlayed, PlayerProfile.TotalTimeTaken);
		// Leaving hides the action box after a short delay.
		zone.SendMessage("OnTriggerExit");
		Wait(0.5f);
		Assert.False(Shown(box));
	}

	[Fact]
	public void DrillZoneStartsTheRandomDrillWithItsAlarmUntilDone()
	{
		TriggerArea zone = null;
		Game(() =>
		{
			zone = SceneLoader.Add<TriggerArea>("DrillPoint");
			zone.objectType = SharedSceneObjectType.RandonDrillPoint;
			zone.SceneIndex = 1;
			zone.bRequireActionBox = false;
		});
		// With the drill already completed, entering the zone starts nothing.
		PlayerProfile.RandomDrillCompleted = true;
		Enter(zone);
		Assert.False(GlobalVariables.bRandomDrillStarted);
		PlayerProfile.RandomDrillCompleted = false;
		Enter(zone);
		Assert.True(GlobalVariables.bRandomDrillStarted);
		Assert.True(Shown(Get<UI_ShipDrillBox>()));
		Assert.True(Get<AlarmManager>().audioRandomDrillAlarm.isPlaying);
		Assert.True(Get<FireAlarmParticleController>().particleSystem.isPlaying);
	}

	[Fact]
	public void NearMissZoneWarnsThenPenalisesAndLosingAllComplianceRestarts()
	{
		TriggerArea zone = null;
		PlayerProfile.ClearSavedData();
		// With both these hazards dealt with, the near-miss zone shows its reminder dialog.
		PlayerProfile.LeakedOilCleaned = PlayerProfile.MooringStationFixed = true;
		PlayerProfile.CompliancePoints = 2;
		Game(() =>
		{
			zone = SceneLoader.Add<TriggerArea>("NearMiss");
			zone.objectType = SharedSceneObjectType.NearMissInfo;
			zone.bRequireActionBox = false;
		});
		ComplianceManager compliance = Get<ComplianceManager>();
		Enter(zone);
		Wait(0.5f);
		Assert.Equal("The leaked oil was a near miss. Fill in a near-miss report.", Get<DialogBox_Cabin>().txtDetails.Text);
		Assert.Equal(0, PlayerProfile.TotalScore);
		// The first visit costs a compliance point (2 to 1) but no score.
		Assert.Equal(1, PlayerProfile.CompliancePoints);
		Do("click btnSkip");
		Enter(zone);
		// The second visit costs 300 and the last compliance point, which brings up the restart
		// message.
		Assert.Equal(-300, PlayerProfile.TotalScore);
		Assert.Equal("You have lost all your compliance points. The level will restart.", Message);
		Assert.Equal(1, PlayerProfile.NumTimeComplianceFailed);
		Do("click UI_MessageBox/btnEnter", "wait 3");
		Assert.False(compliance);
		// The reload brings a new compliance manager with all 5 points.
		Assert.Equal(5, Get<ComplianceManager>().numPoints);
	}

	[Fact]
	public void LeakedOilZonePenalisesAndTheFallRestartsTheLevel()
	{
		TriggerArea zone = null;
		Game(() => zone = Oil());
		PlayerController player = Get<PlayerController>();
		Enter(zone);
		// Slipping costs 500, plays the fall and counts a death; the level then reloads,
		// destroying this player.
		Assert.Equal(-500, PlayerProfile.TotalScore);
		Assert.True(player.GetComponent<Animator>().GetBool("Fall"));
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
		Wait(3.5f);
		Assert.False(player);
	}

	[Fact]
	public void ProgressIsSavedAndRestoredOnTheNextRun()
	{
		Game();
		Place(InventoryType.Helmet);
		Do("tap Helmet", "click btnPause", "wait 1", "click btnMyanmar");
		Get<PauseMenu>().sliderMusic.Value = 0.3f;
		// Quitting saves what was set: the helmet and its score, the other language and a music
		// volume of 0.3.
		Application.Quit();

		// Resetting the engine loop and reassigning the data folder start a fresh run that reads
		// the saved data from the same folder.
		EngineLoop.Reset();
		PlayerPrefs.DataFolder = PlayerPrefs.DataFolder;
		Load("PreSplash");
		// The first run's splash, menu and campaign path, with waits long enough for each screen.
		Do("wait 14", "click btnSkip", "wait 3", "click btnCampaign", "wait 5");
		IngameHUDMenu hud = Get<IngameHUDMenu>();
		Assert.Equal("00200", hud.txtScores.Text);
		Assert.Same(UI_FontManager.instance.unityFontMyanmar, hud.txtScores.txtFont.font);
		Assert.Equal(0.3f, Get<SoundManager>().audioMusic.volume);
		Assert.True(PlayerProfile.TotalTimePlayed > 0f);
		// A helmet placed again starts with its collider off, because the restored inventory
		// already holds one.
		Assert.False(Place(InventoryType.Helmet).GetComponent<BoxCollider>().enabled);
		// returned and picked up again, the helmet scores no second time
		OpenItem();
		Do("click PopupItemUsageBox/btnReturn", "wait 0.5", "click InventoryBox/btnBack", "wait 0.5", "tap Helmet", "wait 0.5");
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.Helmet));
		// Returning the helmet and picking it up again leaves the total at 200: its score is not
		// awarded twice, even across runs.
		Assert.Equal(200, PlayerProfile.TotalScore);
	}
}
