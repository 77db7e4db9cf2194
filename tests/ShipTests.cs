using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShipTests : GameTest
{
	static T Place<T>(string name, Action<T> set = null) where T : Component
	{
		T c = null;
		SceneLoader.Build(() => { c = SceneLoader.Add<T>(name); if (set != null) set(c); });
		return c;
	}

	/// <summary>The player walks into a zone that shows box.</summary>
	static void Walk(HUDBox box, SharedSceneObjectType type = SharedSceneObjectType.LevelStartPoint, int scene = 0)
	{
		TriggerArea zone = Place<TriggerArea>("Zone", z => { z.ActionHUDBox = box; z.objectType = type; z.SceneIndex = scene; });
		EngineLoop.Step();
		zone.SendMessage("OnTriggerEnter", PlayerController.instance.GetComponent<Collider>());
		EngineLoop.Step();
	}

	static void StartShip()
	{
		PlayerProfile.ClearSavedData();
		PlayerProfile.Nickname = "Mya";
		Load("Game");
	}

	static string Said() { return DialogBox_Cabin.instance.txtDetails.Text; }

	static string Text(string id) { return Localisation.instance.GetText(id); }

	static void Dial(string number)
	{
		foreach (char c in number)
			Do("click btnNumbers" + c);
	}

	/// <summary>Walks to a cabin object and presses its action button.</summary>
	static void Use(Scene001ObjectType type)
	{
		Walk(Place<Scene001_InteractiveObject>(type.ToString(), o => o.objectType = type));
		Do("click " + type + "/btnEnter", "wait 1");
	}

	static Scene002_InteractiveObject Alley(Scene002ObjectType type)
	{
		return Place<Scene002_InteractiveObject>(type.ToString(), o => o.objectType = type);
	}

	/// <summary>Walks to an alleyway object and presses its action button.</summary>
	static void Use(Scene002_InteractiveObject obj)
	{
		Walk(obj, SharedSceneObjectType.LevelStartPoint, 1);
		Do("click " + obj.name + "/btnEnter", "wait 1.5");
	}

	/// <summary>Opens the inventory and presses a button of the slot's item popup.</summary>
	static void UseItem(int slot, string button = "btnEnter")
	{
		Do("click IngameHUDMenu/btnInventory", "click btnInventory" + slot + "/btnInventory", "click PopupItemUsageBox/" + button, "wait 1");
	}

	static string Toast() { return UI_MessageBox_Text.instance.txtMessage.Text; }

	static void Turn(params string[] ticks)
	{
		foreach (string tick in ticks)
			Do("click " + tick, "click btnNext");
	}

	[Fact]
	public void CabinIntroDeskPhoneListBottleKeyAndDoor()
	{
		StartShip();
		Place<Scene001_ShipCabin>("Cabin");
		EnterDeskBox desk = Get<EnterDeskBox>();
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
		Scene001_InteractiveObject keys = Place<Scene001_InteractiveObject>("Keys", k => { k.objectType = Scene001ObjectType.Keys; k.gameObject.AddComponent<InventoryItemObject>().inventoryType = InventoryType.Key; });
		Wait(1f);
		Assert.True(Shown(DialogBox_Cabin.instance));
		Do("click btnSkip", "wait 0.3", "click btnSkip", "wait 0.3");
		Assert.Contains("Mya", Said());
		Do("click btnSkip", "wait 1");
		Assert.False(Shown(DialogBox_Cabin.instance));

		Walk(desk);
		Do("click EnterDeskBox/btnEnter", "click btnDeskLight");
		Assert.True(desk.objTelephoneList.activeSelf && desk.objBottle.activeSelf);
		Do("click btnReadTelephoneList", "wait 1");
		TelephoneContactItem[] contacts = Get<TelephoneListMenu>().parentTransform.GetComponentsInChildren<TelephoneContactItem>();
		Assert.Equal(9, contacts.Length);
		Assert.Equal("116", contacts.Single(c => c.txtName.Text == "Electrician").txtContactNumber.Text);
		Assert.Equal(200, PlayerProfile.TotalScore);
		Do("tap Bottle", "tap Condom");
		Assert.True(InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.WaterBottle), false));
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.Condom));
		Assert.Equal(600, PlayerProfile.TotalScore);

		Walk(keys, SharedSceneObjectType.OfficeKey);
		Do("click Keys/btnEnter", "wait 1");
		Assert.NotNull(InventoryManager.instance.HasInInventory(InventoryType.Key));
		Assert.False(KeyController.instance.objKey.activeSelf);
		Assert.Equal(800, PlayerProfile.TotalScore);

		Use(Scene001ObjectType.CabinDoor);
		Assert.Equal(1, Get<SequenceManager>().Lvl001_OpenCabinDoor.PlayCount);
		foreach (var e in EngineLoop.Errors) Console.WriteLine("ERR " + e);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void Dialling116AfterSeeingThePanelReachesTheElectrician()
	{
		StartShip();
		PlayerProfile.ElectricPanelSeen = true;
		Use(Scene001ObjectType.Telephone);
		Assert.True(Shown(Get<TelephoneMenu>()));
		Dial("116");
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
		Dial("12");
		Do("click btnDelete");
		Assert.Equal("1", menu.inputNumber.text);
		Do("click btnClear");
		Assert.Equal("", menu.inputNumber.text);
		Dial("104");
		Do("click btnCall", "wait 6.5");
		Assert.Equal(Text("ID_NumberCannotBeConnected"), UI_MessageBox_Text.instance.txtMessage.Text);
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
		StartShip();
		Use(Scene001ObjectType.Shelf);
		Assert.True(Shown(Get<BookshelfMenu>()));
		Do("click btnBook01", "wait 1");
		BookDetailsMenu book = Get<BookDetailsMenu>();
		Assert.True(Shown(book));
		Assert.Equal(400, PlayerProfile.TotalScore);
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
		SceneLoader.Build(() =>
		{
			foreach (string name in new[] { "ToggleFire", "ToggleSpill" })
				SceneLoader.Add<Toggle>(name, form.groupWhat.transform).group = form.groupWhat;
			foreach (string name in new[] { "ToggleBridge", "ToggleAftDeck" })
				SceneLoader.Add<Toggle>(name, form.groupWhere.transform).group = form.groupWhere;
		});
		Use(Scene001ObjectType.Shelf);
		Do("click btnBook01", "wait 1", "click btnNext", "click btnNext", "click btnNext", "click btnCollect", "wait 0.5");
		Assert.Equal(Text("ID_NearMissReport_WrongPlace"), Said());
		Do("click btnSkip");
		PlayerProfile.LeakedOilCleaned = true;
		Do("click btnCollect", "wait 1");
		Assert.True(Shown(form));
		Do("click ToggleFire", "click ToggleAftDeck", "click btnSubmit", "wait 0.5");
		Assert.Equal(Text("ID_NearMissReport_Wrong"), Said());
		Assert.Equal(300, PlayerProfile.TotalScore);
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
		Do("click btnPrevious", "click btnNext", "wait 0.5");
		Assert.Equal(900, PlayerProfile.TotalScore);
		Assert.Equal(Text("ID_CalibrationRecords_Checked"), Said());
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void MagazineReportedOnPage5ScoresAndHidesIt()
	{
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
		StartShip();
		LadderController ladder = Place<LadderController>("Ladder");
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.Key));
		InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.Ladder, 2));
		Use(Alley(Scene002ObjectType.Door01));
		Assert.Equal(Text("ID_DoorIsLocked"), Toast());
		Assert.Equal(Text("ID_Scene002_Dialog01"), Said());
		Do("click btnSkip", "wait 0.3", "click btnSkip");
		Walk(null, SharedSceneObjectType.StorageDoor, 2);
		UseItem(0);
		Assert.Equal(Text("ID_DoorOpenedWithKeys"), Toast());
		Assert.Equal(1, Get<SequenceManager>().Lvl002_GoToStoreRoom.PlayCount);
		GlobalVariables.bShowDebug = true;
		UseItem(1);
		GlobalVariables.bShowDebug = false;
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
		UseItem(0, "btnLock");
		Assert.True(GlobalVariables.bStorageRoomLocked);
		Use(door);
		Assert.Equal(Text("ID_KeyForgotToReturn"), Said());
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
		Scene002_InteractiveObject alarm = Alley(Scene002ObjectType.FireAlarm);
		Use(alarm);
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
}
