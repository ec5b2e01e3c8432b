/// <summary>
/// Phases of a GUI items manager, from entering through exit complete.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE
{
	Enter = 0,
	Settled,
	Exiting,
	ExitComplete
};
