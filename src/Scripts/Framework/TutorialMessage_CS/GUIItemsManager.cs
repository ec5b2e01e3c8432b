/*
 * Base receiver of GUIItem taps; it does nothing unless overridden.
 */
using UnityEngine;

public class GUIItemsManager : MonoBehaviour
{
	public virtual void OnSelectedEvent(GUIItem item)
	{
	}
}
