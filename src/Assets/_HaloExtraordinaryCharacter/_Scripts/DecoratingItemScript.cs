using UnityEngine;

public class DecoratingItemScript : MonoBehaviour
{
	public GameObject Item;
	public GameObject Text;

	//*** An unlocked item shows its texture and carries its id as tag; a locked one can't be tapped
	public void LoadTexture(GameObject obj, int id, int totalUnlockedItem, string categoryName)
	{
		if(id <= totalUnlockedItem)
		{
			string folder = categoryName == Category.Accessory ? "Accessories" : categoryName;
			obj.renderer.material.mainTexture = (Texture2D)Resources.Load(folder + "/" + id);
			obj.tag = id.ToString();
		}
		else
		{
			obj.collider.enabled = false;
		}
	}

	public void LoadText(GameObject obj, int id, int totalUnlockedItem, string remainUse)
	{
		if(id <= totalUnlockedItem)
		{
			obj.GetComponent<TextMesh>().text = remainUse;
		}
		else
		{
			obj.GetComponent<TextMesh>().text = GameString.Instance.GetString("GamePlay.Unlock");
		}
	}
}
