// The player's scene table, standing in for the Unity scene files: scene name -> the game classes at
// the scene's root and the few values the game needs. The engine stand-in's loader fills every other
// reference. Each scene's ResourcesManager spawns the shared ManagedResources prefab once, as the
// game does. Level content (each ship area's interactive objects) is scene data that is not
// written: tests place what they need.
using System;
using System.IO;
using UnityEngine;
using AldaRex;

public static class Scenes
{
	static string assets;
	static string host;

	/// <summary>The Assets folder: beside the working folder or above the program.</summary>
	public static string FindAssets()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "Assets", "Localisation.json")))
					return Path.Combine(dir.FullName, "Assets");
		throw new DirectoryNotFoundException("Assets/Localisation.json not found");
	}

	static TextAsset Asset(string file) { return new TextAsset(File.ReadAllBytes(Path.Combine(assets, file))); }

	/// <summary>Fills the engine's scene registry, in build order; the game server stand-in answers at serverHost.</summary>
	public static void Register(string assetsFolder, string serverHost)
	{
		assets = assetsFolder;
		host = serverHost;

		Scene("PreSplash", true, () => SceneLoader.Add<PreSplashMenu>());
		Scene("SplashMenu", true, () => SceneLoader.Add<SplashMenu>());
		Scene("IntroMenu", true, () => SceneLoader.Add<IntroMenu>().bHideAtStart = false);
		Scene("Menu", true, Menu);
		Scene("Game", false, Game);
		Scene("EndingMenu", false, Ending);
		Scene("AldaRex_Menu", true, AldaRexMenu);
		Scene("AldaRex_Game_Challenge", false, () => AldaRexGame(AldaRexGameMode.Challenge));
		Scene("AldaRex_Game_NormalMode", false, () => AldaRexGame(AldaRexGameMode.NormalMode));
	}

	static void Scene(string name, bool menu, Action build)
	{
		Application.RegisterScene(name, () =>
		{
			SceneLoader.Add<GlobalSceneSetter>().bMenu = menu;
			SceneLoader.Add<ResourcesManager>().ManageResources = ManagedResources();
			build();
		});
	}

	/// <summary>The prefab of what lives across scenes: managers, the shared canvas and its boxes.</summary>
	static GameObject ManagedResources()
	{
		GameObject prefab = SceneLoader.Prefab("ManagedResources");
		Transform root = prefab.transform;
		prefab.AddComponent<ManagedResources>();
		SceneLoader.Add<Localisation>(null, root).LanguageConfig = Asset("Localisation.json");
		SoundManager sound = SceneLoader.Add<SoundManager>(null, root);
		sound.sfxClips = new AudioClip[Enum.GetValues(typeof(SFXType)).Length];
		sound.sceneMusics = new AudioClip[8];
		sound.endingMusics = new AudioClip[Enum.GetValues(typeof(AudioBGType)).Length];
		SceneLoader.Add<FadeManager>(null, root);
		SceneLoader.Add<AnalyticsManager>(null, root);
		SceneLoader.Add<UI_FontManager>(null, root);
		SceneLoader.Add<SpawnManager>(null, root);
		SceneLoader.Add<PR_SpawnManager>(null, root);
		PR_Config config = SceneLoader.Add<PR_Config>(null, root);
		config.bLocalHost = true;
		config.localHost = host;
		config.pictureHost = host;
		Transform canvas = SceneLoader.Add<Canvas_Shared>(null, root).transform;
		SceneLoader.Add<LoadingBox>(null, canvas);
		SceneLoader.Add<BusyIndicatorBox>(null, canvas);
		SceneLoader.Add<UI_MessageBox>(null, canvas);
		SceneLoader.Add<UI_MessageBox_Text>(null, canvas);
		return prefab;
	}

	static void Menu()
	{
		Menu main = SceneLoader.Add<MainMenu>();
		LeaderboardMenu leaderboard = SceneLoader.Add<LeaderboardMenu>();
		UnityEngine.UI.ToggleGroup tabs = leaderboard.gameObject.AddComponent<UnityEngine.UI.ToggleGroup>();
		leaderboard.btnGlobal = Grouped("btnGlobal", tabs);
		leaderboard.btnFacebook = Grouped("btnFacebook", tabs);
		SettingsBox settings = SceneLoader.Add<SettingsBox>();
		UnityEngine.UI.ToggleGroup languages = settings.gameObject.AddComponent<UnityEngine.UI.ToggleGroup>();
		settings.btnMyanmar = Grouped("btnMyanmar", languages);
		settings.btnEnglish = Grouped("btnEnglish", languages);
		SceneLoader.Add<BriefingsBox>();
		SceneLoader.Add<DisclaimerBox>();
		SceneLoader.Add<CreditsBox>();
		SceneLoader.Add<UI_NicknameBox>();
		SceneLoader.Add<UI_LoginWithFacebookBox>();
		MainMenuManager manager = SceneLoader.Add<MainMenuManager>();
		manager.objMainMenu = main;
		manager.objLeaderboardMenu = leaderboard;
	}

	static void Game()
	{
		Menu hud = SceneLoader.Add<IngameHUDMenu>();
		PauseMenu pause = SceneLoader.Add<PauseMenu>();
		UnityEngine.UI.ToggleGroup pauseLanguages = pause.gameObject.AddComponent<UnityEngine.UI.ToggleGroup>();
		pause.btnMyanmar = Grouped("btnMyanmar", pauseLanguages);
		pause.btnEnglish = Grouped("btnEnglish", pauseLanguages);
		Menu shelf = SceneLoader.Add<BookshelfMenu>();
		BookDetailsMenu book = SceneLoader.Add<BookDetailsMenu>();
		book.books = new MegaBookBuilder[8];
		// The certificates book has 13 pages: the calibration records are on page 12.
		book.books[(int)BookType.ShipCertificates] = SceneLoader.Add<MegaBookBuilder>("Certificates", book.transform);
		book.books[(int)BookType.ShipCertificates].NumPages = 13;
		book.pdfSafeWorkingProcedures = Asset("Books/SafeWorkingProcedures.pdf");
		book.pdfEnvironmentalProcedures = Asset("Books/EnvironmentalProcedures.pdf");
		book.pdfCertificates = Asset("Books/Certificates.pdf");
		book.pdfPlayBunny = Asset("Books/PlayBunny.pdf");
		TelephoneMenu telephone = SceneLoader.Add<TelephoneMenu>();
		telephone.btnNumbers = new UI_Button[10];
		TelephoneListMenu contacts = SceneLoader.Add<TelephoneListMenu>();
		contacts.configTelephoneList = Asset("TelephoneList.json");
		Menu panel = ElectricPanel();
		Menu nearMiss = NearMissForm();
		SceneLoader.Add<SummaryMenu>();
		IngameMenuManager manager = SceneLoader.Add<IngameMenuManager>();
		manager.objInGameMainMenu = hud;
		manager.objPauseMenu = pause;
		manager.objBookShelfMenu = shelf;
		manager.objBookDetailsMenu = book;
		manager.objTelephoneMenu = telephone;
		manager.objTelephoneListMenu = contacts;
		manager.objElectricPanelMenu = panel;
		manager.objNearMissFormMenu = nearMiss;

		SceneLoader.Add<DoneHashIDs>().tag = "GameController";
		PlayerController player = SceneLoader.Add<PlayerController>("Player");
		player.tag = "Player_Main";
		player.gameObject.AddComponent<Animator>();
		player.gameObject.AddComponent<CapsuleCollider>();
		player.gameObject.AddComponent<Rigidbody>();
		// The ladder point and the elevator car that the player is parented to are ship parts, not his.
		player.LadderPoint = new GameObject("LadderPoint").transform;
		player.Elevator = new GameObject("Elevator").transform;
		CharacterManager characters = SceneLoader.Add<CharacterManager>();
		characters.startPoints = new Transform[16];
		characters.PlayerZPositions = new float[16];
		SceneLoader.Add<CameraController>();
		SceneLoader.Add<InputManager3D>();
		SceneLoader.Add<SequenceManager>();
		SceneLoader.Add<ScoresManager>();
		SceneLoader.Add<InventoryManager>().InventoryIcons = new Sprite[Enum.GetValues(typeof(InventoryType)).Length - 1];
		SceneLoader.Add<HealthManager>().points = new ItemAnimator[5];
		SceneLoader.Add<ComplianceManager>().points = new ItemAnimator[5];
		SceneLoader.Add<ReputationManager>().points = new ItemAnimator[5];
		SceneLoader.Add<ScoreManagerBox>();
		SceneLoader.Add<PopupTextsAssignManager>();
		SceneLoader.Add<AlarmManager>();
		SceneLoader.Add<FireAlarmParticleController>();
		SceneLoader.Add<ControlBoxParticleController>();
		SceneLoader.Add<Camera_MegazineController>();
		SceneLoader.Add<DoorManager>();
		SceneLoader.Add<PlayboyMegazineManager>().pages = new ItemAnimator[7];

		SceneLoader.Add<DialogBox_Cabin>().expressionSprites = new Sprite[Enum.GetValues(typeof(ExpressionType)).Length];
		InventoryBox inventory = SceneLoader.Add<InventoryBox>();
		inventory.btnInventories = new InventoryButton[12];
		for (int i = 0; i < inventory.btnInventories.Length; i++)
		{
			inventory.btnInventories[i] = SceneLoader.Add<InventoryButton>("btnInventory" + i, inventory.transform);
			inventory.btnInventories[i].inventoryIndex = i;
		}
		SceneLoader.Add<InventoryInfoManager>();
		SceneLoader.Add<PopupItemUsageBox>();
		SceneLoader.Add<PopupItemWasteBinBox>();
		SceneLoader.Add<TutorialsBox>().tutorials = new MenuAnimator[6];
		DetailedAnalytics();
		SceneLoader.Add<PhoneCallingBox>();
		SceneLoader.Add<ElevatorControlBox>();
		GasDetectorPanelBox detector = SceneLoader.Add<GasDetectorPanelBox>();
		detector.txtFlashing = Label<FlashingText>(detector, "txtFlashing");
		detector.txtComb = Label<AnimatedNumber>(detector, "txtComb");
		detector.txtO2 = Label<AnimatedNumber>(detector, "txtO2");
		detector.txtCO = Label<AnimatedNumber>(detector, "txtCO");
		detector.txtH2S = Label<AnimatedNumber>(detector, "txtH2S");
		SceneLoader.Add<EnterDeskBox>();
		SceneLoader.Add<ItemReceiverBox>();
		SceneLoader.Add<RightWrongBox>();
		SceneLoader.Add<UI_MusterPanelBox>();
		SceneLoader.Add<UI_MusterPanelInfoBox>();
		SceneLoader.Add<UI_ShipDrillBox>();
		UI_PSC_QuestionBox quiz = SceneLoader.Add<UI_PSC_QuestionBox>();
		quiz.txtQuestions = Asset("PSC_Questions.json");
		quiz.answerBoxes = new PSC_AnswerBox[5];
		for (int i = 0; i < quiz.answerBoxes.Length; i++)
		{
			quiz.answerBoxes[i] = SceneLoader.Add<PSC_AnswerBox>("answerBox" + i, quiz.transform);
			quiz.answerBoxes[i].gameObject.AddComponent<UI_Button>();
			quiz.answerBoxes[i].gameObject.AddComponent<FontSelector>();
		}
		SceneLoader.Add<UI_EntryPermitFormBox>();
		SceneLoader.Add<UI_ChiefEngineerDialogs>();
	}

	/// <summary>The electric panel's parts: two ends of each wire, a button for each breaker, each fuse and its slot, and the arrow a wire's drag draws.</summary>
	static Menu ElectricPanel()
	{
		ElectricPanelMenu panel = SceneLoader.Add<ElectricPanelMenu>();
		SceneLoader.Add<ArrowController>("Arrow", panel.transform);
		foreach (WireType type in Enum.GetValues(typeof(WireType)))
			for (int end = 1; end <= 2; end++)
				SceneLoader.Add<Wire>("Wire_" + type + "_" + end, panel.transform).wireType = type;
		foreach (ElectricalPanelItemType type in Enum.GetValues(typeof(ElectricalPanelItemType)))
			if (type.ToString().StartsWith("Breaker"))
			{
				OnOffButton breaker = SceneLoader.Add<OnOffButton>(type.ToString(), panel.transform);
				breaker.itemType = type;
				breaker.isButton = true;
			}
			else
			{
				SceneLoader.Add<DraggableItem>(type.ToString(), panel.transform).itemType = type;
				SceneLoader.Add<DropBox>("Slot_" + type, panel.transform).itemType = type;
			}
		return panel;
	}

	/// <summary>The near-miss form's answers: what (fire, spill) and where (bridge, aft deck).</summary>
	static Menu NearMissForm()
	{
		NearMissFormMenu form = SceneLoader.Add<NearMissFormMenu>();
		form.groupWhat = FormAnswers(form, "groupWhat", "ToggleFire", "ToggleSpill");
		form.groupWhere = FormAnswers(form, "groupWhere", "ToggleBridge", "ToggleAftDeck");
		return form;
	}

	/// <summary>A group of the form's toggles; the first is on, as a group keeps one on.</summary>
	static UnityEngine.UI.ToggleGroup FormAnswers(Component form, string name, params string[] toggles)
	{
		UnityEngine.UI.ToggleGroup group = SceneLoader.Add<UnityEngine.UI.ToggleGroup>(name, form.transform);
		foreach (string toggle in toggles)
			SceneLoader.Add<UnityEngine.UI.Toggle>(toggle, group.transform).group = group;
		group.GetComponentInChildren<UnityEngine.UI.Toggle>().isOn = true;
		return group;
	}

	static void DetailedAnalytics()
	{
		Box_GameDetailedAnalytics box = SceneLoader.Add<Box_GameDetailedAnalytics>();
		box.cellViewPrefab = SceneLoader.Prefab("AnalyticsItemCellView").AddComponent<AnalyticsItemCellView>();
		// The wrong-actions toggle refreshes the list (its value-changed event calls onChanged).
		box.toggleWrongs = SceneLoader.Add<UI_ToggleButton>("toggleWrongs", box.transform);
		box.toggleWrongs.GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener(val => box.onChanged());
	}

	/// <summary>A toggle of the menu holding the group: turning it on turns the group's others off.</summary>
	static UI_ToggleButton Grouped(string name, UnityEngine.UI.ToggleGroup group)
	{
		UI_ToggleButton toggle = SceneLoader.Add<UI_ToggleButton>(name, group.transform);
		toggle.GetComponent<UnityEngine.UI.Toggle>().group = group;
		return toggle;
	}

	/// <summary>A label of the box whose Text the T beside it drives.</summary>
	static T Label<T>(Component box, string name) where T : Component
	{
		T label = SceneLoader.Add<T>(name, box.transform);
		label.gameObject.AddComponent<UnityEngine.UI.Text>();
		return label;
	}

	static void Ending()
	{
		SceneLoader.Add<EndingMenu>().bHideAtStart = false;
		SceneLoader.Add<PlayerControllerEnding>().gameObject.AddComponent<Animator>();
		SceneLoader.Add<GirlfriendControllerEnding>().gameObject.AddComponent<Animator>();
		SceneLoader.Add<EndingRainManager>();
		SceneLoader.Add<InventoryManager>().InventoryIcons = new Sprite[Enum.GetValues(typeof(InventoryType)).Length - 1];
		SceneLoader.Add<ScoresManager>();
		SceneLoader.Add<ScoreManagerBox>();
		SceneLoader.Add<DialogBox_Cabin>().expressionSprites = new Sprite[Enum.GetValues(typeof(ExpressionType)).Length];
		SceneLoader.Add<SummaryMenu>();
		DetailedAnalytics();
		SceneLoader.Add<BriefingsBox>();
	}

	static void AldaRexMenu()
	{
		SceneLoader.Add<AldaRex_MainMenu>().bHideAtStart = false;
		Menu login = SceneLoader.Add<PR_LoginMenu>();
		Menu register = SceneLoader.Add<PR_RegisterMenu>();
		Menu challenge = SceneLoader.Add<PR_ChallengeMenu>();
		Menu sessions = SceneLoader.Add<PR_GameSessionsMenu>();
		Menu rankings = SceneLoader.Add<PR_RankingsMenu>();
		Menu leaderboards = SceneLoader.Add<PR_LeaderboardMenu>();
		Menu buyCredits = SceneLoader.Add<PR_BuyCreditsMenu>();
		Menu gifts = SceneLoader.Add<PR_GiftsMenu>();
		Menu profile = SceneLoader.Add<PR_ProfileMenu>();
		AldaRexMenuManager manager = SceneLoader.Add<AldaRexMenuManager>();
		manager.objLoginMenu = login;
		manager.ohjRegisterMenu = register;
		manager.objChallengeMenu = challenge;
		manager.objGameSessionsMenu = sessions;
		manager.objRankingsMenu = rankings;
		manager.objLeaderboardsMenu = leaderboards;
		manager.objBuyCreditsMenu = buyCredits;
		manager.objGiftsMenu = gifts;
		manager.objProfileMenu = profile;
		manager.objChatRoomsMenu = SceneLoader.Add<Menu>("ChatRoomsMenu");
		manager.objAboutMenu = SceneLoader.Add<Menu>("AboutMenu");
		manager.objAboutGiftsMenu = SceneLoader.Add<Menu>("AboutGiftsMenu");
		MoreItemBar more = SceneLoader.Add<MoreItemBar>();
		more.txtGeneral = Asset("MoreItems_General.json");
		more.txtLogin = Asset("MoreItems_Login.json");
		more.txtRankings = Asset("MoreItems_Rankings.json");
		more.txtGifts = Asset("MoreItems_Gifts.json");
		more.txtProfile = Asset("MoreItems_Profile.json");
		more.txtAbout = Asset("MoreItems_About.json");
		// The drawer's bar and more buttons sit in the top bar beside the title, outside the drawer.
		NavigationDrawer drawer = SceneLoader.Add<NavigationDrawer>();
		drawer.btnNavigationBar = SceneLoader.Add<UI_Button>("btnNavigationBar", manager.transform);
		drawer.btnMore = SceneLoader.Add<UI_Button>("btnMore", manager.transform);
		SceneLoader.Add<PR_CreateGameBox>();
		SceneLoader.Add<PR_SearchResultBox>();
		SceneLoader.Add<PR_ExchangeCreditsBox>();
		SceneLoader.Add<ToastBox>();
		SceneLoader.Add<AldaRexManager>();
	}

	static void AldaRexGame(AldaRexGameMode mode)
	{
		AldaRex_SummaryMenu summary = SceneLoader.Add<AldaRex_SummaryMenu>();
		summary.gameMode = mode;
		Menu hud = SceneLoader.Add<AldaRex_HUDMenu>();
		Menu pause = SceneLoader.Add<AldaRex_PauseMenu>();
		IngameMenuManager manager = SceneLoader.Add<IngameMenuManager>();
		manager.objInGameMainMenu = hud;
		manager.objPauseMenu = pause;
		SceneLoader.Add<PR_ReadyBox>();
		SceneLoader.Add<GameTapTap>().summaryMenu = summary;
		SceneLoader.Add<AldaRexManager>();
	}
}
