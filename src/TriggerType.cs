/// <summary>
/// Its one member, None, is also the default value 0.
/// </summary>
public enum TriggerType
{
	None
}
