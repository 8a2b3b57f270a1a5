using UnityEngine;

public class StopMenu : MonoBehaviour {
	public tk2dUIItem chooseButton;
	public tk2dUIItem resetButton;
	public tk2dUIItem backButton;
	public tk2dUIItem moreButton;
	public tk2dUIItem radioButton;
	public tk2dUIToggleButton stopButton;
	public tk2dUIItem continueButton;
	
	public tk2dSprite textSprite;
	
	void OnEnable()
	{
		backButton.OnClick += LoadStartSurface;
		chooseButton.OnClick += LoadChooseLevel;
		moreButton.OnClick += GameData.OnMoreGame;
		radioButton.OnClick += GameData.OnRate;
		continueButton.OnClick += ContinueGame;
	}
	void OnDisable()
	{
		backButton.OnClick -= LoadStartSurface;
		chooseButton.OnClick -= LoadChooseLevel;
		moreButton.OnClick -= GameData.OnMoreGame;
		radioButton.OnClick -= GameData.OnRate;
		continueButton.OnClick -= ContinueGame;
	}
	
	void LoadChooseLevel()
	{
		GameData.CloseBannerAd ();
		GameData.chooseLevelPage = 0;
		
		Application.LoadLevel ("ChooseLevel");
	}
	
	void LoadStartSurface()
	{
		GameData.CloseBannerAd ();
		Application.LoadLevel ("StartSurface");
	}
	
	void Grade() {
		
	}
	
	void MoreGame() {
		
	}
	
	void ContinueGame()
	{
		// Continue sets the pause toggle, whose OnToggle hides the menu.
		stopButton.IsOn = true;
	}
	// Use this for initialization
	void Start () {
		// Subscribed in Start, not OnEnable, so reset and the pause toggle stay attached while the menu
		// is inactive. The toggle off (paused) shows the menu, on hides it.
		resetButton.OnClick += OnReset;
		stopButton.OnToggle += delegate (tk2dUIToggleButton toggle) { if (toggle.IsOn) Hide (); else Show (); };
		// Starts hidden, scaled to zero and inactive. Show and Hide flip both together with
		// GameData.isStop.
		transform.localScale = new Vector3(0, 0, 1);
		gameObject.active = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnReset()
	{
		GameData.CloseBannerAd ();
		GameData.Reset ();
		// The delayed reload runs as a coroutine on this object, so it stops if the menu is
		// deactivated first.
		StartCoroutine (GameData.WaitAndLoadLevel (1.5f));
	}
	
	public void Show()
	{
		gameObject.active = true;
		transform.localScale = new Vector3 (1, 1, 1);
		GameData.isStop = true;
	}
	
	public void Hide()
	{
		transform.localScale = new Vector3 (0, 0, 1);
		GameData.isStop = false;
		gameObject.active = false;
	}
}
