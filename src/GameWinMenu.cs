/*
 * Shows the level-complete panel and records the player's grade. Start shrinks the s1–s3 objects
 * and the three buttons to zero, then compares GameData.gameTime with the gold, silver and copper
 * thresholds to schedule one to three scale-ins 0.8 s apart. Each scale-in has a matching sound
 * call at a higher pitch. ShowButton runs once the last scale-in starts: it grows the buttons,
 * plays the win sound and, 0.4 s later, calls GameData.OnFullScreenGiftAd. SaveGrade keeps the
 * best grade per level in PlayerPrefs, and each button leaves the scene.
 */
using UnityEngine;
using System.Collections;

public class GameWinMenu : MonoBehaviour {
	/// <summary>
	/// These are scaled up from zero in Start: s1 when gameTime reaches copper, s2 from silver, and
	/// s3 only at gold.
	/// </summary>
	public GameObject s1, s2, s3;
	
	public tk2dUIItem nextButton, resetButton, chooseButton;
	/// <summary>
	/// This is the delay before ShowButton, 0.8 s per earned grade, so gold gives 2.4 and no grade
	/// gives 0.
	/// </summary>
	public float showtime;
	
	public AudioSource starSound, winSound;
	
	public GameObject loadingPlayerPrefs;
	
	void OnEnable()
	{
		// chooseButton is hooked and unhooked with the enable state, while the other two buttons
		// are hooked once in Start.
		chooseButton.OnClick+=LoadChooseLevel;
	}
	void OnDisable()
	{
		chooseButton.OnClick-=LoadChooseLevel;
	}
	void LoadChooseLevel()
	{
		GameData.CloseBannerAd();
		// This clears the page value that OnNextLevel sets above 10 when a page is locked.
		GameData.chooseLevelPage = 0;
		Application.LoadLevel("ChooseLevel");
	}
	void SaveGrade()
	{
		int grade = 0;
		// A higher gameTime is the better result, so the thresholds are tested from gold down;
		// with gold 30, silver 20 and copper 10, a time of 25 gives grade 2.
		if (GameData.gameTime >= GameData.winGold) grade = 3;
		else if (GameData.gameTime >= GameData.winSilver) grade = 2;
		else if (GameData.gameTime >= GameData.winCopper) grade = 1;
		else grade = 0;
		
		// A missing key reads as -1, so even a first grade of 0 gets stored; later only a strictly
		// better grade overwrites it.
		if (grade > PlayerPrefs.GetInt("Level"+GameData.currentLevel,-1))
		{
			PlayerPrefs.SetInt("Level" + GameData.currentLevel, grade);
		}
	}
	// Use this for initialization
	void Start () {
		resetButton.OnClick+=OnReset;
		nextButton.OnClick+=OnNextLevel;
		
		// The panel is placed at a fixed local position, and everything that animates in starts at
		// zero scale so the tweens can grow it.
		transform.localPosition = new Vector3(-12.06f, -28f, 5.9f);
		s1.transform.localScale = new Vector3(0,0,1);
		s2.transform.localScale = new Vector3(0,0,1);
		s3.transform.localScale = new Vector3(0,0,1);
		
		nextButton.transform.localScale = new Vector3(0,0,1);
		resetButton.transform.localScale = new Vector3(0,0,1);
		chooseButton.transform.localScale = new Vector3(0,0,1);
		
		if (GameData.gameTime >= GameData.winGold)
		{
			showtime = 2.4f;
			iTween.ScaleTo(s1, iTween.Hash("delay", 0.8, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
			iTween.ScaleTo(s2, iTween.Hash("delay", 1.6, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
			iTween.ScaleTo(s3, iTween.Hash("delay", 2.4, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
			// A zero-length MoveTo with no target acts only as a timer: after the delay its
			// oncomplete calls Play1 on this object, in step with s1's scale-in.
			iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0.8, "time", 0, "oncomplete", "Play1"));
			iTween.MoveTo(this.gameObject, iTween.Hash("delay", 1.6, "time", 0, "oncomplete", "Play2"));
			iTween.MoveTo(this.gameObject, iTween.Hash("delay", 2.4, "time", 0, "oncomplete", "Play3"));
		}
		else if (GameData.gameTime >= GameData.winSilver)
		{
			showtime = 1.6f;
			iTween.ScaleTo(s1, iTween.Hash("delay", 0.8, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
			iTween.ScaleTo(s2, iTween.Hash("delay", 1.6, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
			iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0.8, "time", 0, "oncomplete", "Play1"));
			iTween.MoveTo(this.gameObject, iTween.Hash("delay", 1.6, "time", 0, "oncomplete", "Play2"));
		}
		else if (GameData.gameTime >= GameData.winCopper)
		{
			showtime = 0.8f;
			iTween.ScaleTo(s1, iTween.Hash("delay", 0.8, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
			iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0.8, "time", 0, "oncomplete", "Play1"));
		}
		else
		{
			// With no grade earned, the buttons appear at once.
			showtime = 0;
		}
		
		// This ScaleTo has no target scale and serves as a timer that calls ShowButton after
		// showtime.
		iTween.ScaleTo(this.gameObject, iTween.Hash("delay", showtime, "oncomplete", "ShowButton"));
		
		// The grade is saved immediately, before any animation plays.
		SaveGrade();
	}
	public IEnumerator ShowWinMenu(float deltaTime)
	{
		yield return new WaitForSeconds(deltaTime);
		GameData.OnFullScreenGiftAd();
	}
	
	public void ShowButton()
	{
		iTween.ScaleTo(nextButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
		iTween.ScaleTo(resetButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
		iTween.ScaleTo(chooseButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
		
		// The win sound follows the music setting and volume, not the sound-effect ones.
		if (GameData.isOnBgm) {
		winSound.volume = GameData.bgmValue;
		winSound.Play();
		}
		
		StartCoroutine(ShowWinMenu(0.4f));
	}
	
	// Button Event
	
	public void OnNextLevel()
	{
		
		GameData.CloseBannerAd();
		GameData.currentLevel++;
		
		// Entering the first level of a new ten-level page whose previous page holds fewer than 25
		// grade points sends the player to the chooser instead, e.g. level 11 checks page 0 and
		// sets 11, which ChooseLevelControl reads as page 1, locked.
		if (GameData.currentLevel % 10 == 1 && GameData.CountPageGrades(GameData.currentLevel / 10 - 1) < 25)
        {
			GameData.chooseLevelPage = GameData.currentLevel / 10 + 10;
			Application.LoadLevel("ChooseLevel");
        }
        else
        {
			// Zero marks a normal advance; the loading prefab is shown while
			// GameData.WaitAndLoadLevel is started with a 1.5 s wait.
			GameData.chooseLevelPage = 0;
			Instantiate(loadingPlayerPrefs);
			StartCoroutine(GameData.WaitAndLoadLevel(1.5f));
		}
	}
	
	private void OnReset()
	{
		GameData.CloseBannerAd();
		GameData.Reset();
		// GameData.Reset runs before the current scene is reloaded by name.
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void Play1()
	{
		if (GameData.isOnSound) {
		// Play1, Play2 and Play3 differ only in pitch (1, 1.2, 1.6), so each later scale-in sounds
		// higher; Stop restarts a sound that is still playing.
		starSound.pitch = 1;
		starSound.volume = GameData.soundValue;
		starSound.Stop();
		starSound.Play();
		}
	}
	
	public void Play2()
	{
		if (GameData.isOnSound) {
		starSound.pitch = 1.2f;
		starSound.volume = GameData.soundValue;
		starSound.Stop();
		starSound.Play();
		}
	}
	
	public void Play3()
	{
		if (GameData.isOnSound) {
		starSound.pitch = 1.6f;
		starSound.volume = GameData.soundValue;
		starSound.Stop();
		starSound.Play();
		}
	}
	
	void Update () {
		
	}
}
