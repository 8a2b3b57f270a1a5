/*
 * Runs the settings screen, where the player switches sound effects and background music on or off
 * and sets each level in steps of 0.2 by dragging sideways. Clicks on onSound and onBGM flip a
 * channel. A drag in the upper half of the screen changes sound, and a drag in the lower half
 * changes music. Every change goes through SetDot, which snaps the level to a step and redraws the
 * switch and dots. Levels and flags live in GameData, and each change is saved to PlayerPrefs in
 * the form that StartSurfaceControl.ReadPlayerPrefs reads back.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour {
	public tk2dUIItem onSound;
	public GameObject soundSwitch;
	public tk2dSprite soundClose;
	public tk2dSprite[] soundDots;
	public tk2dUIItem onBGM;
	public GameObject bgmSwitch;
	public tk2dSprite bgmClose;
	public tk2dSprite[] bgmDots;
	private bool setSound;
	private Vector2 begin;
	public tk2dUIItem b_Goback;
	private bool isMove = false;
	/// <summary>
	/// Pixels of horizontal drag for one volume step; after each step the drag anchor moves this
	/// far, so a long drag gives one step per 40 pixels.
	/// </summary>
	private float minInterval = 40;
	
	string notice = string.Empty;
	
	
	void OnEnable() {
		b_Goback.OnClick += StartSurface;
	}
	
	void OnDisable() {
		b_Goback.OnClick -= StartSurface;
	}
	
	void StartSurface() {
		Application.LoadLevel ("StartSurface");
	}
	
	// Use this for initialization
	void Start () {
		GameData.FreshLanguage ();
		onSound.OnClick += SetSoundState;
		onBGM.OnClick += SetBGMState;
		
		// The close sprite shows only while a channel is off; SetDot then snaps the stored level
		// and draws its dots.
		if (GameData.isOnSound) {
			soundClose.renderer.enabled =  false;
		}
		SetDot (GameData.soundValue, true);
		if (GameData.isOnBgm) {
			bgmClose.renderer.enabled = false;
		}
		// Music plays from the main camera's AudioSource, so its mute and volume follow the stored
		// BGM state.
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
		SetDot (GameData.bgmValue, false);
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				Application.LoadLevel ("StartSurface");
			}
			if (Input.GetKeyUp (KeyCode.Menu)) {
				
			}
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					begin = Input.GetTouch (0).position;
					// Screen y grows upward, so a touch that starts in the upper half adjusts
					// sound and one in the lower half adjusts music.
					if (Input.GetTouch (0).position.y > Screen.height / 2) {
						setSound = true;
					} else {

						setSound = false;
					}
				} 
				if (Input.GetTouch (0).phase == TouchPhase.Moved) {
					if (setSound) {
						// At most one step is taken per frame, and the anchor moves by minInterval
						// so the rest of the drag still counts. Example: with begin.x at 100 and
						// the finger at 190, one step up moves the anchor to 140; next frame 190 -
						// 140 is 50, so it steps again and the anchor moves to 180.
						if (Input.GetTouch (0).position.x - begin.x > minInterval) {
							IncreaseSound ();
							begin.x += minInterval;
						} else if (Input.GetTouch (0).position.x - begin.x < -minInterval) {
							DecreaseSound ();
							begin.x -= minInterval;
						}
					} else {
						if (Input.GetTouch (0).position.x - begin.x > minInterval) {
							IncreaseBGM ();
							begin.x += minInterval;
						} else if (Input.GetTouch (0).position.x - begin.x < -minInterval) {
							DecreaseBGM ();
							begin.x -= minInterval;
						}
					}
				}
			}
		}
		// The mouse drag works the same way, and isMove stays set from button down to button up.
		if (Input.GetMouseButtonDown (0)) {						//Pc 鼠标电脑鼠标
			isMove = true;
			begin = Input.mousePosition;
			if (Input.mousePosition.y > Screen.height / 2) {
				setSound = true;
			} else {
				
				setSound = false;
			}
		} 
		if (isMove) {
			
			if (setSound) {
				if (Input.mousePosition.x - begin.x > minInterval) {
					IncreaseSound ();
					begin.x += minInterval;
				} else if (Input.mousePosition.x - begin.x < -minInterval) {
					DecreaseSound ();
					begin.x -= minInterval;
				}
			} else {
				if (Input.mousePosition.x - begin.x > minInterval) {
					IncreaseBGM ();
					begin.x += minInterval;
				} else if (Input.mousePosition.x - begin.x < -minInterval) {
					DecreaseBGM ();
					begin.x -= minInterval;
				}
			}
		}
		
		if (Input.GetMouseButtonUp (0)) {       //PC 电脑鼠标
			isMove = false;
		}
		
	}
	
	
	void OnGUI()
	{
		GUI.Label (new Rect (0, 0, Screen.width / 2, Screen.height / 2), notice);
	}
	
	/// <summary>
	/// Snaps value to n steps of 0.2, where n = round((value + 0.08) / 0.2), then writes n * 0.2
	/// back to GameData and draws it. Examples: 0.6 gives 3.4, so n is 3; 0 gives 0.4, so n is 0;
	/// 1.0 gives 5.4, so n is 5. The snap also removes float drift left by repeated += 0.2.
	/// </summary>
	void SetDot(float value, bool isSound)
	{
		int refreshValue = System.Convert.ToInt32((value + 0.08f) / 0.2f);
		int i = 0;
		if (isSound) {
			
			GameData.soundValue = refreshValue * 0.2f;
			// The switch is reset to x -0.2 and then moved 0.2 * (n - 1) along its own x axis, so
			// n of 0 and n of 1 share the leftmost spot, and n of 3 ends up 0.4 further along.
			soundSwitch.transform.position = new Vector3 (-0.2f , soundSwitch.transform.position.y, soundSwitch.transform.position.z);
			if (refreshValue > 0) {
				soundSwitch.transform.Translate (0.2f * (refreshValue - 1), 0, 0);
			}
			// While the channel is off, every dot is dark whatever the level, but the snapped
			// level and the switch position are still kept.
			if (!GameData.isOnSound) {	
				for (i = 0; i < soundDots.Length; i++) {
					soundDots [i].spriteId = soundDots [i].GetSpriteIdByName ("DarkDot");
				}
				return;
			}
			// The first n dots are lit and the rest are dark; i carries over from one loop to the
			// next, and an n larger than the dot count lights them all.
			for (; i < refreshValue && i < soundDots.Length; i ++) {
				soundDots[i].spriteId = soundDots[i].GetSpriteIdByName("LightDot");
			}
			for (; i < soundDots.Length; i++) {
				soundDots [i].spriteId = soundDots [i].GetSpriteIdByName ("DarkDot");
			}
		} else {
			GameData.bgmValue = refreshValue * 0.2f;
			bgmSwitch.transform.position = new Vector3 (-0.2f, bgmSwitch.transform.position.y, bgmSwitch.transform.position.z);
			if (refreshValue > 0) {
				bgmSwitch.transform.Translate (0.2f * (refreshValue - 1), 0, 0);
			}
			if (!GameData.isOnBgm) {	
				for (i = 0; i < bgmDots.Length; i ++) {
					bgmDots[i].spriteId = bgmDots[i].GetSpriteIdByName("DarkDot");
				}
				return;
			}
			for (; i < refreshValue && i < bgmDots.Length; i ++) {
				bgmDots[i].spriteId = bgmDots[i].GetSpriteIdByName("LightDot");
			}
			for (; i < bgmDots.Length; i ++) {
				bgmDots[i].spriteId = bgmDots[i].GetSpriteIdByName("DarkDot");
			}
        }
	}
	
	/// <summary>
	/// Dragging on a muted channel turns it on first. The 0.801 bound lets 0.8, even with float
	/// error, still step up to the top level of 1.0.
	/// </summary>
	void IncreaseSound()
	{
		if (!GameData.isOnSound) {
			SetSoundState ();
		}
		if (GameData.soundValue < 0.801) {
			GameData.soundValue += 0.2f;
			SetDot (GameData.soundValue, true);
			
		}
        
		SaveSoundSetting ();
	}
	
	void DecreaseSound()
	{
		if (!GameData.isOnSound) {
			SetSoundState ();
		}
		// With the 0.399 bound, 0.4 steps down to 0.2, but 0.2 stays where it is, so dragging
		// never lowers a level below 0.2.
		if (GameData.soundValue > 0.399) {
			GameData.soundValue -= 0.2f;
			SetDot (GameData.soundValue, true);
		}
		SaveSoundSetting ();
	}
	
	void IncreaseBGM()
	{
		if (!GameData.isOnBgm) {
			SetBGMState();
		}
		if (GameData.bgmValue < 0.801) {
			GameData.bgmValue += 0.2f;
			SetDot (GameData.bgmValue, false);
			// The camera's music volume follows the new snapped level at once.
			Camera.main.audio.volume = GameData.bgmValue;
		}
		SaveBgmSetting ();
	}
	
	void DecreaseBGM()
	{
		if (!GameData.isOnBgm) {
			SetBGMState ();
		}
		if (GameData.bgmValue > 0.399 ) {
			GameData.bgmValue  -= 0.2f;
			SetDot (GameData.bgmValue, false);
			Camera.main.audio.volume = GameData.bgmValue;
		}
		SaveBgmSetting ();
	}
	
	/// <summary>
	/// Saves level + 1 while music is on and the bare level while it is off, so 0.6 on is stored as
	/// 1.6 and 0.6 off is stored as 0.6.
	/// </summary>
	void SaveBgmSetting() {
		if (GameData.isOnBgm) {
			PlayerPrefs.SetFloat ("BgmValue", GameData.bgmValue + 1);
		} else {
			PlayerPrefs.SetFloat ("BgmValue", GameData.bgmValue);
		}
	}
	
	void SaveSoundSetting() {
		if (GameData.isOnSound) {
			PlayerPrefs.SetFloat ("SoundValue", GameData.soundValue + 1);
		} else {
			PlayerPrefs.SetFloat ("SoundValue", GameData.soundValue);
		}
	}
	
	/// <summary>
	/// Flips sound through GameData.SetSound, shows or hides the close sprite to match, then
	/// redraws the dots and saves.
	/// </summary>
	void SetSoundState()
	{
		GameData.SetSound (!GameData.isOnSound);
		if (GameData.isOnSound) {
            soundClose.renderer.enabled =  false;
		} else {
            soundClose.renderer.enabled = true;
		}
		SetDot (GameData.soundValue, true);
		SaveSoundSetting ();
	}
	
	void SetBGMState()
	{
		// The music flag is flipped directly here, and the camera's AudioSource is muted to match.
		GameData.isOnBgm = !GameData.isOnBgm;
		Camera.main.audio.mute = !GameData.isOnBgm;
		if (GameData.isOnBgm) {
			bgmClose.renderer.enabled = false;
		} else {
			bgmClose.renderer.enabled = true;
		}
		
		SetDot (GameData.bgmValue, false);
		SaveBgmSetting ();
	}
	
}
