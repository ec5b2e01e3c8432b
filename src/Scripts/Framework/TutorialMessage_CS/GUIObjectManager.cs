/// <summary>
/// GUI item kinds, image, text or button, numbered from zero.
/// </summary>
public enum eGUI_ITEM_TYPE
{
	Image = 0,
	Text,
	Button
};
