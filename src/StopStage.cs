using UnityEngine;

public class StopStage : MonoBehaviour {
	public StopCube cube1;
	public StopCube cube2;
	public bool isShowCube;
	bool winOver = false;
	string notice;
	// Use this for initialization
	void Start () {
		if (!isShowCube) {
			cube2.renderer.enabled = false;
			cube1.renderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The seconds left count down while the try is neither paused, won nor over.
		if (!GameData.isStop && !GameData.isGameOver) GameData.gameTime -= Time.deltaTime;
		// A win needs the car to have stayed more than 1 second in both cubes. That also ensures
		// cube2.hitObject is set.
		if (!winOver && !GameData.isGameOver && cube1.time > 1 && cube2.time > 1) {
			// Yaw difference with wrap-around. Within 15 degrees either way counts, so 355 against
			// 5 gives 350, which passes because it is above 345.
			float yawDifference = Mathf.Abs(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);
			
			if (yawDifference < 15 || yawDifference > 345) {
				// winOver makes sure the WinMenu is created only once.
				winOver = true;
				GameData.isStop = true;
				GameData.isWin = true;
				GameObject tk2dui = GameObject.Find ("tk2dUIManager");
				GameObject winMenu = (GameObject) Instantiate (Resources.Load ("Prefab/WinMenu"));  
				winMenu.transform.parent = tk2dui.transform;
			}
		}
	}
	
	void OnGUI() {
	}
}
