/*
 * On a left-button release over its GUITexture, reports itself to the nearest GUIItemsManager on
 * itself or its ancestors.
 */
using UnityEngine;

public class GUIItem : MonoBehaviour
{
	void Update()
	{
		if(Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition))
		{
			for(Transform t = transform; t != null; t = t.parent)
			{
				GUIItemsManager manager = t.GetComponent<GUIItemsManager>();
				if(manager != null)
				{
					manager.OnSelectedEvent(this);
					return;
				}
			}
		}
	}
}
