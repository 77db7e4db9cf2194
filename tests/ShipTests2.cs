/*
 * Drives the ship game's later levels (smoke drill, inspector quiz, captain's cabin, freezer,
 * engine room, chief engineer, deck, gangway and ending) through xunit facts. Objects are placed
 * with Spot, which nests each HUD box under its own TriggerArea, so Enter and Press reach the zone
 * through the box's parent transform. Skip waits for the cabin dialogue and clicks through it, and
 * Use finds an inventory slot by item type in PlayerProfile's saved inventory array. Results are
 * read from shared singletons: PlayerProfile flags and running totals, InventoryManager, and
 * SequenceManager play counts through Seq. Every fact ends by requiring EngineLoop to have
 * recorded no errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests2 : GameTest
{
	/// <summary>
	/// Wiping saved data first lets each fact measure totals and death counts from zero.
	/// </summary>
	static void Start()
	{
		PlayerProfile.ClearSavedData();
		PlayerProfile.Nickname = "Ricky";
		Load("Game");
		// the boxes hide themselves a moment after the scene starts
		Wait(1f);
	}

	/// <summary>Places a level spot behind its trigger zone, as a scene would; the zone is the spot's parent.</summary>
	static T Spot<T>(Action<T> set, SharedSceneObjectType zone = SharedSceneObjectType.LevelStartPoint, int scene = 0) where T : HUDBox
	{
		// The zone and the box are built together in one block: the box is added unnamed as a
		// child of the zone's transform and becomes its ActionHUDBox before set runs.
		T spot = null;
		SceneLoader.Build(() =>
		{
			TriggerArea area = SceneLoader.Add<TriggerArea>();
			area.objectType = zone;
			area.SceneIndex = scene;
			area.ActionHUDBox = spot = SceneLoader.Add<T>(null, area.transform);
			set(spot);
		});
		// it hides itself a moment after it starts, until its zone is entered
		Wait(0.3f);
		return spot;
	}

	static void Enter(Component spot)
	{
		// Relies on the layout Spot builds: the box's parent is its TriggerArea, which receives
		// the player's collider as if the player walked in.
		spot.transform.parent.SendMessage("OnTriggerEnter", Get<PlayerController>().GetComponent<Collider>());
		EngineLoop.Step();
	}

	/// <summary>Walks into the spot's zone and presses its action button.</summary>
	static void Press(HUDBox spot)
	{
		Enter(spot);
		// The button is clicked through the box's own btnEnter field, not a named path, since Spot
		// adds the box without a name.
		Input.Click(spot.btnEnter.gameObject);
		EngineLoop.Step();
	}

	/// <summary>Reads the dialogue through to its end.</summary>
	static void Skip()
	{
		// Polls up to 50 times at 0.1 s, about five seconds, for the dialogue to appear, then
		// clicks skip up to nine times 0.3 s apart while it stays shown; if the dialogue never
		// appears, nothing is clicked.
		DialogBox_Cabin box = Get<DialogBox_Cabin>();
		for (int i = 0; i < 50 && !Shown(box); i++)
			Wait(0.1f);
		for (int i = 0; i < 9 && Shown(box); i++)
			Do("click DialogBox_Cabin/btnSkip", "wait 0.3");
	}

	/// <summary>Opens the inventory and uses the item.</summary>
	static void Use(InventoryType type, string button = "btnEnter")
	{
		// The slot is the first non-null entry in the saved inventory array whose item type
		// matches, so slots follow the saved order of items.
		int slot = Array.FindIndex(PlayerProfile.GetInventoryArray(), h => h != null && new InventoryItem(h).inventoryType == type);
		Do("wait 0.5", "click IngameHUDMenu/btnInventory", "click btnInventory" + slot + "/btnInventory", "click PopupItemUsageBox/" + button);
		// Backs out of the inventory box if it is still shown after the popup button, so later
		// presses start from the game view.
		if (Shown(Get<InventoryBox>()))
			Do("click InventoryBox/btnBack");
	}

	/// <summary>
	/// The second argument goes straight into the InventoryItem constructor, with 0 as the default.
	/// </summary>
	static void Give(InventoryType type, int scene = 0)
	{
		InventoryManager.instance.AddInventory(new InventoryItem(type, scene));
	}

	/// <summary>Opens the muster panel at the muster station, marks the player present and reads the reply.</summary>
	static void Register()
	{
		// The player's row is taken to be the last one on the muster panel, and its present toggle
		// is clicked before the reply is read.
		Press(Spot<Scene004_InteractiveObject>(s => s.objectType = Scene004ObjectType.MusterCard));
		Input.Click(UI_MusterPanelBox.instance.GetComponentsInChildren<MusterRegistrationButton>().Last().btnTogglePresent.gameObject);
		Skip();
	}

	/// <summary>
	/// The inspector gets an Animator and a Rigidbody and is moved to (1, 1, 1) after the build.
	/// </summary>
	static Inspector PlaceInspector()
	{
		Inspector inspector = null;
		SceneLoader.Build(() =>
		{
			inspector = SceneLoader.Add<Inspector>();
			inspector.gameObject.AddComponent<Animator>();
			inspector.gameObject.AddComponent<Rigidbody>();
		});
		inspector.transform.position = Vector3.one;
		return inspector;
	}

	static string Said() { return DialogBox_Cabin.instance.txtDetails.Text; }

	static string Text(string id) { return Localisation.instance.GetText(id); }

	/// <summary>
	/// Builds the captain with an Animator and returns the bottle controller, whose water and
	/// alcohol objects show the result of the swap.
	/// </summary>
	static InteractiveObjectsController PlaceCaptain()
	{
		InteractiveObjectsController bottles = null;
		SceneLoader.Build(() =>
		{
			SceneLoader.Add<Captain>().gameObject.AddComponent<Animator>();
			bottles = SceneLoader.Add<InteractiveObjectsController>();
		});
		return bottles;
	}

	/// <summary>
	/// Cabin spots sit in scene-8 zones and are given their own btnEnter child with a MenuAnimator,
	/// which is the button Press clicks.
	/// </summary>
	static Scene009_InteractiveObject Cabin(Scene009ObjectType type, SharedSceneObjectType zone = SharedSceneObjectType.LevelStartPoint)
	{
		return Spot<Scene009_InteractiveObject>(s =>
		{
			s.objectType = type;
			s.btnEnter = SceneLoader.Add<UI_Button>("btnEnter", s.transform);
			s.btnEnter.gameObject.AddComponent<MenuAnimator>();
		}, zone, 8);
	}

	static Scene010_InteractiveObject Alleyway(Scene010ObjectType type)
	{
		return Spot<Scene010_InteractiveObject>(s => s.objectType = type, SharedSceneObjectType.LevelStartPoint, 10);
	}

	static Scene013_InteractiveObject Freezer()
	{
		return Spot<Scene013_InteractiveObject>(s => s.objectType = Scene013ObjectType.enterAlleyway, SharedSceneObjectType.LevelStartPoint, 13);
	}

	/// <summary>
	/// The chief gets an Animator and a one-element waypoint array whose entry is unset, plus a
	/// PumpKeyController built in the same block.
	/// </summary>
	static ChiefEngineer PlaceChief()
	{
		ChiefEngineer chief = null;
		SceneLoader.Build(() =>
		{
			chief = SceneLoader.Add<ChiefEngineer>();
			chief.gameObject.AddComponent<Animator>();
			chief.wayPoints = new Transform[1];
			SceneLoader.Add<PumpKeyController>();
		});
		return chief;
	}

	static Scene011_InteractiveObject Chief()
	{
		return Spot<Scene011_InteractiveObject>(s => s.objectType = Scene011ObjectType.TalkToCE, SharedSceneObjectType.ChiefEngineer, 11);
	}

	static Scene014_InteractiveObject Deck(Scene014ObjectType type, SharedSceneObjectType zone, int scene = 14)
	{
		return Spot<Scene014_InteractiveObject>(s => s.objectType = type, zone, scene);
	}

	static Scene015_InteractiveObject Gangway(Scene015ObjectType type, SharedSceneObjectType zone, int scene)
	{
		return Spot<Scene015_InteractiveObject>(s => s.objectType = type, zone, scene);
	}

	/// <summary>
	/// Read fresh on each access, so play counts always come from the SequenceManager currently
	/// found.
	/// </summary>
	static SequenceManager Seq { get { return Get<SequenceManager>(); } }

	[Fact]
	public void SmokeDrillEndsAtTheMusterPanelAfterTheAlarmAndBurnsTheDoor()
	{
		Start();
		SmokeController smoke = null;
		DoorBurntController burnt = null;
		SceneLoader.Build(() =>
		{
			smoke = SceneLoader.Add<SmokeController>();
			burnt = SceneLoader.Add<DoorBurntController>();
			burnt.door = SceneLoader.Add<Door>();
			burnt.door.gameObject.AddComponent<MeshRenderer>();
		});
		Scene007_InteractiveObject stairs = Spot<Scene007_InteractiveObject>(s => s.objectType = Scene007ObjectType.Door03, SharedSceneObjectType.SmokeDoor);
		Scene002_InteractiveObject alarm = Spot<Scene002_InteractiveObject>(s => s.objectType = Scene002ObjectType.FireAlarm);
		Enter(stairs);
		Assert.True(smoke.particleSystem.isPlaying);
		Skip();
		Press(alarm);
		Skip();
		Register();
		Assert.True(PlayerProfile.SmokeDrillCompleted);
		Assert.False(smoke.particleSystem.isPlaying);
		Assert.Same(burnt.texBurnt, burnt.door.GetComponent<Renderer>().material.mainTexture);
		Press(stairs);
		Assert.Equal(1, Seq.Lvl007_GoDownStairs.PlayCount);
		Assert.Equal(1500, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void SmokeDrillNeedsTheAlarmFirstAndPenalisesTheFireExtinguisher()
	{
		Start();
		SceneLoader.Build(() => SceneLoader.Add<SmokeController>());
		Scene007_InteractiveObject stairs = Spot<Scene007_InteractiveObject>(s => s.objectType = Scene007ObjectType.Door03, SharedSceneObjectType.SmokeDoor);
		Enter(stairs);
		Skip();
		Register();
		Assert.False(PlayerProfile.SmokeDrillCompleted);
		Assert.Equal(4, PlayerProfile.CompliancePoints);
		Give(InventoryType.FireExtinguisher);
		// Holding an extinguisher does not open the stairs either; using it clears the drill flag,
		// plays its sequence and leaves the total at -800.
		Press(stairs);
		Skip();
		Assert.Equal(0, Seq.Lvl007_GoDownStairs.PlayCount);
		PlayerProfile.SceneIndex = 6;
		Use(InventoryType.FireExtinguisher);
		Assert.False(GlobalVariables.bSmokeDrillStarted);
		Skip();
		Assert.Equal(1, Seq.Lvl007_UseFireExtinguisher.PlayCount);
		Assert.Equal(-800, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void InspectorQuizPassesOnRightAnswersAndHeLeaves()
	{
		Start();
		Inspector inspector = PlaceInspector();
		Press(Spot<Scene008_InteractiveObject>(s => s.objectType = Scene008ObjectType.Inspector, SharedSceneObjectType.Inspector));
		Skip();
		UI_PSC_QuestionBox quiz = Get<UI_PSC_QuestionBox>();
		Assert.True(Shown(quiz));
		// Each question's answer_index counts from 1 while the boxes count from 0, so an
		// answer_index of 3 clicks answerBox2.
		foreach (System.Collections.Hashtable q in quiz.txtQuestions.text.toArrayList())
			Do("click answerBox" + (AldaRex.PR_Utility.ParseInt(q, "answer_index") - 1));
		Assert.True(PlayerProfile.PSCExamPassed && PlayerProfile.TalkedToInspector);
		Assert.Equal(1000, PlayerProfile.TotalScore);
		Assert.False(Shown(quiz));
		Assert.True(Shown(Get<IngameHUDMenu>()));
		// After the pass the quiz closes and the HUD returns; five seconds later the inspector is
		// gone.
		Wait(5f);
		Assert.False(inspector.gameObject.activeSelf);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void WrongPscAnswerAngersTheInspectorAndKeepsTheQuestion()
	{
		Start();
		Inspector inspector = PlaceInspector();
		UI_PSC_QuestionBox quiz = Get<UI_PSC_QuestionBox>();
		// The quiz is shown directly, without talking to the inspector first.
		quiz.Show();
		string question = quiz.txtQuestion.Text;
		// A wrong answer angers the inspector and keeps the same question; Escape does not close
		// the quiz.
		Do("click answerBox0", "key Escape");
		Assert.True(inspector.GetComponent<Animator>().GetFloat("AngryLevel") > 0);
		Assert.Equal(question, quiz.txtQuestion.Text);
		Assert.True(Shown(quiz));
		// After a 3.5 s pause, answerBox1 brings a different question, yet the total stays 0 and
		// the exam is not passed.
		Do("wait 3.5", "click answerBox1");
		Assert.NotEqual(question, quiz.txtQuestion.Text);
		Assert.Equal(0, PlayerProfile.TotalScore);
		Assert.False(PlayerProfile.PSCExamPassed);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void CaptainWakesOnTheSwappedBottleAndSignsThePermitForTheApprovalLetter()
	{
		Start();
		Give(InventoryType.WaterBottle);
		InteractiveObjectsController bottles = PlaceCaptain();
		Scene009_InteractiveObject captain = Cabin(Scene009ObjectType.Captain);
		Scene009_InteractiveObject alcohol = Cabin(Scene009ObjectType.AlcoholBottle, SharedSceneObjectType.AlcoholBottle);
		Press(captain);
		Assert.Equal(Text("ID_Captain_Sleep01"), Said());
		Skip();
		// Pressing the alcohol bottle asks for confirmation; after it, the captain wakes, the
		// water bottle replaces the alcohol on the table, and the inventory holds alcohol instead
		// of water.
		Press(alcohol);
		Do("click UI_MessageBox/btnEnter");
		Skip();
		Wait(1.5f);
		Skip();
		Assert.True(PlayerProfile.CaptainWokeup && PlayerProfile.AlcoholSwapped);
		Assert.True(bottles.objWaterBottle.activeSelf && !bottles.objAlcohol.activeSelf);
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.Alcohol));
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.WaterBottle));
		// Both flags are preset before the permit is given so that the captain, once pressed,
		// accepts the filled form and hands over the approval letter, for 1000 in all.
		PlayerProfile.SeenBallastTank = PlayerProfile.SeenCE = true;
		Give(InventoryType.EntryPermitForm);
		Press(captain);
		Skip();
		Use(InventoryType.EntryPermitForm);
		Do("click UI_EntryPermitFormBox/btnEnter");
		Skip();
		Assert.True(PlayerProfile.EntryPermitFormFilled && PlayerProfile.ApprovalLetterReceived);
		Assert.True(Shown(Get<ItemReceiverBox>()));
		Assert.Equal(1000, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void AlcoholStaysWithoutWaterOrOnCancelAndAnUnfilledPermitGetsNoLetter()
	{
		Start();
		PlayerProfile.TalkedToCaptain = PlayerProfile.CaptainWokeup = PlayerProfile.SeenBallastTank = PlayerProfile.SeenCE = true;
		PlaceCaptain();
		Scene009_InteractiveObject alcohol = Cabin(Scene009ObjectType.AlcoholBottle, SharedSceneObjectType.AlcoholBottle);
		// Without water in the inventory the swap fails, and cancelling the confirmation keeps the
		// water; a permit given but never filled gets the forgotten-permit reply and no letter.
		Press(alcohol);
		Assert.Equal(Text("ID_Alcohol_Swap_Failed"), Said());
		Skip();
		Give(InventoryType.WaterBottle);
		Press(alcohol);
		Do("click UI_MessageBox/btnBack");
		Give(InventoryType.EntryPermitForm);
		Press(Cabin(Scene009ObjectType.Captain));
		Skip();
		Assert.Equal(Text("ID_Ricky_Forgot_EntryPermit_Filled"), Said());
		Assert.False(PlayerProfile.AlcoholSwapped || PlayerProfile.ApprovalLetterReceived);
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.WaterBottle));
		Assert.Equal(0, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void FreezerDrillPassesWithAlarmAndCoatAndTheMainDeckOpensInFullPpe()
	{
		Start();
		Give(InventoryType.WinterCoat);
		Scene010_InteractiveObject alarm = Alleyway(Scene010ObjectType.FreezerAlarm);
		// The alarm sets the freezer flag and starts the particles; with the coat worn, the exit
		// spot leads back to the alleyway.
		Press(alarm);
		Assert.True(GlobalVariables.bFreezerAlarmStarted && Get<FireAlarmParticleController>().particleSystem.isPlaying);
		Press(Alleyway(Scene010ObjectType.FreezerRoom));
		Assert.Equal(1, Seq.Lvl010_GoToFreezerRoom.PlayCount);
		Use(InventoryType.WinterCoat);
		Press(Freezer());
		Assert.Equal(1, Seq.Lvl013_GoBackToAlleyway.PlayCount);
		Use(InventoryType.WinterCoat, "btnReturn");
		// Pressing the alarm again after the coat is returned ends the drill as a success and
		// stops the particles.
		Press(alarm);
		Skip();
		Assert.Equal(Text("ID_Freezer_Drill_Succeed"), Said());
		Assert.False(Get<FireAlarmParticleController>().particleSystem.isPlaying);
		PlayerProfile.GlovesOn = PlayerProfile.SafetyShoesOn = PlayerProfile.SafetyHatOn = PlayerProfile.SafetyGlassesOn = true;
		Scene010_InteractiveObject deck = Alleyway(Scene010ObjectType.MainDeckDoor);
		// Both presses of the main deck door play its sequence, the second with no dialogue; the
		// fact ends at 1800 with health 5.
		Press(deck);
		Skip();
		Press(deck);
		Wait(2.5f);
		Assert.False(Shown(Get<DialogBox_Cabin>()));
		Assert.Equal(2, Seq.Lvl010_GoToMainDeck.PlayCount);
		Assert.Equal(1800, PlayerProfile.TotalScore);
		Assert.Equal(5, PlayerProfile.HealthPoints);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void LeavingTheFreezerWithoutCoatOrAlarmKillsAndRestarts()
	{
		Start();
		Press(Alleyway(Scene010ObjectType.FreezerAlarm));
		Scene013_InteractiveObject exit = Freezer();
		// Leaving without the coat kills the player; after eight seconds the exit object is
		// destroyed, so it tests false, and the alarm flag is cleared.
		Press(exit);
		Skip();
		Assert.Equal(Text("ID_Freezer_Wear_Forgot_02"), Said());
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
		Wait(8f);
		Assert.False(exit);
		Assert.False(GlobalVariables.bFreezerAlarmStarted);
		// On the fresh exit with the alarm now off, the missing alarm is named, the deaths reach 2
		// and the way back never plays.
		Press(Freezer());
		Skip();
		Assert.Equal(Text("ID_Freezer_Alarm_Forgot_02"), Said());
		Assert.Equal(2, PlayerProfile.NumTimeDeath);
		Assert.Equal(0, Seq.Lvl013_GoBackToAlleyway.PlayCount);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void EngineRoomAndMainDeckDoorsChargeEachMissingPpeItem()
	{
		Start();
		// Without ear muffs the engine room costs 200 and leaves health at 2; with them the engine
		// room opens.
		PlayerProfile.GlovesOn = PlayerProfile.SafetyShoesOn = PlayerProfile.SafetyHatOn = PlayerProfile.SafetyGlassesOn = true;
		Scene010_InteractiveObject engine = Alleyway(Scene010ObjectType.EngineRoom);
		Press(engine);
		Skip();
		Assert.Equal(-200, PlayerProfile.TotalScore);
		Assert.Equal(2, PlayerProfile.HealthPoints);
		PlayerProfile.EarMuffsOn = true;
		Press(engine);
		Skip();
		Assert.Equal(1, Seq.Lvl010_GoToEngineRoom.PlayCount);
		// With gloves and hat off, the main deck refuses entry, health reaches 0 and the total
		// ends at -100, yet no freezer-alarm analytics entry is written.
		PlayerProfile.GlovesOn = PlayerProfile.SafetyHatOn = false;
		Press(Alleyway(Scene010ObjectType.MainDeckDoor));
		Skip();
		Assert.Equal(0, Seq.Lvl010_GoToMainDeck.PlayCount);
		Assert.Equal(-100, PlayerProfile.TotalScore);
		Assert.Equal(0, PlayerProfile.HealthPoints);
		Assert.DoesNotContain("\"ID_DA_Wrong_FreezerAlarmForgot\"", PlayerProfile.DetailedAnalytics);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void ConvincedChiefEngineerSuitsUpAndThePumpStartsFromTheControlPanel()
	{
		Start();
		ChiefEngineer chief = PlaceChief();
		Scene011_InteractiveObject talk = Chief();
		// Convincing the chief hides the talk spot, and six seconds later both the profile flag
		// and his boiler suit show it on.
		Press(talk);
		Assert.True(Shown(UI_ChiefEngineerDialogs.instance));
		Do("click UI_ChiefEngineerDialogs/btnEnter");
		Assert.False(Shown(talk));
		Wait(6f);
		Assert.True(PlayerProfile.CEBoilerSuitOn && chief.objBoilerSuit.activeSelf);
		Scene011_InteractiveObject up = Spot<Scene011_InteractiveObject>(s => s.objectType = Scene011ObjectType.GoUp);
		Press(up);
		Assert.False(Shown(up));
		Assert.Equal(1, Seq.Lvl011_PlayerGoToPlatform.PlayCount);
		Scene012_InteractiveObject panel = Spot<Scene012_InteractiveObject>(s => s.objectType = Scene012ObjectType.EnterControlPanel, SharedSceneObjectType.CEControlRoom, 12);
		Scene012_InteractiveObject exit = Spot<Scene012_InteractiveObject>(s => s.objectType = Scene012ObjectType.ExitControlPanel);
		Press(panel);
		Assert.False(Shown(Get<IngameHUDMenu>()));
		PlayerProfile.FirehoseUsed = PlayerProfile.GasDetectorUsed = true;
		// With the hose and detector flags preset, tapping the key starts the pump.
		Do("tap PumpKeyController");
		Assert.True(PlayerProfile.PumpOn);
		Skip();
		// Only the exit button is clicked, with no zone entry, and the HUD hidden by the panel
		// comes back; the total is 1000.
		Input.Click(exit.btnEnter.gameObject);
		EngineLoop.Step();
		Assert.True(Shown(Get<IngameHUDMenu>()));
		Assert.Equal(1000, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void ClimbingDownEitherStairFromThePlatformTakesNoSteeringUntilDown()
	{
		Start();
		Animator player = Get<PlayerController>().GetComponent<Animator>();
		foreach (Scene011ObjectType stair in new[] { Scene011ObjectType.StairLeft, Scene011ObjectType.StairRight })
		{
			// The horizontal axis is held from the start: one second in the player's speed is
			// still 0, and 2.5 s later it is 5.5. The axis is released and given half a second
			// before the next stair.
			Press(Spot<Scene011_InteractiveObject>(s => s.objectType = stair, SharedSceneObjectType.LevelStartPoint, 11));
			Input.SetAxis("Horizontal", 1f);
			Wait(1f);
			Assert.Equal(0f, player.GetFloat("Speed"));
			Wait(2.5f);
			Assert.Equal(5.5f, player.GetFloat("Speed"));
			Input.SetAxis("Horizontal", 0f);
			Wait(0.5f);
		}
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void APumpSavedOffAfterTheToolkitRestoresWithoutDialogOrScore()
	{
		PlayerProfile.ClearSavedData();
		// The toolkit flag is saved before the scene loads, and two seconds after the chief
		// appears the pump key is off, with no dialogue and no score.
		PlayerProfile.ToolkitCollected = true;
		Load("Game");
		Wait(1f);
		PlaceChief();
		Wait(2f);
		Assert.Equal(KeyState.Off, Get<PumpKeyController>().curState);
		Assert.False(Shown(Get<DialogBox_Cabin>()));
		Assert.Equal(0, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void AgreeingWithTheChiefCostsAndThePumpRefusesWithoutHoseAndDetector()
	{
		Start();
		ChiefEngineer chief = PlaceChief();
		Give(InventoryType.BoilerSuitPackage, 2);
		Press(Chief());
		// Agreeing closes the chief's dialogue without suiting him up; the boiler suit package
		// then does it and leaves the inventory.
		Do("click UI_ChiefEngineerDialogs/btnAgree");
		Assert.False(Shown(UI_ChiefEngineerDialogs.instance));
		Assert.False(PlayerProfile.CEBoilerSuitOn);
		Use(InventoryType.BoilerSuitPackage);
		Skip();
		Assert.True(PlayerProfile.CEBoilerSuitOn && chief.objBoilerSuit.activeSelf);
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.BoilerSuitPackage));
		// Without the hose and detector flags, the key refuses and stays off, and the fact ends at
		// -500.
		Do("tap PumpKeyController");
		Skip();
		Assert.False(PlayerProfile.PumpOn);
		Assert.Equal(KeyState.Off, Get<PumpKeyController>().curState);
		Assert.Equal(-500, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void PylonAndTowelCleanTheLeakedOilAndTheMooringValveIsTightened()
	{
		Start();
		LeakedOilController oil = null;
		SceneLoader.Build(() =>
		{
			oil = SceneLoader.Add<LeakedOilController>();
			SceneLoader.Add<OrangePylonController>();
		});
		Give(InventoryType.OrangePylon, 14);
		Give(InventoryType.Towel, 14);
		Scene014_InteractiveObject spill = Deck(Scene014ObjectType.LeakedOil, SharedSceneObjectType.LeakedOilInfo);
		// The spill info spot only explains; the pylon must be used before the towel, after which
		// the oil and its spot are hidden and the towel becomes the first waste item.
		Press(spill);
		Assert.Equal(Text("ID_LeakOilMessage"), Said());
		Skip();
		Use(InventoryType.OrangePylon);
		Use(InventoryType.Towel);
		Skip();
		Assert.True(PlayerProfile.LeakedOilCleaned && PlayerProfile.OrangePylonUsed);
		Assert.False(oil.objLeakedOil.activeSelf);
		Assert.False(Shown(spill));
		Assert.Equal(InventoryType.Towel, new WasteItem(PlayerProfile.GetWasteItemArray()[0]).inventoryType);
		Press(Deck(Scene014ObjectType.MooringStation, SharedSceneObjectType.MooringStation));
		Skip();
		Assert.True(PlayerProfile.MooringStationFixed);
		// Once the oil is cleaned, walking into the spill zone causes no death; the fact ends at
		// 1000.
		Enter(Deck(Scene014ObjectType.LeakedOil, SharedSceneObjectType.LeakedOil));
		Assert.Equal(0, PlayerProfile.NumTimeDeath);
		Assert.Equal(1000, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void TowelWithoutPylonIsRefusedAndUncleanedOilFellsThePlayer()
	{
		Start();
		SceneLoader.Build(() => SceneLoader.Add<LeakedOilController>());
		Give(InventoryType.Towel, 14);
		Enter(Deck(Scene014ObjectType.LeakedOil, SharedSceneObjectType.LeakedOilInfo));
		// Without a pylon the towel is refused, the oil stays, and walking into the spill kills
		// the player and costs 500; three seconds later that spot is destroyed.
		Use(InventoryType.Towel);
		Assert.Equal(Text("ID_Towel_CantUsed"), Said());
		Skip();
		Scene014_InteractiveObject spill = Deck(Scene014ObjectType.LeakedOil, SharedSceneObjectType.LeakedOil);
		Enter(spill);
		Assert.False(PlayerProfile.LeakedOilCleaned);
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
		Assert.Equal(-500, PlayerProfile.TotalScore);
		Wait(3f);
		Assert.False(spill);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void WasteScoresInItsOwnBinAndAWrongBinCostsReputation()
	{
		Start();
		Give(InventoryType.Alcohol, 8);
		Give(InventoryType.WastePlastic01, 14);
		Press(Deck(Scene014ObjectType.WasteBin_Red, SharedSceneObjectType.WasteBin_Red));
		PopupItemWasteBinBox bin = Get<PopupItemWasteBinBox>();
		Assert.True(Shown(bin));
		// The first row is the alcohol, given first, and it belongs in the red bin.
		Input.Click(bin.parentItems.GetComponentsInChildren<WasteItemButton>()[0].btnThrow.gameObject);
		Skip();
		Assert.True(PlayerProfile.AlcoholThrown);
		Assert.True(PlayerProfile.IsRubbishCorrectBinThrown(InventoryType.Alcohol));
		Assert.False(PlayerProfile.IsRubbishCorrectBinThrown(InventoryType.WastePlastic01));
		Assert.Null(InventoryManager.instance.HasInInventory(InventoryType.Alcohol));
		WasteItemButton[] rows = bin.parentItems.GetComponentsInChildren<WasteItemButton>();
		Assert.Single(rows);
		// Plastic thrown in the red bin is refused: reputation drops to 4, the plastic stays, and
		// only the alcohol counts as thrown, for 200 in all.
		Input.Click(rows[0].btnThrow.gameObject);
		Skip();
		Assert.Equal(4, PlayerProfile.ReputationPoints);
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.WastePlastic01));
		Assert.Equal(1, PlayerProfile.ThrownWasteItemCount);
		Assert.Equal(200, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void GasDetectorShowsHighGasUntilTheFanFreesItAndAnUncalibratedOneCosts()
	{
		Start();
		SceneLoader.Build(() => SceneLoader.Add<GasFreeingPanController>());
		PlayerProfile.BallastTankOpened = true;
		Give(InventoryType.GasDetector);
		Give(InventoryType.GasFreeingFan);
		Give(InventoryType.GasDetectorNotCalibrated);
		GasDetectorPanelBox panel = Get<GasDetectorPanelBox>();
		Enter(Deck(Scene014ObjectType.BallastTank_Open, SharedSceneObjectType.BallastTankOpen, 15));
		// Joins the panel's oxygen and hydrogen sulphide texts with a space, read fresh each time
		// it is called.
		Func<string> reading = () => panel.txtO2.GetComponent<UnityEngine.UI.Text>().text + " " + panel.txtH2S.GetComponent<UnityEngine.UI.Text>().text;
		Use(InventoryType.GasDetector);
		// The readings take about five seconds to settle: 18% and 4PPM before the fan, 21% and
		// 0PPM after it, and 10% and 4PPM from the uncalibrated detector.
		Wait(5.5f);
		Assert.Equal("18% 4PPM", reading());
		Assert.True(PlayerProfile.GasDetectorUsed);
		Do("click GasDetectorPanelBox/btnBack");
		Use(InventoryType.GasFreeingFan);
		Skip();
		Assert.True(PlayerProfile.FreedAllGases);
		Use(InventoryType.GasDetector);
		Wait(5.5f);
		Assert.Equal("21% 0PPM", reading());
		Do("click GasDetectorPanelBox/btnBack");
		Use(InventoryType.GasDetectorNotCalibrated);
		Wait(5.5f);
		Assert.Equal("10% 4PPM", reading());
		Skip();
		Assert.Equal(100, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void FixedGangwayAndReturnedItemsLetThePlayerLeaveForTheEnding()
	{
		Start();
		AccomodationLadderController ladder = null;
		SceneLoader.Build(() =>
		{
			SceneLoader.Add<GangwayNetController>();
			ladder = SceneLoader.Add<AccomodationLadderController>();
		});
		Give(InventoryType.SpannerToolkit, 15);
		Give(InventoryType.GangwayNet, 2);
		Scene015_InteractiveObject stairs = Gangway(Scene015ObjectType.GangwayStairs, SharedSceneObjectType.GangwayLadder, 15);
		// With the toolkit held, four seconds after the dialogue the stairs are fixed, the ladder
		// shows and the stairs spot hides.
		Press(stairs);
		Skip();
		Wait(4f);
		Assert.True(PlayerProfile.GangwayStairsFixed && ladder.objLadder.activeSelf);
		Assert.False(Shown(stairs));
		Use(InventoryType.SpannerToolkit, "btnReturn");
		Scene015_InteractiveObject net = Gangway(Scene015ObjectType.GangwayNet, SharedSceneObjectType.GangwayNet, 14);
		Enter(net);
		Use(InventoryType.GangwayNet);
		Skip();
		Assert.True(PlayerProfile.GangwayNetFixed);
		// With the net fixed and the waste count set to 8, pressing the net loads the ending
		// scene; the total is 2000.
		PlayerProfile.ThrownWasteItemCount = 8;
		Press(net);
		Skip();
		Wait(1f);
		Assert.Equal("EndingMenu", Application.loadedLevelName);
		Assert.Equal(2000, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void GangwayPenalisesMissingToolkitNetRubbishAndItemsAndKeepsThePlayerAboard()
	{
		Start();
		Scene015_InteractiveObject stairs = Gangway(Scene015ObjectType.GangwayStairs, SharedSceneObjectType.GangwayLadder, 15);
		// Each condition is met one at a time (stairs, then net, then waste count) while a helmet
		// and a lifejacket are still held, so the player stays in the game scene, ending at -1100.
		Press(stairs);
		Assert.Equal(Text("ID_NoToolkit"), Said());
		Skip();
		Assert.False(PlayerProfile.GangwayStairsFixed);
		PlayerProfile.GangwayStairsFixed = true;
		Scene015_InteractiveObject net = Gangway(Scene015ObjectType.GangwayNet, SharedSceneObjectType.GangwayNet, 14);
		Press(net);
		Skip();
		PlayerProfile.GangwayNetFixed = true;
		Press(net);
		Skip();
		PlayerProfile.ThrownWasteItemCount = 8;
		Give(InventoryType.Helmet, 2);
		Give(InventoryType.LifeJacket);
		Press(net);
		Skip();
		Wait(1f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(-1100, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void BroughtProtectionEndsHappyWithTheSummaryItsAnalyticsAndFeedback()
	{
		PlayerProfile.ClearSavedData();
		Load("EndingMenu");
		// Holding the condom when the ending starts gives the happy dialogue and completes the
		// campaign.
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.Condom, 0));
		Skip();
		Assert.Equal(Text("ID_LoveDialog_Succeed"), Said());
		Assert.True(PlayerProfile.CampaignCompleted);
		// The share analytics line is logged during a nine-second wait.
		Assert.Contains("Analytics : ShareOnFacebook", Logged("wait 9"));
		Assert.Equal(1f, Get<PlayerControllerEnding>().GetComponent<Animator>().GetFloat("Speed"));
		SummaryMenu summary = Get<SummaryMenu>();
		Assert.True(Shown(summary));
		// The summary has seven lines; the fifth reads 0 here and 2 in the next fact, where
		// NumTimeDeath is preset to 2.
		Assert.Equal("500\n00:00:00\n00:00:00\n1\n0\n0\n0", summary.txtAnalyticsDetails.Text);
		Do("click btnAnalytics");
		Assert.True(Shown(Get<Box_GameDetailedAnalytics>()));
		Do("click Box_GameDetailedAnalytics/btnBack", "wait 0.5", "click btnFeedback");
		Assert.True(Shown(Get<BriefingsBox>()));
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void ForgottenProtectionEndsSadAndRestartClearsTheRunAfterConfirming()
	{
		PlayerProfile.ClearSavedData();
		PlayerProfile.NumTimeDeath = 2;
		Load("EndingMenu");
		Skip();
		Assert.Equal(Text("ID_LoveDialog_Failed"), Said());
		// With no condom held, the ending is sad and, nine seconds later, the player character is
		// shown disappointed.
		Wait(9f);
		Assert.True(Get<PlayerControllerEnding>().GetComponent<Animator>().GetBool("bDisappointed"));
		SummaryMenu summary = Get<SummaryMenu>();
		Assert.StartsWith("-300\n", summary.txtAnalyticsDetails.Text);
		Assert.EndsWith("\n1\n2\n0\n0", summary.txtAnalyticsDetails.Text);
		// Cancelling the restart confirmation keeps the completed campaign; confirming loads the
		// menu, clears the completion flag and sets the total back to 0.
		Do("click btnRestart", "click UI_MessageBox/btnBack", "wait 1");
		Assert.True(PlayerProfile.CampaignCompleted);
		Do("click btnRestart", "click UI_MessageBox/btnEnter", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(PlayerProfile.CampaignCompleted);
		Assert.Equal(0, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}
}
