/*
 * Drives the ship game's cabin, alleyway, elevator, muster station and lifeboat levels from start
 * to finish through xunit facts. Most facts begin a fresh run with StartShip, build only the scene
 * objects they need with Place, move the player into a trigger zone with Walk, and press buttons
 * by path through Do. Every helper works on the game's shared singletons (PlayerProfile,
 * InventoryManager, the dialogue and message boxes), so facts read results straight from them.
 * Totals in PlayerProfile are running totals, so each score assertion includes every award or
 * penalty before it. Every fact ends by requiring EngineLoop to have recorded no errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Load, Wait, Do, Get and Shown are called unqualified, so they come from GameTest; SceneLoader,
/// EngineLoop and Input are used beside them.
/// </summary>
public class ShipTests : GameTest
{
	/// <summary>
	/// Creates one named component inside a SceneLoader.Build block and runs the optional set
	/// callback in that same block, so its fields are filled during the build rather than after it.
	/// The local is captured by the lambda and returned once Build finishes; a null set adds the
	/// component without changes.
	/// </summary>
	static T Place<T>(string name, Action<T> set = null) where T : Component
	{
		T c = null;
		SceneLoader.Build(() => { c = SceneLoader.Add<T>(name); if (set != null) set(c); });
		return c;
	}

	/// <summary>The player walks into a zone that shows box.</summary>
	static void Walk(HUDBox box, SharedSceneObjectType type = SharedSceneObjectType.LevelStartPoint, int scene = 0)
	{
		// The zone is pointed at the box, typed and given a scene index; a null box is allowed and
		// leaves only the zone type to matter, as with the storage door.
		TriggerArea zone = Place<TriggerArea>("Zone", z => { z.ActionHUDBox = box; z.objectType = type; z.SceneIndex = scene; });
		// One step lets the new zone start before the trigger message reaches it.
		EngineLoop.Step();
		// Sending OnTriggerEnter with the player's own collider stands in for the player walking
		// in, and the step after it lets the zone react.
		zone.SendMessage("OnTriggerEnter", PlayerController.instance.GetComponent<Collider>());
		EngineLoop.Step();
	}

	static void StartShip()
	{
		// Wiping saved data first is what lets each fact assert totals from zero; the nickname is
		// checked later in dialogue text and as the name on the muster panel.
		PlayerProfile.ClearSavedData();
		PlayerProfile.Nickname = "Mya";
		Load("Game");
		Wait(1f);
	}

	/// <summary>
	/// The cabin dialogue box serves all speakers, so this is the line currently on screen.
	/// </summary>
	static string Said() { return DialogBox_Cabin.instance.txtDetails.Text; }

	/// <summary>
	/// Assertions compare against the localised text itself, so they hold whatever that text says.
	/// </summary>
	static string Text(string id) { return Localisation.instance.GetText(id); }

	static void Dial(string number)
	{
		// Presses one keypad button per character, so "116" clicks btnNumbers1, btnNumbers1 and
		// btnNumbers6 in that order.
		foreach (char c in number)
			Do("click btnNumbers" + c);
	}

	/// <summary>Walks to a cabin object and presses its action button.</summary>
	static void Use(Scene001ObjectType type)
	{
		// The object is named after its enum value, so the click path built next, such as
		// "CabinDoor/btnEnter", reaches its button.
		Walk(Place<Scene001_InteractiveObject>(type.ToString(), o => o.objectType = type));
		Do("click " + type + "/btnEnter", "wait 1");
	}

	static Scene002_InteractiveObject Alley(Scene002ObjectType type)
	{
		// Only places the object; callers keep the reference so the same door can be used several
		// times in one fact.
		return Place<Scene002_InteractiveObject>(type.ToString(), o => o.objectType = type);
	}

	/// <summary>Walks to an alleyway object and presses its action button.</summary>
	static void Use(Scene002_InteractiveObject obj)
	{
		// Alleyway objects sit in a scene-1 zone, and the longer wait leaves time for the toasts
		// and dialogue the door checks raise.
		Walk(obj, SharedSceneObjectType.LevelStartPoint, 1);
		Do("click " + obj.name + "/btnEnter", "wait 1.5");
	}

	/// <summary>Opens the inventory and presses a button of the slot's item popup.</summary>
	static void UseItem(int slot, string button = "btnEnter")
	{
		// Slots count from 0 in the order items were added; the wait lets the item popup open
		// before one of its buttons (btnEnter, btnLock or btnReturn) is pressed.
		Do("click IngameHUDMenu/btnInventory", "click btnInventory" + slot + "/btnInventory", "wait 0.2", "click PopupItemUsageBox/" + button, "wait 1");
	}

	static string Toast() { return UI_MessageBox_Text.instance.txtMessage.Text; }

	static ElevatorController PlaceElevator()
	{
		// The car's left door and the lower landing door get different opening offsets, so the
		// arrival check can tell which door moved where.
		ElevatorController car = Place<ElevatorController>("Car");
		car.doorLeft.OpeningPosition = Vector3.up;
		Place<Door>("Landing", d => { d.doorType = DoorType.ElevatorDoor; d.OpeningPosition = Vector3.right; });
		// Walking to the scene-5 car panel and pressing it leaves the elevator control box open
		// for the caller.
		Walk(Place<Scene006_InteractiveObject>("CarPanel", p => p.objectType = Scene006ObjectType.ElevatorPanel), SharedSceneObjectType.LevelStartPoint, 5);
		Do("click CarPanel/btnEnter");
		return car;
	}

	/// <summary>Walks to a muster station object and presses its action button.</summary>
	static void Use(Scene004ObjectType type)
	{
		// An object already named after the type is reused, so a second Use of the same type walks
		// to that object instead of placing another with the same name.
		GameObject placed = GameObject.Find(type.ToString());
		Walk(placed ? placed.GetComponent<HUDBox>() : Place<Scene004_InteractiveObject>(type.ToString(), o => o.objectType = type), SharedSceneObjectType.LevelStartPoint, 3);
		Do("click " + type + "/btnEnter", "wait 1");
	}

	static void Register(string name)
	{
		// Single throws unless exactly one registration row shows the given name, so a missing or
		// duplicated crew name fails the fact here.
		Input.Click(UI_MusterPanelBox.instance.GetComponentsInChildren<MusterRegistrationButton>().Single(r => r.txtName.Text == name).btnTogglePresent.gameObject);
		Wait(0.5f);
	}

	static Scene005_InteractiveObject Lifeboat()
	{
		// The boat gets a LifeBoat zone in scene 4, and the click path matches the object's name.
		Scene005_InteractiveObject boat = Place<Scene005_InteractiveObject>("LifeBoat01", o => o.objectType = Scene005ObjectType.LifeBoat01);
		Walk(boat, SharedSceneObjectType.LifeBoat, 4);
		Do("click LifeBoat01/btnEnter", "wait 1.5");
		return boat;
	}

	static void Turn(params string[] ticks)
	{
		// Ticks one box and then turns the page, so each name is ticked on the next page; five
		// names cover five pages.
		foreach (string tick in ticks)
			Do("click " + tick, "click btnNext");
	}

	/// <summary>
	/// Plays the cabin intro, then checks the running total after each pickup: 200 for reading the
	/// telephone list, 600 once the bottle and condom are tapped, and 800 after the keys.
	/// </summary>
	[Fact]
	public void CabinIntroDeskPhoneListBottleKeyAndDoor()
	{
		StartShip();
		Place<Scene001_ShipCabin>("Cabin");
		EnterDeskBox desk = Get<EnterDeskBox>();
		// The bottle and condom are hooked to the desk inside one build so the desk light can
		// reveal them; the storage room and key controllers are built alongside.
		SceneLoader.Build(() =>
		{
			SelectableObject bottle = SceneLoader.Add<SelectableObject>("Bottle");
			bottle.inventoryType = InventoryType.WaterBottle;
			desk.objBottle = bottle.gameObject;
			SelectableObject condom = SceneLoader.Add<SelectableObject>("Condom");
			condom.inventoryType = InventoryType.Condom;
			desk.objCondom = condom.gameObject;
			SceneLoader.Add<StorageRoomManager>();
			SceneLoader.Add<KeyController>();
			SceneLoader.Add<CheckKeyController>();
		});
		// The keys also carry an InventoryItemObject of type Key, which is what ends up in the
		// inventory.
		Scene001_InteractiveObject keys = Place<Scene001_InteractiveObject>("Keys", k => { k.objectType = Scene001ObjectType.Keys; k.gameObject.AddComponent<InventoryItemObject>().inventoryType = InventoryType.Key; });
		Wait(1f);
		Assert.True(Shown(DialogBox_Cabin.instance));
		// Two skips bring up the line that greets the player by nickname; the third closes the
		// intro.
		Do("click btnSkip", "wait 0.3", "click btnSkip", "wait 0.3");
		Assert.Contains("Mya", Said());
		Do("click btnSkip", "wait 1");
		Assert.False(Shown(DialogBox_Cabin.instance));

		Walk(desk);
		Do("click EnterDeskBox/btnEnter", "click btnDeskLight");
		Assert.True(desk.objTelephoneList.activeSelf && desk.objBottle.activeSelf);
		Do("click btnReadTelephoneList", "wait 1");
		TelephoneContactItem[] contacts = Get<TelephoneListMenu>().parentTransform.GetComponentsInChildren<TelephoneContactItem>();
		// The list holds nine contacts, and the electrician's number is the 116 that the next fact
		// dials.
		Assert.Equal(9, contacts.Length);
		Assert.Equal("116", contacts.Single(c => c.txtName.Text == "Electrician").txtContactNumber.Text);
		Assert.Equal(200, PlayerProfile.TotalScore);
		Do("tap Bottle", "tap Condom");
		// HasInInventory is used in two forms: with an item and a flag it yields a bool, and with
		// a type it yields something null-checked.
		Assert.True(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.WaterBottle), false));
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.Condom));
		Assert.Equal(600, PlayerProfile.TotalScore);

		Walk(keys, SharedSceneObjectType.OfficeKey);
		Do("click Keys/btnEnter", "wait 1");
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.Key));
		// Picking up the key hides the key object that KeyController holds.
		Assert.False(KeyController.instance.objKey.activeSelf);
		Assert.Equal(800, PlayerProfile.TotalScore);

		Use(Scene001ObjectType.CabinDoor);
		Assert.Equal(1, Get<SequenceManager>().Lvl001_OpenCabinDoor.PlayCount);
		Assert.Empty(EngineLoop.Errors);
	}

	/// <summary>
	/// Seeing the electric panel beforehand decides the reply: here the electrician answers and 500
	/// is scored, while the next fact, without the flag, gets the sleeping reply and no score.
	/// </summary>
	[Fact]
	public void Dialling116AfterSeeingThePanelReachesTheElectrician()
	{
		StartShip();
		PlayerProfile.ElectricPanelSeen = true;
		Use(Scene001ObjectType.Telephone);
		Assert.True(Shown(Get<TelephoneMenu>()));
		Dial("116");
		// The call takes time to connect, so the eight-second wait comes before the reply is read.
		Do("click btnCall", "wait 8");
		Assert.Equal(string.Format(Text("ID_Electrician_Dialog01"), "Mya"), Said());
		Assert.Equal(500, PlayerProfile.TotalScore);
		Do("click btnSkip", "wait 0.3", "click btnSkip");
		Assert.Equal(1, Get<SequenceManager>().Lvl001_CallElectrician.PlayCount);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void OtherNumbersCannotBeConnectedAndDeleteClearEditTheNumber()
	{
		StartShip();
		Use(Scene001ObjectType.Telephone);
		TelephoneMenu menu = Get<TelephoneMenu>();
		// Delete removes only the last digit, turning "12" into "1", while Clear empties the
		// field.
		Dial("12");
		Do("click btnDelete");
		Assert.Equal("1", menu.inputNumber.text);
		Do("click btnClear");
		Assert.Equal("", menu.inputNumber.text);
		Dial("104");
		// A number other than 116 ends in a toast instead of a dialogue.
		Do("click btnCall", "wait 6.5");
		Assert.Equal(Text("ID_NumberCannotBeConnected"), Toast());
		// The extra wait lets the toast close before the phone is used again.
		Do("wait 1");
		Use(Scene001ObjectType.Telephone);
		Dial("116");
		Do("click btnCall", "wait 8");
		Assert.Equal(Text("ID_Electrician_Sleep"), Said());
		Assert.Equal(0, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void ShelfOpensTheProceduresWhosePage2GivesTheEntryPermit()
	{
		// Opening the first book alone brings the total to 400.
		StartShip();
		Use(Scene001ObjectType.Shelf);
		Assert.True(Shown(Get<BookshelfMenu>()));
		Do("click btnBook01", "wait 1");
		BookDetailsMenu book = Get<BookDetailsMenu>();
		Assert.True(Shown(book));
		Assert.Equal(400, PlayerProfile.TotalScore);
		// Two Next clicks leave the page status at "2/ 10", where Collect hands over the entry
		// permit form.
		Do("click btnNext", "click btnNext", "click btnCollect", "wait 0.5");
		Assert.Equal("2/ 10", book.txtPageStatus.Text);
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.EntryPermitForm));
		Assert.Equal(Text("ID_EntryPermitFormCollected"), Said());
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void NearMissFormOpensAfterTheOilIsCleanedAndTakesOnlySpillOnTheAftDeck()
	{
		StartShip();
		NearMissFormMenu form = Get<NearMissFormMenu>();
		Use(Scene001ObjectType.Shelf);
		Do("click btnBook01", "wait 1", "click btnNext", "click btnNext", "click btnNext", "click btnCollect", "wait 0.5");
		Assert.Equal(Text("ID_NearMissReport_WrongPlace"), Said());
		Do("click btnSkip");
		PlayerProfile.LeakedOilCleaned = true;
		Do("click btnCollect", "wait 1");
		Assert.True(Shown(form));
		// Submitting with only the aft deck ticked is wrong, leaving 300 and writing the quoted
		// analytics ID; ticking the spill too and submitting again raises the total by 500 to 800.
		Do("click ToggleAftDeck", "click btnSubmit", "wait 0.5");
		Assert.Equal(Text("ID_NearMissReport_Wrong"), Said());
		Assert.Equal(300, PlayerProfile.TotalScore);
		Assert.Contains("\"ID_DA_Wrong_NearMissForm\"", PlayerProfile.DetailedAnalytics);
		Do("click btnSkip", "click ToggleSpill", "click btnSubmit", "wait 0.5");
		Assert.Equal(Text("ID_NearMissReport_Filled"), Said());
		Assert.True(PlayerProfile.NearMissReportFormFilled);
		Assert.Equal(800, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void CalibrationRecordsOnCertificatesPage12ScoreOnlyWithAGasDetector()
	{
		StartShip();
		Use(Scene001ObjectType.Shelf);
		Do("click btnBook04", "wait 1");
		for (int i = 0; i < 12; i++)
			Do("click btnNext");
		Assert.Equal(400, PlayerProfile.TotalScore);
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.GasDetector, 2));
		// Stepping back and forward again re-enters the page with the detector held, which adds
		// 500 for 900.
		Do("click btnPrevious", "click btnNext", "wait 0.5");
		Assert.Equal(900, PlayerProfile.TotalScore);
		Assert.Equal(Text("ID_CalibrationRecords_Checked"), Said());
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void MagazineReportedOnPage5ScoresAndHidesIt()
	{
		// The eighth book is turned one page and then a box is ticked on each of five pages; the
		// report scores 900 in all and hides the magazine object.
		StartShip();
		PlaybunnyBookController magazine = Place<PlaybunnyBookController>("Magazine");
		Use(Scene001ObjectType.Shelf);
		Do("click btnBook08", "wait 1", "click btnNext");
		Turn("pg01_chkBox_02", "pg02_chkBox_01", "pg03_chkBox_01", "pg04_chkBox_01", "pg05_chkBox_01");
		Do("wait 1");
		Assert.Equal(Text("ID_PornReported"), Said());
		Assert.True(PlayerProfile.PornReportedToCaptain);
		Assert.Equal(900, PlayerProfile.TotalScore);
		Assert.False(magazine.gameObject.activeSelf);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void LockedDoorsAndTheStorageRoomOpenedWithTheKeyWhereTheLadderGoesUp()
	{
		// The key is added first and the ladder second, which puts them in slots 0 and 1 for the
		// two UseItem calls.
		StartShip();
		LadderController ladder = Place<LadderController>("Ladder");
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.Key));
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.Ladder, 2));
		Use(Alley(Scene002ObjectType.Door01));
		Assert.Equal(Text("ID_DoorIsLocked"), Toast());
		Assert.Equal(Text("ID_Scene002_Dialog01"), Said());
		Do("click btnSkip", "wait 0.3", "click btnSkip");
		// The storage door zone has no HUD box; using the key while inside it opens the door.
		Walk(null, SharedSceneObjectType.StorageDoor, 1);
		UseItem(0);
		Assert.Equal(Text("ID_DoorOpenedWithKeys"), Toast());
		Assert.Equal(1, Get<SequenceManager>().Lvl002_GoToStoreRoom.PlayCount);
		// Using the ladder in the scene-2 zone shows the ladder and sets LadderUsed.
		Walk(null, SharedSceneObjectType.LevelStartPoint, 2);
		UseItem(1);
		Assert.True(ladder.objLadder.activeSelf);
		Assert.True(PlayerProfile.LadderUsed);
		Assert.Equal(700, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void MusterDoorNeedsTheStorageRoomLockedAndTheKeyReturned()
	{
		StartShip();
		KeyController keys = Place<KeyController>("Keys");
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.Key));
		Scene002_InteractiveObject door = Alley(Scene002ObjectType.Door03);
		Use(door);
		Assert.Equal(Text("ID_DoorLock_Wrong"), Said());
		Do("click btnSkip");
		// The key's popup offers btnLock, which sets the storage-room flag without taking the key
		// away, as the next refusal shows.
		UseItem(0, "btnLock");
		Assert.True(GlobalVariables.bStorageRoomLocked);
		Use(door);
		Assert.Equal(Text("ID_KeyForgotToReturn"), Said());
		// The total is 100 at the point where the forgotten key is named.
		Assert.Equal(100, PlayerProfile.TotalScore);
		Do("click btnSkip");
		UseItem(0, "btnReturn");
		Assert.True(keys.objKey.activeSelf);
		Use(door);
		Assert.Equal(1, Get<SequenceManager>().Lvl002_GotoMusterStation.PlayCount);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void ElevatorDoorWarnsWhileTheSystemIsBrokenShocksUntilTheElevatorIsFixed()
	{
		StartShip();
		Place<ElectricShockController>("Shock");
		GlobalVariables.bStorageRoomLocked = true;
		Scene002_InteractiveObject door = Alley(Scene002ObjectType.ElevatorDoor);
		Use(door);
		Assert.Equal(Text("ID_Scene002_Dialog04"), Said());
		Assert.Equal(-300, PlayerProfile.TotalScore);
		Do("click btnSkip", "click btnSkip");
		PlayerProfile.ElectricPanelFixed = true;
		Use(door);
		Assert.Equal(Text("ID_Scene002_Dialog08"), Said());
		Assert.Equal(4, PlayerProfile.HealthPoints);
		Do("click btnSkip");
		Use(door);
		Assert.Equal(-1100, PlayerProfile.TotalScore);
		Do("click btnSkip");
		// The fourth use rides the broken elevator down once and clears ElectricPanelFixed; with
		// ElevatorFixed set, the next use calls the elevator.
		Use(door);
		Assert.Equal(1, Get<SequenceManager>().Lvl002_GoDownBrokenElevator.PlayCount);
		Assert.False(PlayerProfile.ElectricPanelFixed);
		PlayerProfile.ElevatorFixed = true;
		Use(door);
		Assert.Equal(1, Get<SequenceManager>().Lvl002_CallElevator.PlayCount);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void FireAlarmScoresDuringTheSmokeDrillAndCostsComplianceOutsideIt()
	{
		StartShip();
		Use(Alley(Scene002ObjectType.FireAlarm));
		Do("wait 2");
		Assert.Equal(Text("ID_AlarmDialog_Failed"), Said());
		Do("click btnSkip");
		Assert.Equal(-500, PlayerProfile.TotalScore);
		Assert.Equal(0, PlayerProfile.CompliancePoints);
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
		StartShip();
		GlobalVariables.bSmokeDrillStarted = true;
		Use(Alley(Scene002ObjectType.FireAlarm));
		Assert.Equal(Text("ID_AlarmDialog_Succeed"), Said());
		Assert.True(GlobalVariables.bFireAlarmStarted);
		Assert.Equal(500, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void DraggedWiresAndFusesAndSwitchedBreakersFixThePanelAfterAShockAndARefusedFuse()
	{
		// The wires are marked unconnected before the scene loads, so the panel starts with all of
		// them loose.
		PlayerProfile.ClearSavedData();
		PlayerProfile.WireBlue = PlayerProfile.WireGreen = PlayerProfile.WireRed = PlayerProfile.WireYellow = false;
		Load("Game");
		Wait(1f);
		ElectricPanelCover cover = Place<ElectricPanelCover>("Cover");
		Scene002_InteractiveObject panel = Alley(Scene002ObjectType.ElevatorPanel);
		// Only walking into the panel zone marks the panel as seen, before any button is pressed.
		Walk(panel, SharedSceneObjectType.ElevatorPanel, 1);
		Assert.True(PlayerProfile.ElectricPanelSeen);
		Do("click ElevatorPanel/btnEnter", "wait 1");
		Assert.True(Shown(Get<ElectricPanelMenu>()));
		// a wire dropped on the bare panel, then a fuse dropped on a wire end: no connection tried
		Do("drag Wire_Red_1 ElectricPanelMenu", "drag Fuse_Small Wire_Blue_2", "wait 0.5");
		// Neither drop connects anything, so the total stays at 0.
		Assert.Equal(0, PlayerProfile.TotalScore);
		// Joining ends of different colours shocks the player: 200 lost, health 4 and the electric
		// particles playing.
		Do("drag Wire_Red_1 Wire_Blue_2");
		Assert.Equal(-200, PlayerProfile.TotalScore);
		Assert.Equal(4, PlayerProfile.HealthPoints);
		Assert.True(Get<ElectricPanelMenu>().particleElectric01.isPlaying);
		// The small fuse is refused in a big slot, so neither fuse flag turns on.
		Do("drag Fuse_Small Slot_Fuse_Big_01", "wait 0.5");
		Assert.False(PlayerProfile.FuseBig01On || PlayerProfile.FuseSmallOn);
		Do("click Breaker_Blue", "click Breaker_Brown", "click Breaker_Orange");
		Assert.True(PlayerProfile.BreakerBlueOn && PlayerProfile.BreakerBrownOn && PlayerProfile.BreakerOrangeOn);
		Do("drag Fuse_Small Slot_Fuse_Small", "drag Fuse_Big_01 Slot_Fuse_Big_01", "drag Fuse_Big_02 Slot_Fuse_Big_02");
		Do("drag Wire_Red_1 Wire_Red_2", "drag Wire_Blue_1 Wire_Blue_2", "drag Wire_Yellow_1 Wire_Yellow_2", "drag Wire_White_1 Wire_White_2", "wait 0.5");
		// The fourth pair dragged is White, yet the flag expected afterwards is WireGreen.
		Assert.True(PlayerProfile.WireRed && PlayerProfile.WireBlue && PlayerProfile.WireYellow && PlayerProfile.WireGreen);
		Assert.Equal(Text("ID_AllWires_Connected"), Said());
		Assert.True(PlayerProfile.ElectricPanelFixed);
		Assert.False(cover.objParticle.activeSelf);

		Do("click btnSkip");
		Animator fixing = null;
		// The electrician is built with an Animator and Rigidbody, plus a transform tagged as the
		// panel's fix point.
		SceneLoader.Build(() =>
		{
			SceneLoader.Add<Transform>("FixPoint").tag = "ElectricalPanelFixPoint";
			Electrician electrician = SceneLoader.Add<Electrician>();
			fixing = electrician.gameObject.AddComponent<Animator>();
			electrician.gameObject.AddComponent<Rigidbody>();
		});
		Wait(1f);
		// One second in, the fixing flag is still off; five seconds later the fixed flag is on,
		// fixing is off and the electrician speaks.
		Assert.False(fixing.GetBool("bFixing"));
		Wait(5f);
		Assert.Equal(Text("ID_Electrician_Dialog04"), Said());
		Assert.True(fixing.GetBool("bFixed") && !fixing.GetBool("bFixing"));
		Do("click btnSkip", "wait 1");
		Assert.True(PlayerProfile.ElevatorFixed);
		// After the dialogue the elevator counts as fixed and no Electrician is left to Get.
		Assert.Null(Get<Electrician>());
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void ElevatorControlBoxSendsTheCarToTheDeckAndOpensTheDoors()
	{
		StartShip();
		ElevatorController car = PlaceElevator();
		// A second landing door for level 1 is placed only to check that it stays shut when the
		// car goes to level 0.
		Door upper = Place<Door>("UpperLanding", d => { d.doorType = DoorType.ElevatorDoor; d.ElevatorIndex = 1; d.OpeningPosition = Vector3.right; });
		Assert.True(Shown(ElevatorControlBox.instance));
		Do("click btnLevel00", "wait 1");
		Assert.False(Shown(ElevatorControlBox.instance));
		Assert.Equal(1, Get<SequenceManager>().Lvl006_GoToLvl00.PlayCount);
		// During the ride the player is parented to the elevator; after arrival it is unparented
		// and the level is 0.
		Assert.Equal(PlayerController.instance.Elevator, PlayerController.instance.transform.parent);
		Do("wait 2.5");
		// After the ride the car is at height -8, and the car door and the lower landing door have
		// moved to their opening offsets.
		Assert.Equal(-8f, car.transform.position.y);
		Assert.Equal(Vector3.up, car.doorLeft.transform.localPosition);
		Assert.Equal(Vector3.right, GameObject.Find("Landing").transform.localPosition);
		Assert.Equal(Vector3.zero, upper.transform.localPosition);
		Assert.Null(PlayerController.instance.transform.parent);
		Assert.Equal(0, GlobalVariables.curElevatorLevel);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void PressingTheElevatorDuringAPendingSmokeDrillIsFatal()
	{
		StartShip();
		SmokeController_Elevator smoke = Place<SmokeController_Elevator>("Smoke");
		GlobalVariables.bSmokeDrillStarted = true;
		PlaceElevator();
		Do("click btnLevel00", "wait 1.5");
		Assert.Equal(Text("ID_ElevatorAlarm"), Said());
		Assert.True(smoke.particleSystem.isPlaying);
		Assert.Equal(0, Get<SequenceManager>().Lvl006_GoToLvl00.PlayCount);
		Do("click btnSkip");
		Assert.Equal(-500, PlayerProfile.TotalScore);
		Assert.Equal(1, PlayerProfile.NumTimeDeath);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void MusterRegistrationDuringTheDrillOpensTheWayToTheLifeboats()
	{
		StartShip();
		GlobalVariables.bRandomDrillStarted = true;
		Use(Scene004ObjectType.GoToLifeboatStation);
		Assert.Equal(Text("ID_DoorIsLocked"), Toast());
		Use(Scene004ObjectType.MusterCard);
		Assert.True(Shown(UI_MusterPanelBox.instance));
		Assert.Equal(5, UI_MusterPanelBox.instance.GetComponentsInChildren<MusterRegistrationButton>().Length);
		Register("Mya");
		Assert.True(GlobalVariables.bRandomDrillMusterCompleted);
		Use(Scene004ObjectType.ViewMusterInfo);
		Assert.True(Shown(UI_MusterPanelInfoBox.instance));
		Use(Scene004ObjectType.GoToLifeboatStation);
		Assert.Equal(1, Get<SequenceManager>().Lvl004_GotoLifeboatStation.PlayCount);
		Use(Scene004ObjectType.ExitToAlleyway);
		Assert.Equal(1, Get<SequenceManager>().Lvl004_GoBackToAlleyway.PlayCount);
		// Nothing along this path scores, so the total stays at 0.
		Assert.Equal(0, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void WrongMusterNamesWarnFirstThenCostAndRegisteringOutsideADrillIsWrong()
	{
		StartShip();
		Use(Scene004ObjectType.MusterCard);
		Register("Kyaw Thu");
		Assert.Equal(Text("ID_Warning_MusterPanel_01"), Said());
		Do("click btnSkip", "wait 0.3", "click btnSkip", "wait 0.5");
		Assert.Equal(4, PlayerProfile.CompliancePoints);
		Assert.False(Shown(UI_MusterPanelBox.instance));
		Use(Scene004ObjectType.MusterCard);
		Register("Kyaw Thu");
		Assert.Equal(-200, PlayerProfile.TotalScore);
		Do("click btnSkip", "wait 0.5");
		Assert.Equal(2, PlayerProfile.CompliancePoints);
		Use(Scene004ObjectType.MusterCard);
		Register("Mya");
		Assert.Equal(Text("ID_Warning_MusterPanel_03"), Said());
		Assert.Equal(-500, PlayerProfile.TotalScore);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void ARepeatedWrongMusterNameTakingTheLastPointCountsOneComplianceFailure()
	{
		// Compliance starts at 1 with the warning already used, so a wrong name takes it to -1,
		// the same drop of 2 as in the fact above, and counts one failure.
		StartShip();
		PlayerProfile.MusterPanelWrongNameEntered = true;
		PlayerProfile.CompliancePoints = 1;
		Use(Scene004ObjectType.MusterCard);
		Register("Kyaw Thu");
		Do("click btnSkip", "wait 0.5");
		Assert.Equal(-1, PlayerProfile.CompliancePoints);
		Assert.Equal(1, PlayerProfile.NumTimeComplianceFailed);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void LeavingTheMusterStationWithTheDrillItemsCostsAndKeepsThePlayerThere()
	{
		StartShip();
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.LifeJacket, 3));
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.EPIRB, 4));
		// Leaving while holding the lifejacket and EPIRB costs 400 and blocks the return sequence.
		Use(Scene004ObjectType.ExitToAlleyway);
		Assert.Equal(Text("ID_Lifejacket_ForgotReturn"), Said());
		Assert.Equal(-400, PlayerProfile.TotalScore);
		Assert.Equal(0, Get<SequenceManager>().Lvl004_GoBackToAlleyway.PlayCount);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void RandomDrillRingsTheAlarmAndEndsAtTheLifeboatWithTheDrillItems()
	{
		StartShip();
		// Entering the random drill point starts the drill box, its alarm sound and the fire alarm
		// particles together.
		Walk(UI_ShipDrillBox.instance, SharedSceneObjectType.RandonDrillPoint, 1);
		Assert.True(Shown(UI_ShipDrillBox.instance));
		Assert.True(Get<AlarmManager>().audioRandomDrillAlarm.isPlaying);
		Assert.True(FireAlarmParticleController.instance.particleSystem.isPlaying);
		Use(Scene004ObjectType.MusterCard);
		Register("Mya");
		Use(Scene004ObjectType.GoToLifeboatStation);
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.LifeJacket, 3));
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.EPIRB, 4));
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.WaterBottle, 4));
		// The lifejacket was added first, so slot 0 puts it on.
		UseItem(0);
		Assert.True(PlayerProfile.LifejacketOn);
		Lifeboat();
		Assert.Equal(1, Get<SequenceManager>().Lvl005_StartDrill.PlayCount);
		Assert.Equal(500, PlayerProfile.TotalScore);
		// Six seconds after the drill starts at the boat it succeeds, stopping the alarm and
		// hiding the drill box; the particles stop only once the dialogue is skipped.
		Wait(6f);
		Assert.Equal(Text("ID_RandomDrill_Succeed"), Said());
		Assert.True(PlayerProfile.RandomDrillCompleted);
		Assert.False(Get<AlarmManager>().audioRandomDrillAlarm.isPlaying || Shown(UI_ShipDrillBox.instance));
		Do("click btnSkip");
		Assert.False(FireAlarmParticleController.instance.particleSystem.isPlaying);
		// Walking into the drill point again after completion does not start a new drill.
		Walk(UI_ShipDrillBox.instance, SharedSceneObjectType.RandonDrillPoint, 1);
		Assert.False(GlobalVariables.bRandomDrillStarted);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void LifeboatDrillNamesEachMissingItemAndCosts200ForEach()
	{
		StartShip();
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.EPIRB, 4));
		Lifeboat();
		Assert.Equal(Text("ID_Lifejacket_Missing"), Said());
		Do("click btnSkip", "wait 0.5");
		Assert.Equal(Text("ID_WaterBottle_Missing"), Said());
		Assert.Equal(-400, PlayerProfile.TotalScore);
		Assert.Equal(0, Get<SequenceManager>().Lvl005_StartDrill.PlayCount);
		Assert.Empty(EngineLoop.Errors);
	}
}
