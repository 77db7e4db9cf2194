/// <summary>
/// Kinds of ship door, with one value per door class.
/// </summary>
public enum DoorType
{
	AccomadationDoor,
	ElevatorDoor,
	FireDoor,
	StorageDoor,
	WaterTightDoor,
	FreezerDoor
}
