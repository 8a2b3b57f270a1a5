/*
 * Closes a page-lock popup when OK is clicked: it hides and destroys itself, then makes
 * ChooseLevelControl on tk2dUIManager jump to the stored "Lock" value minus one (0 when unset) and
 * clear its tooltip.
 */
using UnityEngine;

public class PageLockTooltip : MonoBehaviour {
	
	public tk2dUIItem b_OK;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnClickOk()
	{
		this.gameObject.transform.localScale = new Vector3(0,0,0);
		
		Destroy(this.gameObject);
		GameObject.Find("tk2dUIManager").GetComponent<ChooseLevelControl>().JumpPage(PlayerPrefs.GetInt("Lock",1)-1);
		GameObject.Find("tk2dUIManager").GetComponent<ChooseLevelControl>().ClearTooltip();
	}
	
	private void OnEnable () 
	{
		b_OK.OnClick+=OnClickOk;
	}
}
