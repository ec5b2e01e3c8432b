/*
 * Builds a column of star-rating rows, one per decorating item type, with more rows at higher
 * levels, and animates a row's stars when given a rating. CreateStarObject must run before
 * RateToWork, since the row objects are created there.
 */
using UnityEngine;
using System.Collections;

public class StarRateInfoScript : MonoBehaviour {
	
	
	//variables
	public GameObject _Base;
	public GameObject _StarRatePrefab;
	public GameObject _GlitterStarPrefab;
	private int m_iObjCount = 2;
	private GameObject[] objArray = new GameObject[2];
	
	public Texture[] m_arrayDecorateItem = new Texture[5];
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	//create star object
	public void CreateStarObject(float xPos)
	{
	    // Row count by level: 2 up to level 1, 3 at levels 2–3, 4 at levels 4–5, and 5 above level
	    // 5.
	    if(PlayerPrefs.GetInt(PF.Level) > 5)
		{
			m_iObjCount = 5;
		}
		else if(PlayerPrefs.GetInt(PF.Level) > 3)
		{
			m_iObjCount = 4;
		}
		else if(PlayerPrefs.GetInt(PF.Level) > 1)
		{
			m_iObjCount = 3;
		}
		objArray = new GameObject[m_iObjCount];
		// Each row beyond two adds 0.32 to the base height. With 5 rows, the height is 5.5 + 0.96
		// = 6.46.
		_Base.transform.localScale = new Vector3(3f, 5.5f+(0.32f*(m_iObjCount-2)) , 1f);
		_Base.transform.localPosition = new Vector3(0f, -0.05f-(0.05f*(m_iObjCount-2)), 0f);
		this.transform.localPosition = new Vector3(xPos, 1f-(0.1f*(m_iObjCount-2)),-0.2f);
		for(int i=0;i<m_iObjCount;i++)
		{
			GameObject obj = Instantiate(_StarRatePrefab) as GameObject;
			obj.name = "object"+(i+1);
			obj.transform.parent = this.transform;
			// Rows sit 0.33 apart going down, and the column shifts up 0.1 per extra row.
			obj.transform.localPosition = new Vector3(0f, -2.25f  - (0.33f*i) + ((m_iObjCount-2)*0.1f), -0.1f);
			
			// Row i shows texture i, so the five textures cover the maximum row count.
			obj.transform.FindChild("ItemType").renderer.material.mainTexture = m_arrayDecorateItem[i];
			
			objArray[i] = obj;
		}
	}
	
	//set the received value for star rating
	public void RateToWork(int rateObjId, int rateValue)
	{
		// rateObjId is 1-based, and ids above the row count are ignored.
		if(rateObjId>m_iObjCount)
			return;
		
		StartCoroutine(RenderStar(rateObjId, rateValue));
	}
	
	//render the star
	IEnumerator RenderStar(int rateObjId, int rateValue)
	{
		// Each row has children Star1 to Star5, updated one per frame; a rating of 3 shows stars
		// 1–3 and hides 4–5. An old glitter clone is removed first so it doesn't stack, and a
		// rating of 5 adds glitter to each star.
		int iChildObjcount = 5;
		for(int i=1; i<=iChildObjcount;i++)
		{
			GameObject childObj = objArray[rateObjId-1].transform.FindChild("Star"+i).gameObject;
			if(childObj.transform.FindChild("GlitterEffect(Clone)"))
			{
				GameObject GlitterStar = childObj.transform.FindChild("GlitterEffect(Clone)").gameObject;
				if(GlitterStar) Destroy(GlitterStar);
			}
			if(i<=rateValue)
			{
				childObj.renderer.enabled = true;
			}
			else
			{
				childObj.renderer.enabled = false;
			}
			yield return null;
			if(rateValue == 5)
			{
				GameObject obj = Instantiate(_GlitterStarPrefab) as GameObject;
				obj.transform.parent = childObj.transform;
				obj.transform.localPosition = new Vector3(0f, 0f, -4f);
			}
		}
	}

}
