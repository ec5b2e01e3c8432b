/*
 * Displays a lip texture on this object's renderer. The texture is loaded by numeric id from
 * Resources and sized from its pixel dimensions, and a position is chosen per id.
 */
using UnityEngine;

public class LipScript : MonoBehaviour
{
	private int m_iUnlockedLip;

	//Textureid
	int m_iTextureId;

	Texture2D tex;

	float scaleFacter = 245f;

	// Use this for initialization
	void Start()
	{
	}
	/// <summary>
	/// Sets the texture.
	/// </summary>
	/// <param name="textureId">Texture identifier.</param>
	public void SetTexture(int textureId)
	{

		m_iTextureId = textureId;

		// Id 0 means no lip: the texture is cleared and the renderer hidden, while scale and tag
		// stay as they were.
		if (textureId == 0)
		{

			renderer.material.mainTexture = null;
			renderer.enabled = false;

		}
		else
		{

			tex = Resources.Load("Lip/" + textureId) as Texture2D;

			// Dividing the pixel size by 245 gives the local scale; for example, a 490 by 245
			// texture becomes 2 by 1.
			transform.localScale = new Vector3(tex.width / scaleFacter, tex.height / scaleFacter, 1);

			renderer.material.mainTexture = Resources.Load("Lip/" + textureId) as Texture2D;
			renderer.enabled = true;
			tag = textureId.ToString();
		}

	}
	void SetPosition()
	{
		// Default position. Ids 4 to 12 override it below, and every other id keeps it.
		Vector3 pos = new Vector3(-0.2956f, 0.3829f, -0.39f);

		if (m_iTextureId == 4)
		{
			pos = new Vector3(-0.51f, 0.2f, -0.39f);
		}
		else if (m_iTextureId == 5)
		{
			pos = new Vector3(-0.2956f, 0.06f, -0.39f);
		}
		else if (m_iTextureId == 6 || m_iTextureId == 7)
		{
			pos = new Vector3(-0.2956f, 0.16f, -0.39f);
		}
		else if (m_iTextureId == 8 || m_iTextureId == 9)
		{
			pos = new Vector3(-0.2956f, 0.24f, -0.39f);
		}
		else if (m_iTextureId == 10 || m_iTextureId == 11)
		{
			pos = new Vector3(-0.51f, 0.3f, -0.39f);
		}
		else if (m_iTextureId == 12)
		{
			pos = new Vector3(-0.2956f, 0.3f, -0.39f);
		}

		transform.localPosition = pos;
	}
}
