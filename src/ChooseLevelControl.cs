using UnityEngine;

/// <summary>
/// Level chooser on the "tk2dUIManager" object: shows the page GameData.chooseLevelPage. A value of
/// 10 or more means page chooseLevelPage - 10 is still locked: its lock plays and the tooltip shows.
/// </summary>
public class ChooseLevelControl : MonoBehaviour {
	public GameObject[] pages;
	public PageLockWidgetControl[] pageLocks;
	public GameObject pageLockTooltip;
	
	void Start () {
		int page = GameData.chooseLevelPage;
		if (page >= 10) {
			page -= 10;
			// PageLockTooltip reads it back.
			PlayerPrefs.SetInt ("Lock", page);
			pageLocks [page].LockPage ();
			Instantiate (pageLockTooltip);
		}
		JumpPage (page);
	}
	
	public void JumpPage (int page) {
		for (int i = 0; i < pages.Length; i++) {
			iTween.MoveTo (pages [i], new Vector3 (3.5f * (i - page), 0, 0), 0.5f);
		}
	}
	
	public void ClearTooltip () {
		GameObject.Find ("LevelLockTooltip").GetComponent<LevelLockTooltip> ().Hide ();
	}
}
