using UnityEngine;
using System.Collections;

/// <summary>
/// State that all scenes share, and the calls that several screens make.
/// </summary>
public class GameData {
	// Store pages opened by More games and Rate.
	public const string moreGameUrl = "market://search?q=car%20parking";
	public const string rateUrl = "market://details?id=com.example.carparking";
	
	public static bool firstLoad = true;
	public static bool isPC = true;
	public static bool isEnglishVersion;
	public static bool isOnSound = true;
	public static float soundValue = 0.6f;
	public static bool isOnBgm = true;
	public static float bgmValue = 0.6f;
	public static int currentLevel = 1;
	public static int chooseLevelPage = 0;
	public static GameObject loadingPlayerPrefs;
	
	// The try in play.
	public static bool isStop;
	public static bool isWin;
	public static bool isGameOver;
	public static float gameTime;
	
	// Seconds to play a level, and the seconds left that give three, two and one stars.
	public static float levelTime = 60;
	public static float winGold = 40;
	public static float winSilver = 25;
	public static float winCopper = 10;
	
	public static void OnInitGame () {
		Reset ();
	}
	
	public static void Reset () {
		isStop = false;
		isWin = false;
		isGameOver = false;
		gameTime = levelTime;
	}
	
	public static void SetSound (bool on) {
		isOnSound = on;
	}
	
	public static void FreshLanguage () {
		isEnglishVersion = Application.systemLanguage != SystemLanguage.Chinese;
	}
	
	// The grades saved for the ten levels of a page; page 0 holds levels 1 to 10.
	public static int CountPageGrades (int page) {
		int sum = 0;
		for (int level = page * 10 + 1; level <= page * 10 + 10; level++) {
			sum += PlayerPrefs.GetInt ("Level" + level, 0);
		}
		return sum;
	}
	
	// The Loading scene's changeScene then loads the level.
	public static IEnumerator WaitAndLoadLevel (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		Reset ();
		changeScene.changeSceneName = "Level" + currentLevel;
		Application.LoadLevel ("Loading");
	}
	
	public static void OnInitAd () {
		Ads.Init ();
	}
	
	public static void ShowBannerAd () {
		Ads.ShowBanner ();
	}
	
	public static void CloseBannerAd () {
		Ads.CloseBanner ();
	}
	
	public static void OnFullScreenGiftAd () {
		Ads.ShowFullScreen ();
	}
	
	public static void OnMoreGame () {
		Application.OpenURL (moreGameUrl);
	}
	
	public static void OnRate () {
		Application.OpenURL (rateUrl);
	}
	
	public static void OnQuit () {
		Application.Quit ();
	}
}
