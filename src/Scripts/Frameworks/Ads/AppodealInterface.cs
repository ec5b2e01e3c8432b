/// <summary>
/// Whether ad display spacing is by time delay or by counter.
/// </summary>
public enum eADS_DISPLAY_INTERVAL_TYPE
{
	TimeDelay = 0,
	Counter
}
