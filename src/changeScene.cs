/*
 * Loads the scene named in the static changeSceneName in the background and shows its load
 * progress, from 0 to 1, in text every frame.
 */
using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour {
    public static string changeSceneName = "sad";
	void Start () {
			StartCoroutine(loadScene());
	}

    private AsyncOperation async;
    public tk2dTextMesh text;

	IEnumerator loadScene()
	{
		async=Application.LoadLevelAsync(changeSceneName);
		yield return async;
	}
	
	void Update()
	{
        text.text = "" + async.progress;
        text.Commit();
    }
}
