/// <summary>
/// Kinds of objects in the world the player can tap.
/// </summary>
public enum ClickableObjectType
{
	Desklight,
	PhonesList,
	Bottle,
	Key,
	Telephone,
	BookShelf,
	Door
}
