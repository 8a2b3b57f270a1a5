/*
 * Drives the start screen. On the first load it sets up ads and game data; on each visit it shows
 * the banner, slides the menu pieces into place with iTween, and reads the saved audio settings
 * into GameData. Its buttons lead to level choice, settings, help, more games, rating and quit,
 * and the banner is closed before each scene change.
 */
using UnityEngine;
using System.Collections;

public class StartSurfaceControl : MonoBehaviour {
	public tk2dUIItem b_StartGame;
	public tk2dUIItem b_MoreGame;
	public tk2dUIItem b_Setting;
	public tk2dUIItem b_Help;
	public tk2dUIItem b_Grade;
	public tk2dUIItem b_Quit;
	public GameObject[] moveObjects;
	public GameObject loadingPlayerPrefs;
	// Use this for initialization
	void Awake() {
		// firstLoad is cleared after the setup calls, so coming back to this scene skips them.
		if (GameData.firstLoad) {
			GameData.OnInitAd();
			GameData.OnInitGame();
			GameData.firstLoad = false;
		}
	}
	void Start () {
		GameData.ShowBannerAd ();
		GameData.FreshLanguage ();
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		float time = 2;
		// Moves moveObjects 0 to 6 over 2 seconds to a fixed x, keeping y and z: index 5 goes to
		// -1.5, index 6 to -1.05 and the rest to -1.28. The array needs at least seven entries.
		for (int i = 0; i < 7; i++) {
			Hashtable args = new Hashtable ();
			args.Add ("time", time);
			if (i == 5) {
				args.Add ("position", new Vector3 (-1.5f , moveObjects [i].transform.position.y, moveObjects [i].transform.position.z));
			} else if (i == 6) {
				args.Add ("position", new Vector3 (-1.05f , moveObjects [i].transform.position.y, moveObjects [i].transform.position.z));
			}else {
				args.Add ("position", new Vector3 (-1.28f, moveObjects [i].transform.position.y, moveObjects [i].transform.position.z));
			}
			if (i != 0) {
			}
			iTween.MoveTo (moveObjects [i], args);
		}
		ReadPlayerPrefs ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			if ( Input.GetKeyUp(KeyCode.Escape)) {
				GameData.OnQuit();
			}
		}
	}
	
	void OnEnable () {
		b_StartGame.OnClick += StartGame;
		b_MoreGame.OnClick += GameData.OnMoreGame;
		b_Setting.OnClick += Setting;
		b_Help.OnClick += Help;
		b_Grade.OnClick += GameData.OnRate;
		b_Quit.OnClick += Quit;
	}
	
	void OnDisable () {
		b_StartGame.OnClick -= StartGame;
		b_MoreGame.OnClick -= GameData.OnMoreGame;
		b_Setting.OnClick -= Setting;
		b_Help.OnClick -= Help;
		b_Grade.OnClick -= GameData.OnRate;
		b_Quit.OnClick -= Quit;
	}
	
	void StartGame() {
		GameData.CloseBannerAd ();
		// Level choice always opens on its first page.
		GameData.chooseLevelPage = 0;
		Application.LoadLevel ("ChooseLevel");
	}
	void Setting() {
		GameData.CloseBannerAd ();
		Application.LoadLevel ("Setting");
		Debug.Log ("Setting");
	}
	void Help () {
		GameData.CloseBannerAd ();
		Application.LoadLevel ("Help");
		Debug.Log ("Help");
	}
	void Quit () {
		GameData.OnQuit ();
	}
	
	void ReadPlayerPrefs()
	{
		if (Application.platform == RuntimePlatform.Android) {
			GameData.isPC = false;
		}
		// Reverses SettingControl's save format: a stored value of 1 or more means on, with the
		// level at value - 1; a value below 1 means off, with that value as the level. If nothing
		// is stored, the default 1.6 gives on at 0.6.
		float tempSoundValue = PlayerPrefs.GetFloat("SoundValue", 1.6f);
		if (tempSoundValue >= 1) {
			GameData.isOnSound = true;
			GameData.soundValue = tempSoundValue - 1;
		} else {
			GameData.isOnSound = false;
			GameData.soundValue = tempSoundValue;
		}
		
		float tempBgmValue = PlayerPrefs.GetFloat ("BgmValue", 1.6f);
		
		if ( tempBgmValue >= 1) {
			GameData.isOnBgm = true;
			GameData.bgmValue = tempBgmValue - 1;
		} else {
			GameData.isOnBgm = false;
			GameData.bgmValue = tempBgmValue;
		}
		
		// The music source on the main camera takes the loaded state before the player opens any
		// other screen.
		Camera.main.audio.mute = !GameData.isOnBgm;
		
		Camera.main.audio.volume = GameData.bgmValue;
	}
}
