/// <summary>
/// Fade options: none, fade in only, fade out only, or both.
/// </summary>
public enum eFadeConditions
{
	NoFade = 0,
	FadeInOnly,
	FadeOutOnly,
	FadeInAndOut
};
