/*
 * Flies one object per star plus a single coin from a row in front of the camera to their counters
 * along quadratic Bézier curves. Once they land, it adds the coins to the saved total, refreshes
 * the display through the GamePlayManagerScript on the same object and runs the callback.
 */
using UnityEngine;
using System.Collections;

public class BezierMoveAnimation : MonoBehaviour
{
	public GameObject _StarPrefab;
	public GameObject _CoinPrefab;
	public GameObject _StarTarget;
	public GameObject _CoinTarget;
	public float _AnimationTime = 1f;

	public delegate void AnimationCallBack();

	//*** Stars and coin fly along a bezier curve to their counters, then the coins are credited
	public void SetStarCoinAnimation(int starCount, int coinCount, AnimationCallBack callBack)
	{
		StartCoroutine(MoveOnBezierCurve(starCount, coinCount, callBack));
	}

	IEnumerator MoveOnBezierCurve(int starCount, int coinCount, AnimationCallBack callBack)
	{
		GameObject[] flyingObjs = new GameObject[starCount + 1];
		Vector3[] startPos = new Vector3[starCount + 1];
		for(int i = 0; i < flyingObjs.Length; i++)
		{
			flyingObjs[i] = Instantiate(i < starCount ? _StarPrefab : _CoinPrefab) as GameObject;
			// Object i starts at x = 0.4·i. With three stars, the coin (index 3) starts at x =
			// 1.2.
			startPos[i] = new Vector3(0.4f * i, 0f, -3f);
		}
		float t = 0f;
		while(t < 1f)
		{
			t = Mathf.Min(1f, t + Time.deltaTime / _AnimationTime);
			for(int i = 0; i < flyingObjs.Length; i++)
			{
				// Targets are read every frame, so each object still reaches a counter that moves.
				Vector3 end = (i < starCount ? _StarTarget : _CoinTarget).transform.position;
				// The control point sits 2 above the target at the start's x and z, so each path
				// rises straight up before bending toward its counter.
				Vector3 control = new Vector3(startPos[i].x, end.y + 2f, startPos[i].z);
				flyingObjs[i].transform.position = (1 - t) * (1 - t) * startPos[i] + 2 * (1 - t) * t * control + t * t * end;
			}
			yield return null;
		}
		foreach(GameObject obj in flyingObjs)
		{
			Destroy(obj);
		}
		PlayerPrefs.SetInt(PF.Coin, PlayerPrefs.GetInt(PF.Coin) + coinCount);
		GetComponent<GamePlayManagerScript>().SetCoin();
		if(callBack != null)
		{
			callBack();
		}
	}
}
