using UnityEngine;

public class LoadingWidgetInstance : MonoBehaviour {
	
	public GameObject loadingPlayerPrefs;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Logs every frame.
		Debug.Log("Update Instantiate");
	}
}
