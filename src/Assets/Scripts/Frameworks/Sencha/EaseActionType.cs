/// <summary>
/// Easing curve kinds an action can use, including none at all.
/// </summary>
public enum EaseActionType
{
    EaseNone,
    EaseNormal,
    EaseCubic,
    EaseExponential,
    EaseElastic
};
