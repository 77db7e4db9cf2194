/// <summary>
/// Max stands for an icon name that does not parse; no icon sprites are set by name.
/// </summary>
public enum IconType
{
	Max
}
