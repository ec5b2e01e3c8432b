/*
 * Dresses a character from an order string: DressUpCharacter skips the first field and passes each
 * following number to the category at the same position. Hair and lip hand the number to their own
 * scripts. The other parts load that numbered texture from Resources and take the number as their
 * tag.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour
{
	public GameObject _Hair;
	public GameObject _Apparel;
	public GameObject _EyeShadow;
	public GameObject _Lip;
	public GameObject _Accessory;

	string[] m_arrayCategory = new string[]{Category.Hair, Category.Apparel, Category.EyeShadow, Category.Lip, Category.Accessory};

	//*** Order string: character,hair,apparel,eyeShadow,lip,accessory for the unlocked categories
	public void DressUpCharacter(string orderDetail)
	{
		string[] orderData = orderDetail.Split(',');
		for(int i = 1; i < orderData.Length; i++)
		{
			// Field i goes to category i - 1, so "0,4,2" sets hair 4 and apparel 2.
			ChangeTextureForCategory(m_arrayCategory[i - 1], int.Parse(orderData[i]));
		}
	}

	public void ChangeTextureForCategory(string categoryName, int textureId)
	{
		if(categoryName == Category.Hair)
		{
			_Hair.GetComponent<HairScript>().SetTexture(textureId);
		}
		else if(categoryName == Category.Lip)
		{
			_Lip.GetComponent<LipScript>().SetTexture(textureId);
		}
		else
		{
			GameObject part = _Accessory;
			string folder = "Accessories";
			if(categoryName == Category.Apparel)
			{
				part = _Apparel;
				folder = Category.Apparel;
			}
			else if(categoryName == Category.EyeShadow)
			{
				part = _EyeShadow;
				folder = Category.EyeShadow;
			}
			part.renderer.enabled = true;
			part.renderer.material.mainTexture = (Texture2D)Resources.Load(folder + "/" + textureId);
			part.tag = textureId.ToString();
		}
	}
}
