/// <summary>
/// It declares no members, so its only value, the default 0, has no name.
/// </summary>
public enum SceneType
{
}
