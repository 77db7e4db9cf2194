/// <summary>
/// Kinds of UI animation: movement, scale, alpha, or scale with fade.
/// </summary>
public enum AnimationType
{
	Movement,
	Scale,
	Alpha,
	ScaleAndFade
}
