/// <summary>
/// Wire colours, plus the fuse and breaker items of the electrical panel.
/// </summary>
public enum WireType
{
	Blue,
	Red,
	Yellow,
	White
}

public enum ElectricalPanelItemType
{
	Fuse_Small,
	Fuse_Big_01,
	Fuse_Big_02,
	Breaker_Blue,
	Breaker_Brown,
	Breaker_Orange
}
