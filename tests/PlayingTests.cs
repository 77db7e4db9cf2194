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
		if (PlayerProfile.LifeStartTime == "")
			PlayerProfile.ClearSavedData();
		Load("Game");
		if (level != null)
			SceneLoader.Build(level);
		Wait(1f);
	}

	static float Speed { get { return Get<PlayerController>().GetComponent<Animator>().GetFloat("Speed"); } }

	static void Carry(InventoryType type) { InventoryManager.instance.AddInventory(new InventoryItem(type, 2)); }

	static void Enter(TriggerArea zone) { zone.SendMessage("OnTriggerEnter", Get<PlayerController>().GetComponent<Collider>()); }

	static string Message { get { return Get<UI_MessageBox>().txtMessage.Text; } }

	static string[] Rows()
	{
		return Get<Box_GameDetailedAnalytics>().scroller.ScrollRect.content.GetComponentsInChildren<AnalyticsItemCellView>()
			.Select(c => c.txtAction.Text + "|" + c.txtSuggestion.Text + "|" + c.txtPoint.Text).ToArray();
	}

	[Fact]
	public void HudCountsTheScoreWithPopupsAndOpensPauseAndInventory()
	{
		Game();
		IngameHUDMenu hud = Get<IngameHUDMenu>();
		FontSelector popup = Get<ScoreManagerBox>().txtScore;
		Assert.True(Shown(hud));
		Assert.Equal("00000", hud.txtScores.Text);
		ScoresManager.instance.ScoreGetKeys();
		Assert.Equal("+200", popup.Text);
		Assert.Equal(Color.green, popup.txtFont.color);
		Wait(0.6f);
		Assert.Equal("00200", hud.txtScores.Text);
		ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_LeakedOil", "ID_DA_Wrong_LeakedOil_Suggestion");
		Assert.Equal("-500", popup.Text);
		Assert.Equal(Color.red, popup.txtFont.color);
		Wait(0.6f);
		Assert.Equal("-300", hud.txtScores.Text);

		Do("click IngameHUDMenu/btnInventory");
		Assert.True(Shown(Get<InventoryBox>()));
		Do("click InventoryBox/btnBack", "click btnPause", "wait 1");
		Assert.True(Shown(Get<PauseMenu>()));
	}

	[Fact]
	public void PauseMenuShowsStatsSetsVolumesAndLanguageAndExitsToTheMenu()
	{
		Game();
		PlayerProfile.NumTimeDeath = 2;
		GlobalVariables.bSmokeDrillStarted = true;
		ScoresManager.instance.ScoreGetKeys();
		Do("click btnPause", "wait 1");
		PauseMenu pause = Get<PauseMenu>();
		Assert.Equal(new[] { "200", "00:00:00", "00:00:00", "0", "2", "0", "0" }, pause.txtAnalyticsDetails.Text.Split('\n'));
		Assert.Equal(0.5f, pause.sliderMusic.Value);

		pause.sliderMusic.Value = 0.2f;
		pause.sliderSFX.Value = 0.7f;
		Assert.Equal(0.2f, PlayerProfile.VolumeMusic);
		Assert.Equal(0.2f, Get<SoundManager>().audioMusic.volume);
		Assert.Equal(0.7f, PlayerProfile.VolumeSFX);

		Do("click btnMyanmar", "wait 0.5");
		Assert.Equal("Myanmar", PlayerProfile.Language);
		Assert.Same(UI_FontManager.instance.unityFontMyanmar, Get<IngameHUDMenu>().txtScores.txtFont.font);

		Do("click btnExit", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(GlobalVariables.bSmokeDrillStarted);
	}

	[Fact]
	public void FirstCabinVisitBriefsThenTutorialPagesAdvanceOnTapsAndTheirKeys()
	{
		Game(() => SceneLoader.Add<Scene001_ShipCabin>());
		DialogBox_Cabin dialog = Get<DialogBox_Cabin>();
		Assert.True(Shown(dialog));
		Assert.Equal("Another long day at sea. I need to get ready for work.", dialog.txtDetails.Text);
		Do("click btnSkip", "wait 0.5", "click btnSkip", "wait 0.5", "click btnSkip", "wait 0.5");
		TutorialsBox tutorials = Get<TutorialsBox>();
		Assert.True(Shown(tutorials));
		Assert.Equal(1, tutorials.sequenceBriefing01.PlayCount);

		Input.SetAxis("Horizontal", 1f);
		Do("wait 20", "tap nothing");
		Assert.Equal(0f, Speed);
		Assert.Equal(1, tutorials.sequenceBriefing02.PlayCount);
		// pages 1-4: a tap, A, D (each key is ignored at the other's step), a tap; the next tap closes
		Do("wait 12", "tap nothing", "key D", "key A", "key A", "key D", "tap nothing");
		Assert.True(Shown(tutorials));
		Do("tap nothing", "wait 0.5");
		Assert.False(Shown(tutorials));
		Assert.Equal(5.5f, Speed);
		Assert.True(PlayerProfile.DialogShowed_Tutorials);
	}

	[Fact]
	public void AnalyticsListShowsRightOrWrongActionsByTheToggle()
	{
		Game();
		ScoresManager.instance.ScoreGetKeys();
		ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_LeakedOil", "ID_DA_Wrong_LeakedOil_Suggestion");
		Do("click btnPause", "wait 1", "click btnAnalytics", "wait 0.5");
		Assert.True(Shown(Get<Box_GameDetailedAnalytics>()));
		Assert.Equal(new[] { "Picked up the key|You did the right thing.|200" }, Rows());
		Do("click toggleWrongs", "wait 0.5");
		Assert.Equal(new[] { "Slipped on the leaked oil|Mark leaked oil with a pylon and clean it up.|-500" }, Rows());
	}

	[Fact]
	public void AnAwardScoresOnceAndIsRecordedOnce()
	{
		Game();
		ScoresManager.instance.ScoreGetKeys();
		ScoresManager.instance.ScoreGetKeys();
		ScoresManager.instance.ScoreReadBook(1);
		ScoresManager.instance.ScoreReadBook(2);
		ScoresManager.instance.ScoreReadBook(1);
		Wait(0.6f);
		Assert.Equal(600, PlayerProfile.TotalScore);
		Assert.Equal("00600", Get<IngameHUDMenu>().txtScores.Text);
		Assert.Equal(new[] { "ID_DA_GotKeys", "ID_DA_ReadBook", "ID_DA_ReadBook" },
			PlayerProfile.DetailedAnalytics.toArrayList().Cast<System.Collections.Hashtable>().Select(h => (string)h["id_reason"]));
	}

	[Fact]
	public void ScoresAreUploadedOnlyWhenLoggedIn()
	{
		Game();
		Func<int> uploads = () => Server.Received.Count(r => r.Path == "/player/level_data");
		int before = uploads();
		ScoresManager.instance.ScoreGetKeys();
		Wait(0.1f);
		Assert.Equal(before, uploads());

		string name = "ricky" + Guid.NewGuid().ToString("N");
		new AldaRex.PR_User().Register("Ricky", name, name + "@ship.test", 30, "", "Male", "mm", "", "secret", code => code);
		Wait(0.1f);
		Assert.True(AldaRex.PR_User.LoggedIn);
		ScoresManager.instance.ScoreEnterBookshelf();
		Wait(0.1f);
		Assert.Equal(before + 1, uploads());
		GameServer.Request upload = Server.Received.Last(r => r.Path == "/player/level_data");
		Assert.Equal("400", upload.Fields["score"]);
		Assert.Equal("-1", upload.Fields["level_index"]);
		Assert.Equal("Ricky", upload.Fields["player_name"]);
	}

	[Fact]
	public void HealthDropsOverTimeAndDrinkingWaterRestoresIt()
	{
		PlayerProfile.ClearSavedData();
		PlayerProfile.HealthElapsedTime = 295;
		Game();
		Wait(5f);
		Assert.Equal(4, PlayerProfile.HealthPoints);
		Carry(InventoryType.WaterBottle);
		UnityEngine.Random.InitState(0);
		Do("click IngameHUDMenu/btnInventory", "click btnInventory0/btnInventory", "wait 0.2");
		Assert.Equal("Drink", Get<PopupItemUsageBox>().txtUse.Text);
		Do("click PopupItemUsageBox/btnEnter", "wait 0.5");
		Assert.Equal(5, PlayerProfile.HealthPoints);
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.WaterBottle));
		Assert.False(Shown(Get<InventoryBox>()));
	}

	[Fact]
	public void ThirstTakingTheLastHealthKillsAndRestartsTheLevel()
	{
		PlayerProfile.ClearSavedData();
		PlayerProfile.HealthPoints = 1;
		PlayerProfile.HealthElapsedTime = 299;
		Game();
		HealthManager health = Get<HealthManager>();
		Wait(1f);
		Assert.Equal("You did not drink any water and died of thirst.", Get<DialogBox_Cabin>().txtDetails.Text);
		Do("click btnSkip", "wait 0.5");
		Assert.True(Shown(Get<UI_MessageBox>()));
		Assert.Equal("You have lost all your health. The level will restart.", Message);
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
		Do("click UI_MessageBox/btnEnter", "wait 1.5");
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
		Do("click IngameHUDMenu/btnInventory", "click btnInventory0/btnInventory", "wait 0.2");
		Assert.Equal("Throw", Get<PopupItemUsageBox>().txtReturn.Text);
		Do("click PopupItemUsageBox/btnReturn", "wait 0.5");
		Assert.Equal(-500, PlayerProfile.TotalScore);
		Do("click btnSkip", "wait 0.5");
		Assert.Equal(0, PlayerProfile.ReputationPoints);
		Assert.Equal("You have lost all your reputation points. The level will restart.", Message);
		Assert.Equal(1, PlayerProfile.NumTimeReputationFailed);
		Do("click UI_MessageBox/btnEnter", "wait 3");
		Assert.False(reputation);
		Assert.Equal(5, PlayerProfile.ReputationPoints);
		Assert.Equal(5, Get<ReputationManager>().numPoints);
	}

	[Fact]
	public void TappingAWorldItemPicksItUpIntoASlotWithItsActions()
	{
		SelectableObject helmet = null;
		Game(() =>
		{
			SceneLoader.Add<StorageRoomManager>();
			helmet = SceneLoader.Add<SelectableObject>("Helmet");
			helmet.inventoryType = InventoryType.Helmet;
			helmet.gameObject.AddComponent<BoxCollider>();
		});
		Do("tap Helmet", "wait 1");
		Assert.True(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.Helmet, 0)));
		Assert.False(helmet.GetComponent<BoxCollider>().enabled);
		Assert.Equal(200, PlayerProfile.TotalScore);

		Do("click IngameHUDMenu/btnInventory");
		InventoryButton[] slots = Get<InventoryBox>().btnInventories;
		Assert.True(Shown(Get<InventoryBox>()));
		Assert.Same(InventoryManager.instance.GetInventoryIcon(InventoryType.Helmet), slots[0].iconInventory.sprite);
		Assert.Same(slots[1].originalSprite, slots[1].iconInventory.sprite);
		Do("click btnInventory0/btnInventory", "wait 0.2");
		PopupItemUsageBox popup = Get<PopupItemUsageBox>();
		Assert.True(Shown(popup));
		Assert.Equal("Wear", popup.txtUse.Text);
		Assert.False(popup.btnLock.gameObject.activeSelf);
		Do("click PopupItemUsageBox/btnReturn", "wait 0.5");
		Assert.False(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.Helmet, 0)));
		Assert.True(helmet.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void HighItemNeedsTheLadderAndAFullInventoryRefusesItems()
	{
		SelectableObject torch = null;
		Game(() =>
		{
			SceneLoader.Add<StorageRoomManager>();
			torch = SceneLoader.Add<SelectableObject>("Torch");
			torch.inventoryType = InventoryType.TorchLight;
			torch.bHigh = true;
		});
		Do("tap Torch", "wait 0.5");
		Assert.Equal("This item is high up. Reaching it without a ladder is risky. Do you still want to try?", Message);
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.TorchLight));

		Do("click UI_MessageBox/btnBack", "wait 0.5");
		PlayerProfile.LadderUsed = true;
		for (int i = 0; i < 12; i++)
			Carry(InventoryType.Towel);
		Do("tap Torch", "wait 0.2");
		Assert.Equal("Your inventory is full.", Get<UI_MessageBox_Text>().txtMessage.Text);
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.TorchLight));
		Assert.Equal(0, PlayerProfile.TotalScore);

		InventoryManager.instance.RemoveInventory(new InventoryItem(InventoryType.Towel, 2));
		Do("tap Torch", "wait 0.2");
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.TorchLight));
	}

	[Theory]
	[InlineData(InventoryType.WaterBottle, "Drink", true, "Dispose")]
	[InlineData(InventoryType.Ladder, "Place", false, "Return")]
	[InlineData(InventoryType.Key, "Use", true, "Return")]
	public void ItemPopupOffersTheActionsOfTheItem(InventoryType type, string use, bool second, string back)
	{
		Game();
		Carry(type);
		Do("click IngameHUDMenu/btnInventory", "click btnInventory0/btnInventory", "wait 0.2");
		PopupItemUsageBox popup = Get<PopupItemUsageBox>();
		Assert.Equal(use, popup.txtUse.Text);
		Assert.Equal(second, popup.btnLock.gameObject.activeSelf);
		Assert.Equal(back, popup.txtReturn.Text);
	}

	[Fact]
	public void Explore()
	{
		Game();
		var t = DateTime.Now;
		Wait(300f);
		Console.WriteLine("300s took " + (DateTime.Now - t));
		for (int s = 0; s < 10; s++) Console.WriteLine("seed " + s + " -> " + new System.Random(s).Next(0, 3));
	}
}
