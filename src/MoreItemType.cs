/// <summary>
/// Six item kinds, numbered 0 for General up to 5 for About.
/// </summary>
public enum MoreItemType
{
	General,
	Login,
	Rankings,
	Gifts,
	Profile,
	About
}
