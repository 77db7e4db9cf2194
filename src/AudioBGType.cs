/// <summary>
/// Passed as int to SoundManager.ChangeBackgroundMusic, which also takes scene indices, so the
/// values start at 100.
/// </summary>
public enum AudioBGType
{
	BG_HappyEnding = 100,
	BG_SadEnding
}
