/// <summary>
/// None means no override. Saved by name, so names must not change.
/// </summary>
public enum ELanguage
{
	None = 0,
	English,
	Myanmar,
	Chinese,
	Japanese,
	Korean,
	French,
	Russian,
	Spanish
}
