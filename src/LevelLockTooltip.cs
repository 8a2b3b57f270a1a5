using UnityEngine;

public class LevelLockTooltip : MonoBehaviour {

	/// <summary>
	/// Seconds left before the tooltip shrinks; counts down only while shown.
	/// </summary>
	public float delayTime;
	private bool isShow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isShow)
		{
			delayTime -= Time.deltaTime;
			if (delayTime < 0)
			{
				// Shrinks over 0.2 s; Show can be called again to restart the countdown.
				iTween.ScaleTo(GameObject.Find("LevelLockTooltip"), new Vector3(0,0,0), 0.2f);
				isShow = false;
			}
		}
	}
	
	public void Show(float sec = 2)
	{
		// Stops a shrink that is still running.
		iTween.Stop(this.gameObject);
		this.gameObject.transform.localScale = new Vector3(1,1,1);
		delayTime = sec;
		isShow = true;
	}
	
	public void Hide()
	{
		delayTime = -1;
		isShow = false;
		this.gameObject.transform.localScale = new Vector3(0,0,0);
	}
}
