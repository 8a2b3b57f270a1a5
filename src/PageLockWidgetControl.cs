/*
 * Animates a page lock made of two gears, two chains and three lock pieces. UnLockPage waits
 * deltaTime and then, over deltaTime seconds, moves lock1 down 1 and lock2 and lock3 up 1.5, turns
 * the gears 720 degrees in opposite directions, slides both chains 3 right, and plays the attached
 * audio. After a second wait it hides the widget at zero scale. LockPage runs the opposite moves
 * straight away and restores full scale after deltaTime.
 */
using UnityEngine;
using System.Collections;

public class PageLockWidgetControl : MonoBehaviour {
	
	public tk2dSprite gear1, gear2, chain1, chain2, lock1, lock2, lock3;
	
	/// <summary>
	/// Used both as the wait and as the length of every tween.
	/// </summary>
	public float deltaTime = 2.0f;
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void UnLockPage()
	{
		StartCoroutine(WaitAndDisappear(deltaTime));
	}
	
	/// <summary>
	/// UnLockPage passes deltaTime as waitTime, so the second wait ends as the tweens do; with 2 s
	/// the motion runs from 2 s to 4 s and the widget is hidden at 4 s.
	/// </summary>
	public IEnumerator WaitAndDisappear(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		// Targets are computed from positions when the coroutine resumes, so offsets are relative
		// to wherever the parts are at that moment.
		iTween.MoveTo(lock1.gameObject, iTween.Hash("position", new Vector3(lock1.gameObject.transform.position.x, lock1.gameObject.transform.position.y-1.0f, lock1.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		iTween.MoveTo(lock2.gameObject, iTween.Hash("position", new Vector3(lock2.gameObject.transform.position.x, lock2.gameObject.transform.position.y+1.5f, lock2.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		iTween.MoveTo(lock3.gameObject, iTween.Hash("position", new Vector3(lock3.gameObject.transform.position.x, lock3.gameObject.transform.position.y+1.5f, lock3.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		
		this.gameObject.audio.Play();
        iTween.RotateAdd(gear1.gameObject, iTween.Hash("amount", new Vector3(0, 0, -720), "EaseType", "linear", "time", deltaTime));
        iTween.RotateAdd(gear2.gameObject, iTween.Hash("amount", new Vector3(0, 0, 720), "EaseType", "linear", "time", deltaTime));
		
		iTween.MoveTo(chain1.gameObject, iTween.Hash("position", new Vector3(chain1.gameObject.transform.position.x+3, chain1.gameObject.transform.position.y-0.9f, chain1.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		iTween.MoveTo(chain2.gameObject, iTween.Hash("position", new Vector3(chain2.gameObject.transform.position.x+3, chain2.gameObject.transform.position.y+0.9f, chain2.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		
		yield return new WaitForSeconds(waitTime);
		// Zero scale hides the widget without deactivating it.
		this.gameObject.transform.localScale = new Vector3(0,0,0);
	}
	
	public IEnumerator WaitAndAppear(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.gameObject.transform.localScale = new Vector3(1,1,1);
	}
	
	
	public void LockPage()
	{
		// Lock and chain offsets mirror UnLockPage, but the gears turn 540 rather than 720
		// degrees, so their final angle differs from where an unlock started.
		iTween.MoveTo(lock1.gameObject, iTween.Hash("position", new Vector3(lock1.gameObject.transform.position.x, lock1.gameObject.transform.position.y+1.0f, lock1.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		iTween.MoveTo(lock2.gameObject, iTween.Hash("position", new Vector3(lock2.gameObject.transform.position.x, lock2.gameObject.transform.position.y-1.5f, lock2.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		iTween.MoveTo(lock3.gameObject, iTween.Hash("position", new Vector3(lock3.gameObject.transform.position.x, lock3.gameObject.transform.position.y-1.5f, lock3.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		
		this.gameObject.audio.Play();
        iTween.RotateAdd(gear1.gameObject, new Vector3(0, 0, 540), deltaTime);
        iTween.RotateAdd(gear2.gameObject, new Vector3(0, 0, -540), deltaTime);
       
        iTween.MoveTo(chain1.gameObject, iTween.Hash("position", new Vector3(chain1.gameObject.transform.position.x-3, chain1.gameObject.transform.position.y+0.9f, chain1.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		iTween.MoveTo(chain2.gameObject, iTween.Hash("position", new Vector3(chain2.gameObject.transform.position.x-3, chain2.gameObject.transform.position.y-0.9f, chain2.gameObject.transform.position.z), "EaseType", "linear", "time", deltaTime));
		
		// Locking moves the parts back the way unlocking moves them, and the widget stays shown.
		StartCoroutine(WaitAndAppear(deltaTime));
	}
}
