/*
 * Keeps the character templates and clones one by index; Instance finds the object named
 * CharacterManager once and caches its component.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{
	public GameObject[] _Characters = new GameObject[5];

	private static CharacterManager mInstance = null;
	public static CharacterManager Instance
	{
		get {
			if(mInstance == null)
			{
				mInstance = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
			}
			return mInstance;
		}
	}

	public GameObject CreateCharacter(int characterIndex)
	{
		return Instantiate(_Characters[characterIndex]) as GameObject;
	}
}
