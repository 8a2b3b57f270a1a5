/*
 * Drives the game end to end through Program.Run text commands and checks the scene, objects,
 * prefs and game data afterwards. xUnit builds a new GameTests for each test, so the constructor
 * redirects the console and calls Program.Start once per test. Run feeds commands in order and
 * returns the captured console text. Find, Sprite, Level and Scene read the live objects and the
 * loaded scene. Grade, Enter and Win chain common command sequences so each test starts from the
 * state it needs.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time, each from a fresh start.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays the game by the example's commands, from StartSurface.
public class GameTests {
	/// <summary>
	/// Gathers all console output for the test. It is never cleared, so text that Run returns also
	/// holds output from earlier calls in the same test.
	/// </summary>
	StringWriter output = new StringWriter ();

	public GameTests () {
		// The console is redirected before Program.Start, so anything written during start-up is
		// captured as well.
		Console.SetOut (output);
		Program.Start ();
	}

	/// <summary>
	/// Passes each line to Program.Run in the given order. It returns the whole output since
	/// construction, not only the output of these lines.
	/// </summary>
	string Run (params string[] lines) {
		foreach (string line in lines) Program.Run (line);
		return output.ToString ();
	}
	/// <summary>
	/// GameObject.Find returns the first object with this name that is active in the hierarchy, so
	/// an inactive or absent object gives null.
	/// </summary>
	static GameObject Find (string name) { return GameObject.Find (name); }
	/// <summary>
	/// Throws if the object is absent or has no tk2dSprite. Otherwise it returns the name behind
	/// the sprite's current id.
	/// </summary>
	static string Sprite (string name) { return Find (name).GetComponent<tk2dSprite> ().CurrentSprite.name; }
	static LevelButtonControl Level (int level) { return Find ("Button_" + level).GetComponent<LevelButtonControl> (); }
	static string Scene { get { return Application.loadedLevelName; } }

	// Levels 1 to last graded, each with the grade given.
	void Grade (int last, int grade) {
		// Sends one pref command per level. For example, Grade (9, 3) writes Level1 through Level9
		// as 3.
		for (int n = 1; n <= last; n++) Run ("pref Level" + n + " " + grade);
	}
	void Enter (int level) {
		Run ("click b_StartGame", "wait 0.2", "click Button_" + level, "wait 1");
	}
	/// <summary>
	/// Moves the car into the bay. The 1.1 seconds pass the one-second hold that wins, and the
	/// further 3 seconds let the win menu finish showing its buttons.
	/// </summary>
	void Win (int level) {
		Enter (level);
		Run ("move Car 0 0.5 10", "wait 1.1", "wait 3");
	}

	[Fact]
	public void StartScreenSlidesInAppliesSettingsAndOpensEachScreen () {
		Run ("pref BgmValue 0.4", "click b_Help", "click b_Goback", "wait 2.1");
		Assert.True (Ads.bannerUp);
		Assert.Equal (-1.28f, Find ("b_StartGame").transform.position.x, 3);
		Assert.Equal (-1.05f, Find ("b_Quit").transform.position.x, 3);
		Assert.True (Camera.main.audio.mute);
		Assert.Equal (0.4f, Camera.main.audio.volume, 3);
		string said = Run ("click b_MoreGame", "click b_Grade", "key escape");
		Assert.Contains ("Open URL " + GameData.moreGameUrl, said);
		Assert.Contains ("Open URL " + GameData.rateUrl, said);
		Assert.False (Engine.quit);
		// The escape key only quits after the android command; the same key at 485 left
		// Engine.quit false.
		Run ("android", "key escape");
		Assert.True (Engine.quit);
		// Engine.quit stays set across commands, so it is cleared here to show that b_Quit alone
		// sets it again.
		Engine.quit = false;
		Run ("click b_Quit");
		Assert.True (Engine.quit);
		Run ("click b_Setting");
		Assert.Equal ("Setting", Scene);
		Run ("click b_Goback", "click b_Help");
		Assert.Equal ("Help", Scene);
		// A nonzero page is set first to show that b_StartGame resets it to 0.
		GameData.chooseLevelPage = 3;
		Run ("click b_Goback", "click b_StartGame");
		Assert.Equal ("ChooseLevel", Scene);
		Assert.Equal (0, GameData.chooseLevelPage);
	}

	[Fact]
	public void SettingsTapsToggleAndDragsChangeSoundAboveAndMusicBelow () {
		Run ("click b_Setting", "wait 0.1", "click b_Sound", "click b_Bgm");
		Assert.True (Find ("SoundClose").renderer.enabled);
		Assert.Equal ("DarkDot", Sprite ("SoundDot1"));
		Assert.True (Camera.main.audio.mute);
		// A drag of 50 pixels right, above the middle, moves sound from its start to 0.8. While
		// sound is on, the pref holds the level plus one: 0.8 + 1 = 1.8.
		Run ("mouse down 100 300", "mouse move 150 300", "mouse up 150 300");
		Assert.True (GameData.isOnSound);
		Assert.Equal (0.8f, GameData.soundValue, 3);
		Assert.Equal ("LightDot", Sprite ("SoundDot4"));
		Assert.Equal (1.8f, PlayerPrefs.GetFloat ("SoundValue", 0), 3);
		// The same drag leftwards, below the middle, changes music instead. It unmutes the music
		// and saves 0.4 + 1 = 1.4.
		Run ("android", "touch began 300 100", "touch moved 250 100", "touch ended 250 100");
		Assert.False (Camera.main.audio.mute);
		Assert.Equal (0.4f, GameData.bgmValue, 3);
		Assert.Equal (1.4f, PlayerPrefs.GetFloat ("BgmValue", 0), 3);
		Run ("click b_Goback");
		Assert.Equal ("StartSurface", Scene);
	}

	[Fact]
	public void SettingsStopAtTheLimitsAndSaveTheLevelPlusOneWhileOn () {
		// A saved 1.4 reads back as sound on at 0.4.
		Run ("pref SoundValue 1.4", "click b_Help", "click b_Goback", "wait 0.1");
		Assert.True (GameData.isOnSound);
		Assert.Equal (0.4f, GameData.soundValue, 3);
		// Dragging far right stops at 1, saved as 2.
		Run ("click b_Setting", "mouse down 100 300", "mouse move 400 300", "wait 0.2");
		Assert.Equal (1f, GameData.soundValue, 3);
		Assert.Equal (2f, PlayerPrefs.GetFloat ("SoundValue", 0), 3);
		// Dragging far left stops at 0.2, not 0.
		Run ("mouse move -400 300", "wait 0.4", "mouse up -400 300");
		Assert.Equal (0.2f, GameData.soundValue, 3);
		Run ("click b_Sound");
		// With sound switched off, the pref holds the bare level, 0.2.
		Assert.Equal (0.2f, PlayerPrefs.GetFloat ("SoundValue", 0), 3);
		Run ("click b_Goback", "wait 0.1");
		Assert.False (GameData.isOnSound);
		Assert.Equal (0.2f, GameData.soundValue, 3);
	}

	[Fact]
	public void HelpSwipesMoveThePagesAndDotsAndBounceAtTheEnd () {
		// A 200-pixel swipe from right to left turns to the next page and moves the light dot
		// along.
		Run ("click b_Help", "mouse down 600 240", "mouse up 400 240", "wait 0.6");
		Assert.Equal (-3.5f, Find ("HelpPage1").transform.position.x, 3);
		Assert.Equal (0f, Find ("HelpPage2").transform.position.x, 3);
		Assert.Equal ("DarkDot", Sprite ("HelpDot1"));
		Assert.Equal ("LightDot", Sprite ("HelpDot2"));
		// The second swipe reaches page 3 and the third is past the end. Page 3 then sits at -0.5
		// before settling back at 0 after 0.6 seconds.
		Run ("touch began 600 240", "touch ended 400 240", "wait 0.6", "touch began 600 240", "touch ended 400 240");
		Assert.Equal (-0.5f, Find ("HelpPage3").transform.position.x, 3);
		Run ("wait 0.6");
		Assert.Equal (0f, Find ("HelpPage3").transform.position.x, 3);
		Assert.Equal ("LightDot", Sprite ("HelpDot3"));
		Run ("click b_Goback");
		Assert.Equal ("StartSurface", Scene);
	}

	[Fact]
	public void ChooserShowsGradesAndLocksAndLoadsAnOpenLevel () {
		Grade (9, 3);
		// Level1 is overwritten to 1 after Grade, so level 1 shows one light star while level 9
		// shows three. Level 10 opens because level 9 has a grade; level 11 stays locked.
		Run ("pref Level1 1", "click b_StartGame", "wait 0.2");
		Assert.Equal ("LightStar", Level (1).star1.CurrentSprite.name);
		Assert.Equal ("DarkStar", Level (1).star2.CurrentSprite.name);
		Assert.Equal ("LightStar", Level (9).star3.CurrentSprite.name);
		Assert.Equal ("10", Level (10).levelNum.text);
		Assert.False (Level (10).lockLevel.renderer.enabled);
		Assert.True (Level (11).lockLevel.renderer.enabled);
		Run ("click Button_11");
		Assert.Equal (1f, Find ("LevelLockTooltip").transform.localScale.x);
		Run ("wait 2.3");
		Assert.Equal (0f, Find ("LevelLockTooltip").transform.localScale.x);
		Run ("click Button_10", "wait 1");
		Assert.Equal ("Level10", Scene);
		Assert.Equal (10, GameData.currentLevel);
	}

	[Fact]
	public void ALevelOpensWhenTheOneBeforeHasAnyGradeAndLevelOneAlways () {
		// Only Level4 is saved, and as 0. Level 1 opens regardless, level 2 stays shut because
		// level 1 has no grade, and level 5 opens because a grade of 0 still counts.
		Run ("pref Level4 0", "click b_StartGame", "wait 0.2");
		Assert.Equal ("1", Level (1).levelNum.text);
		Assert.False (Level (2).button.enabled);
		Assert.Equal ("5", Level (5).levelNum.text);
		Assert.False (Level (5).lockLevel.renderer.enabled);
		Assert.True (Level (6).lockLevel.renderer.enabled);
		Assert.False (Level (6).button.enabled);
	}

	[Fact]
	public void NextIntoALockedPageShowsThatPageItsLockAndTheTooltip () {
		// The page totals 3 × 7 + 0 + 0 plus 3 for the quick win of level 10, which is 24. That is
		// one short of the 25 reached in the next test.
		Grade (7, 3);
		Run ("pref Level8 0", "pref Level9 0");
		Win (10);
		Run ("click b_Next", "wait 0.6");
		Assert.Equal ("ChooseLevel", Scene);
		Assert.Equal (0f, Find ("Page2").transform.position.x, 3);
		Assert.Contains ("PageLock plays", output.ToString ());
		Assert.NotNull (Find ("PageLockTooltip"));
		// The tooltip is shown by hand so that OK can be seen hiding it again.
		Find ("LevelLockTooltip").transform.localScale = new Vector3 (1, 1, 1);
		Run ("click b_OK", "wait 0.6");
		Assert.Equal (0f, Find ("Page1").transform.position.x, 3);
		Assert.Null (Find ("PageLockTooltip"));
		Assert.Equal (0f, Find ("LevelLockTooltip").transform.localScale.x);
		// The lock closes and stays shown.
		Run ("wait 3.5");
		Assert.Equal (1f, Find ("PageLock").transform.localScale.x);
		Assert.Equal (2f, Find ("Lock1").transform.position.y, 3);
	}

	[Fact]
	public void TwentyFivePointsOnAPageOpenTheNextPage () {
		Grade (7, 3);
		// With Level8 at 1, the total is 3 × 7 + 1 + 0 + 3 = 25. Next then loads level 11.
		Run ("pref Level8 1", "pref Level9 0");
		Win (10);
		Run ("click b_Next", "wait 1.7");
		Assert.Equal ("Level11", Scene);
	}

	[Fact]
	public void NextShowsTheLoadingWidgetThenTheLoadingProgress () {
		Win (1);
		Run ("click b_Next", "wait 0.5");
		Assert.True (Find ("LoadingCar").transform.position.x > -2);
		Assert.True (Find ("LoadingStripe").transform.localScale.x > 0.05f);
		Run ("wait 1");
		Assert.Equal ("Loading", Scene);
		Run ("wait 0.04");
		Assert.Equal ("0.25", Find ("Loading").GetComponent<tk2dTextMesh> ().text);
		Run ("wait 0.1");
		Assert.Equal ("Level2", Scene);
	}

	[Fact]
	public void SteeringWheelTurnsWithTheFingerClampsAndSpringsBack () {
		Enter (1);
		PanCtrl wheel = Find ("SteeringWheel").GetComponent<PanCtrl> ();
		// The finger goes from (170, 90) to (100, 160), a quarter turn about (100, 90), so the
		// wheel reads 90.
		Run ("touch began 170 90", "touch moved 100 160");
		Assert.Equal (90f, wheel.angle, 1);
		Assert.Equal (90f, wheel.transform.eulerAngles.z, 1);
		// Steps along the same circle of radius 70 from 95 to 895 degrees in tens. That is far
		// past a full turn, and the wheel stops at 360.
		for (int a = 95; a < 900; a += 10) {
			Run ("touch moved " + (int)Math.Round (100 + 70 * Math.Cos (a * Math.PI / 180)) + " " + (int)Math.Round (90 + 70 * Math.Sin (a * Math.PI / 180)));
		}
		Assert.Equal (360f, wheel.angle, 3);
		// Letting go springs the wheel back from 360 to 309 within a second.
		Run ("touch ended 100 160", "wait 1");
		Assert.Equal (309f, wheel.angle, 1);
		// A touch that the system cancels lets go of the wheel too.
		Run ("touch began 170 90", "touch moved 100 160", "touch canceled 100 160", "wait 1");
		Assert.Equal (309f, wheel.angle, 1);
	}

	[Fact]
	public void WheelsSitOnTheGroundHangInTheAirAndSpinWithTheCar () {
		Enter (1);
		Transform wheel = Find ("Wheel1").transform;
		Assert.Equal (0.3f, wheel.position.y, 3);
		// A push of 3 along z for 0.06 seconds turns the wheel between 30 and 40 degrees about x.
		Run ("push Car 0 0 3", "wait 0.06");
		Assert.InRange (wheel.eulerAngles.x, 30, 40);
		// Lifted 5 units, the wheel hangs 0.3 below the car instead of resting at ground height.
		Run ("move Car 0 5 0");
		Assert.Equal (4.7f, wheel.position.y, 3);
	}

	[Fact]
	public void TouchingTheObstacleEndsTheTryWithASoundAndVibration () {
		Enter (1);
		string said = Run ("move Car 3.5 0.5 0", "push Car 2 0 0", "wait 0.5");
		Assert.True (GameData.isGameOver);
		Assert.Contains ("HitSound plays, volume 0.6", said);
		Assert.Contains ("Vibrate", said);
	}

	[Fact]
	public void CarHeldInTheBayForASecondWinsAndStopsTheGame () {
		Enter (1);
		// A heading of 350 is ten degrees off and still parks. The menu appears only once the hold
		// passes one second, between 0.9 and 1.1 seconds.
		Run ("move Car 0 0.5 10 350", "wait 0.9");
		Assert.Null (Find ("WinMenu"));
		Run ("wait 0.2");
		Assert.NotNull (Find ("WinMenu"));
		Assert.True (GameData.isWin);
		Assert.True (Find ("Car").rigidbody.isKinematic);
	}

	[Fact]
	public void ParkingFailsThirtyDegreesOffOrAfterACrash () {
		Enter (1);
		Run ("move Car 0 0.5 10 30", "wait 1.5");
		Assert.Null (Find ("WinMenu"));
		// The car first hits the obstacle and is then stopped and put in the bay. The crash
		// already ended the try, so no win follows.
		Run ("move Car 3.5 0.5 0", "push Car 2 0 0", "wait 0.5", "push Car 0 0 0", "move Car 0 0.5 10", "wait 1.5");
		Assert.True (GameData.isGameOver);
		Assert.Null (Find ("WinMenu"));
	}

	[Fact]
	public void WinMenuGradesByTheTimeLeftThenShowsTheButtonsResetAndChoose () {
		Enter (1);
		// After waiting 20 seconds the win earns two stars, so the third star's sound at pitch 1.6
		// never plays and s3 stays at scale 0.
		string said = Run ("wait 20", "move Car 0 0.5 10", "wait 1.1", "wait 2.5");
		Assert.Contains ("StarSound plays, volume 0.6, pitch 1.2", said);
		Assert.DoesNotContain ("pitch 1.6", said);
		Assert.Equal (0f, Find ("s3").transform.localScale.x);
		Assert.Equal (1f, Find ("b_Next").transform.localScale.x);
		Assert.Contains ("WinSound plays", said);
		Assert.Contains ("Ads: full-screen ad", said);
		Assert.Equal (2, PlayerPrefs.GetInt ("Level1", -1));
		Run ("click b_WinReset");
		Assert.Equal ("Level1", Scene);
		Assert.Null (Find ("WinMenu"));
		// A quicker second win raises the saved grade of level 1 from 2 to 3.
		Run ("move Car 0 0.5 10", "wait 1.1", "click b_WinChoose");
		Assert.Equal ("ChooseLevel", Scene);
		Assert.Equal (3, PlayerPrefs.GetInt ("Level1", -1));
	}

	[Fact]
	public void GradeFollowsEachThresholdAndNeverFalls () {
		GameData.currentLevel = 1;
		// The pairs give the thresholds: under 10 is 0, from 10 is 1, from 25 is 2 and from 40 is
		// 3. The last case, time 0 with prefs kept, shows a stored 3 isn't lowered.
		float[] times = { 9.9f, 10, 24.9f, 25, 39.9f, 40, 0 };
		int[] grades = { 0, 1, 1, 2, 2, 3, 3 };
		for (int i = 0; i < times.Length; i++) {
			if (i < times.Length - 1) PlayerPrefs.DeleteAll ();
			GameData.gameTime = times [i];
			// The win menu is built straight from its prefab and given one frame, without playing
			// the level.
			UnityEngine.Object.Instantiate (Resources.Load ("Prefab/WinMenu"));
			Engine.Frame ();
			Assert.Equal (grades [i], PlayerPrefs.GetInt ("Level1", -1));
		}
	}

	[Fact]
	public void PauseFreezesTheCarAndTheTimeContinueResumesResetReloads () {
		Enter (1);
		Run ("push Car 0 0 1", "click b_Pause");
		Assert.NotNull (Find ("StopMenu"));
		// Neither the game time nor the car's z may change while paused.
		float time = GameData.gameTime, z = Find ("Car").transform.position.z;
		string said = Run ("wait 1", "click b_More", "click b_Rate");
		Assert.Equal (time, GameData.gameTime);
		Assert.Equal (z, Find ("Car").transform.position.z);
		Assert.Contains ("Open URL " + GameData.rateUrl, said);
		Run ("click b_Continue", "wait 1");
		Assert.Null (Find ("StopMenu"));
		// After Continue the time counts down again, and the car keeps its velocity of 1 along z.
		Assert.True (GameData.gameTime < time);
		Assert.Equal (1f, Find ("Car").rigidbody.velocity.z);
		Run ("click b_Pause", "click b_Reset", "wait 1.6");
		Assert.Equal ("Level1", Scene);
		Assert.Equal (0f, Find ("Car").transform.position.z);
		Run ("click b_Pause", "click b_Choose");
		Assert.Equal ("ChooseLevel", Scene);
		Run ("wait 0.2", "click Button_1", "wait 1", "click b_Pause", "click b_Back");
		Assert.Equal ("StartSurface", Scene);
	}

	[Fact]
	public void NoticeOkRemovesIt () {
		Enter (1);
		Run ("click b_NotifyOK");
		Assert.Null (Find ("ParkingNotify"));
	}

	[Fact]
	public void EnglishArtReplacesSpritesUnlessTheSystemIsChinese () {
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo ("en-US");
		Run ("wait 0.1");
		Assert.Equal ("TitleEN", Sprite ("Title"));
		CultureInfo.CurrentCulture = new CultureInfo ("zh-CN");
		// The game is started anew under zh-CN, so the title keeps its Chinese art.
		Program.Start ();
		Run ("wait 0.1");
		CultureInfo.CurrentCulture = culture;
		Assert.Equal ("Title", Sprite ("Title"));
	}
}
