/// <summary>
/// SharedSceneObjectType is a single list of 24 objects, while each SceneNNNObjectType lists one
/// scene's objects; every enum counts from 0 in the order written, so the same name can carry
/// different values in different enums, and a value only means something together with its enum.
/// </summary>
public enum SharedSceneObjectType
{
	LevelStartPoint,
	StorageDoor,
	ElevatorPanel,
	RandonDrillPoint,
	LifeBoat,
	AlcoholBottle,
	BallastTankOpen,
	BallastTankClose,
	LeakedOil,
	LeakedOilInfo,
	NearMissInfo,
	SmokeDoor,
	GangwayLadder,
	GangwayNet,
	OfficeKey,
	ChiefEngineer,
	CEControlRoom,
	Inspector,
	KeyCheckPoint,
	MooringStation,
	WasteBin_Black,
	WasteBin_Blue,
	WasteBin_Red,
	WasteBin_Yellow
}

/// <summary>
/// Null is 0: (int)Null is the scene index of items that belong to no scene object.
/// </summary>
public enum Scene001ObjectType
{
	Null = 0,
	CabinDoor,
	Telephone,
	Shelf,
	Keys
}

public enum Scene002ObjectType
{
	/// <summary>
	/// CabinDoor is 0 here but 1 in Scene001ObjectType, where Null comes first.
	/// </summary>
	CabinDoor,
	Door01,
	Door02,
	Door03,
	ElevatorDoor,
	ElevatorPanel,
	FireAlarm
}

public enum Scene003ObjectType
{
	ExitToAlleyway
}

public enum Scene004ObjectType
{
	ExitToAlleyway,
	GoToLifeboatStation,
	MusterCard,
	ViewMusterInfo
}

public enum Scene005ObjectType
{
	ExitToAlleyway,
	LifeBoat01
}

public enum Scene006ObjectType
{
	ExitToAlleyway,
	ElevatorPanel
}

public enum Scene007ObjectType
{
	ElevatorDoor,
	StairRoom,
	Door01,
	Door02,
	Door03
}

public enum Scene008ObjectType
{
	Stair,
	Inspector,
	MasterDoor
}

public enum Scene009ObjectType
{
	MasterDoor,
	Captain,
	AlcoholBottle
}

public enum Scene010ObjectType
{
	MainDeckDoor,
	EngineRoom,
	FreezerAlarm,
	FreezerRoom,
	ElevatorDoor
}

public enum Scene011ObjectType
{
	enterAlleyway,
	TalkToCE,
	GoToControlRoom,
	GoUp,
	StairLeft,
	StairRight
}

public enum Scene012ObjectType
{
	enterEngineRoom,
	TalkToCE,
	EnterControlPanel,
	ExitControlPanel
}

public enum Scene013ObjectType
{
	enterAlleyway
}

public enum Scene014ObjectType
{
	/// <summary>
	/// These names match SharedSceneObjectType but the values do not: WasteBin_Black is 3 here and
	/// 20 there, MooringStation 7 here and 19 there.
	/// </summary>
	LeakedOil,
	BallastTank_Open,
	BallastTank_Close,
	WasteBin_Black,
	WasteBin_Blue,
	WasteBin_Red,
	WasteBin_Yellow,
	MooringStation
}

public enum Scene015ObjectType
{
	DoorGoBackToAlleyway,
	GangwayStairs,
	/// <summary>
	/// GangwayNet is 2 here but 13 in SharedSceneObjectType.
	/// </summary>
	GangwayNet
}

public enum Scene016ObjectType
{
	DoorGoBackToAftDeck
}
