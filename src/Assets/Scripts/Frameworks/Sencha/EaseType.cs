/// <summary>
/// Three easing directions: in, out, or both in and out.
/// </summary>
public enum EaseType
{
    EaseIn,
    EaseOut,
    EaseInOut
};
