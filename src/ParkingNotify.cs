using UnityEngine;

/// <summary>
/// Closes the notice by destroying its whole object when OK is clicked.
/// </summary>
public class ParkingNotify : MonoBehaviour {
	
	public tk2dUIItem button ;
	// Use this for initialization
	void OnEnable () {
		button.OnClick += ClickOK;
	}
	void OnDisable()
	{
		button.OnClick -= ClickOK;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void ClickOK()
	{
		Destroy (gameObject);
	}
}
