/// <summary>
/// One enum per scene number from 001 to 016, each counting from 0 in the order written, so a value
/// only has meaning together with its enum.
/// </summary>
public enum SequenceScene001Type
{
	OpenCabinDoor,
	CallElectrician
}

public enum SequenceScene002Type
{
	GoBackToCabin,
	GoToStoreRoom,
	GotoMusterStation,
	CallElevator,
	GoDownBrokenElevator
}

public enum SequenceScene003Type
{
	GoBackToAlleyway
}

public enum SequenceScene004Type
{
	GoBackToAlleyway,
	GotoLifeboatStation
}

public enum SequenceScene005Type
{
	GoBackToMusterStation,
	StartDrill
}

public enum SequenceScene006Type
{
	/// <summary>
	/// GoToLvl00 to GoToLvl02 are 0 to 2 and GoBackToAlleywayLvl00 to Lvl02 are 3 to 5, so each
	/// return value is its level's value plus 3.
	/// </summary>
	GoToLvl00,
	GoToLvl01,
	GoToLvl02,
	GoBackToAlleywayLvl00,
	GoBackToAlleywayLvl01,
	GoBackToAlleywayLvl02,
	AlarmAndDead
}

public enum SequenceScene007Type
{
	/// <summary>
	/// CallElevator is 0 here and in SequenceScene010Type, but 3 in SequenceScene002Type.
	/// </summary>
	CallElevator,
	GoToLvl03,
	GoDownStairs,
	UseFireExtinguisher
}

public enum SequenceScene008Type
{
	GoBacktoLvl02,
	GoToMasterCabin
}

public enum SequenceScene009Type
{
	GoBacktoLvl03
}

public enum SequenceScene010Type
{
	CallElevator,
	GoToEngineRoom,
	GoToFreezerRoom,
	GoToMainDeck
}

public enum SequenceScene011Type
{
	GoBackToAlleyway,
	GoToControlRoom,
	PlayerGoToPlatform
}

public enum SequenceScene012Type
{
	GoBackToEngineRoom,
	EnterControlPanel
}

public enum SequenceScene013Type
{
	GoBackToAlleyway
}

public enum SequenceScene014Type
{
	GoToBallastTank
}

public enum SequenceScene015Type
{
	GoBackToAlleyway
}

public enum SequenceScene016Type
{
	GoBackToAftDeck
}
