using UnityEngine;
using System.Collections;

public class SetEnglishVersion : MonoBehaviour {
	
	tk2dSprite sprite;
	// Use this for initialization
	void Start () {
		StartCoroutine (SetEnglishSprite ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator SetEnglishSprite()
	{
		// Swaps in the English sprite after a short delay when the English version is on.
		yield return new WaitForSeconds (0.01f);
			sprite = gameObject.GetComponent<tk2dSprite> ();
		if (GameData.isEnglishVersion) {	
					// The English art must exist under the current sprite name with "EN" appended.
					sprite.SetSprite (sprite.CurrentSprite.name + "EN");
				}
	}
}
