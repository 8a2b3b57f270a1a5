/*
 * Runs the help screen as a row of pages switched by horizontal swipes. The current page sits at
 * the origin, and the dots entry with the same index shows the LightDot sprite while the others
 * show DarkDot. A touch or mouse drag of more than interval pixels slides the current page off to
 * x ±3.5 and brings its neighbour to the centre. At the first or last page, the page instead eases
 * back from a 0.5 offset. The back button loads StartSurface.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {
	
	/// <summary>
	/// Duration in seconds of every page slide.
	/// </summary>
	private float deltaTime = 0.5f;
	
	public tk2dSprite[] dots;
	public GameObject[] helpPages;
    private int currentPage = 0;
	/// <summary>
	/// Minimum horizontal drag, in screen pixels, that counts as a swipe.
	/// </summary>
	private int interval = 50;
	/// <summary>
	/// Screen position where the current touch or mouse press began.
	/// </summary>
	private Vector3 begin;
	
	public tk2dUIItem b_Goback;

	public static bool scaleFlag = false;
	
	void OnEnable () {
        b_Goback.OnClick += StartSurface;
    }
	
	void OnDisable () {
		b_Goback.OnClick -= StartSurface;
	}
	
	private void StartSurface () {
        Application.LoadLevel("StartSurface");
    }
	
	void Start () 
	{
		GameData.FreshLanguage();
		// The camera's audio source follows the global music on/off setting and volume.
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
		
		// Page 0 is tweened to the origin, the position the current page always takes.
		iTween.MoveTo(helpPages[currentPage], new Vector3(0,0,0), deltaTime);
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) 
			{
				begin = Input.GetTouch(0).position;
			}
			
	        if (Input.GetTouch(0).phase == TouchPhase.Ended) 
			{
				// judge left-right
				if (Input.GetTouch(0).position.x - begin.x > interval) {
					if (currentPage > 0)
					{
						iTween.MoveTo(helpPages[currentPage], new Vector3(3.5f,0,0), deltaTime);
						dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
						currentPage = currentPage - 1;
						dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
						iTween.MoveTo(helpPages[currentPage], new Vector3(0,0,0), deltaTime);
					}
					else
					{
						iTween.MoveFrom(helpPages[currentPage], new Vector3(0.5f,0,0), deltaTime);
					}
					// begin.x is moved toward the finger in 50 px steps until the gap is 50 or
					// less, so the left-swipe test below cannot also fire for this touch; a 130 px
					// drag moves begin by 100, leaving 30.
					while (Input.GetTouch(0).position.x - begin.x > interval)
					{
						begin.x = begin.x + interval;
					};
				}
				// A leftward drag goes forward one page, and the old page leaves to the left.
				if (Input.GetTouch(0).position.x - begin.x < -interval) {
					if (currentPage < helpPages.Length - 1)
					{
						iTween.MoveTo(helpPages[currentPage], new Vector3(-3.5f,0,0), deltaTime);
						dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
						currentPage = currentPage + 1;
						dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
						iTween.MoveTo(helpPages[currentPage], new Vector3(0,0,0), deltaTime);
					}
					else
					{
						iTween.MoveFrom(helpPages[currentPage], new Vector3(-0.5f,0,0), deltaTime);
					}
					while (Input.GetTouch(0).position.x - begin.x < -interval)
					{
						begin.x = begin.x - interval;
					};
				}
			}
		}
		
		// The mouse path repeats the touch logic; a single release cannot pass both tests, because
		// the gap cannot be above 50 and below -50 at once.
		if (Input.GetMouseButtonDown(0))
			begin = Input.mousePosition;
		if (Input.GetMouseButtonUp(0)) {
			if (Input.mousePosition.x - begin.x > interval) {
				if (currentPage > 0) {
					iTween.MoveTo(helpPages[currentPage],new Vector3(3.5f,0,0),deltaTime);
					dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
					currentPage = currentPage - 1;
					dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
					iTween.MoveTo(helpPages[currentPage],new Vector3(0,0,0),deltaTime);
				} else {
					// when current page is the 1st one, will return back to center
					iTween.MoveFrom(helpPages[currentPage],new Vector3(0.5f,0,0),deltaTime);
				}
			}
			if (Input.mousePosition.x - begin.x < -interval) {
				if (currentPage < helpPages.Length - 1) {
					iTween.MoveTo(helpPages[currentPage],new Vector3(-3.5f,0,0),deltaTime);
					dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
					currentPage = currentPage + 1;
					dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
					iTween.MoveTo(helpPages[currentPage],new Vector3(0,0,0),deltaTime);
				} else {
					// when current page is the last one, will return back to center
					iTween.MoveFrom(helpPages[currentPage],new Vector3(-0.5f,0,0),deltaTime);
				}
			}
		}
    }
	
	/// <summary>
	/// Tweens every page to the same uniform scale over 0.2 s.
	/// </summary>
	private void ScalePages(float scale, float time = 0.2f)
	{
		for (int i=0; i<helpPages.Length; i++)
		{
			iTween.ScaleTo(helpPages[i], new Vector3(scale, scale, scale), 0.2f);
		}
	}
	
	private void MovePages(float delta, float time)
	{
		for (int i=0; i<helpPages.Length; i++)
		{
			// Shifts all pages together by delta along x.
			iTween.MoveAdd(helpPages[i], new Vector3(delta,0,0), time);
        }
	}
	
	/// <summary>
	/// Returns the index of the page whose world x is closest to 0; ties keep the lower index, and
	/// at least one page must exist.
	/// </summary>
	private int GetCurrentPage()
	{
		float min = Mathf.Abs(helpPages[0].transform.position.x);
		int ret = 0;
		for (int i=1; i<helpPages.Length; i++)
		{
			if (min > Mathf.Abs(helpPages[i].transform.position.x))
			{
				ret = i;
				min = Mathf.Abs(helpPages[i].transform.position.x);
			}
		}
		return ret;
	}
	
	void OnGUI()
	{
	}
}
