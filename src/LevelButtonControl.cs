/*
 * Configures one level button in the chooser. After a 0.1 s wait it reads the level number from
 * the button's name, loads that level's stored grade, and sets the number text, star sprites, lock
 * sprite and click handler. Played levels, level 1 and any level after a played one load after a
 * 0.5 s delay. Other levels show the lock sprite and either disable the button or open the lock
 * tooltip, depending on the previous page's grade total.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// This is used for the buttons in ChooseLevel

public class LevelButtonControl : MonoBehaviour {
	
	public tk2dUIItem button;
	public tk2dTextMesh levelNum;
	public tk2dSprite lockLevel;
	public tk2dSprite star1, star2, star3;
	
	/// <summary>
	/// Both stay -1 until loadStar has run.
	/// </summary>
	private int level=-1;
	private int grade=-1;
	
	void OnEnable () 
	{
		StartCoroutine(loadStar());
	}
	
	// the coroutine is attached to the level buttons' script bacause it need to wait for the names come into tk2dUIItem itself
	
	public IEnumerator loadStar()
	{
		yield return new WaitForSeconds(0.1f);
		
		// Everything after the first seven characters of the button's name must be digits, or
		// Convert.ToInt32 throws.
		level = Convert.ToInt32(button.name.Substring(7));
		grade = PlayerPrefs.GetInt("Level"+level.ToString(), -1);
		
		switch(grade)
		{
		case -1:
			star1.spriteId = star1.GetSpriteIdByName("DarkStar");
			star2.spriteId = star2.GetSpriteIdByName("DarkStar");
			star3.spriteId = star3.GetSpriteIdByName("DarkStar");
			
			// A level is open when the previous level has any stored grade, 0 included, or when it
			// is level 1.
			if (PlayerPrefs.GetInt("Level"+(level-1).ToString(), -1) > -1 || level == 1)
			{
				levelNum.text= level.ToString();
				levelNum.Commit();
				
				lockLevel.renderer.enabled = false;
				button.OnRelease+=LoadLevel;
				button.enabled = true;
			}
			else
			{
				// This checks the page before the level's own page: level 11 gives (10/10)-1,
				// which is page 0, and levels 1–10 give -1. Under 25 points the button is
				// disabled; otherwise clicking it shows the lock tooltip.
				if (GameData.CountPageGrades((level - 1)/10 - 1) < 25)
				{
					levelNum.text = String.Empty;
					levelNum.Commit();
					
					lockLevel.renderer.enabled = true;
					button.enabled = false;
				}
				else
				{
					levelNum.text = String.Empty;
					levelNum.Commit();
					
					lockLevel.renderer.enabled = true;
					button.OnRelease+=ShowLevelLockNotice;
					button.enabled = true;
				}
			}
			
			break;
		case 0:
			levelNum.text= level.ToString();
			levelNum.Commit();
			
			lockLevel.renderer.enabled = false;
			star1.spriteId = star1.GetSpriteIdByName("DarkStar");
			star2.spriteId = star2.GetSpriteIdByName("DarkStar");
			star3.spriteId = star3.GetSpriteIdByName("DarkStar");
			
			button.OnRelease+=LoadLevel;
			break;
		case 1:
			levelNum.text= level.ToString();
			levelNum.Commit();
			
			lockLevel.renderer.enabled = false;
			star1.spriteId = star1.GetSpriteIdByName("LightStar");
			star2.spriteId = star2.GetSpriteIdByName("DarkStar");
			star3.spriteId = star3.GetSpriteIdByName("DarkStar");
			
			button.OnRelease+=LoadLevel;
			break;
		case 2:
			levelNum.text= level.ToString();
			levelNum.Commit();
			
			lockLevel.renderer.enabled = false;
			star1.spriteId = star1.GetSpriteIdByName("LightStar");
			star2.spriteId = star2.GetSpriteIdByName("LightStar");
			star3.spriteId = star3.GetSpriteIdByName("DarkStar");
			
			button.OnRelease+=LoadLevel;
			break;
		case 3:
			levelNum.text= level.ToString();
			levelNum.Commit();
			
			lockLevel.renderer.enabled = false;
			star1.spriteId = star1.GetSpriteIdByName("LightStar");
			star2.spriteId = star2.GetSpriteIdByName("LightStar");
			star3.spriteId = star3.GetSpriteIdByName("LightStar");
			
			button.OnRelease+=LoadLevel;
			break;
		}
	}
	
	void OnDisable () 
	{
		// Both handlers are removed whichever one was added; removing a handler that was never
		// added does nothing in C#.
		button.OnRelease-=LoadLevel;
		button.OnRelease-=ShowLevelLockNotice;
	}
	
	private void LoadLevel () 
	{
		StartCoroutine(WaitAndLoadLevel(0.5f));
	}
	
	private IEnumerator WaitAndLoadLevel(float waitTime)
	{
		Debug.Log("Beging Loading");
		yield return new WaitForSeconds(waitTime);
		
		GameData.CloseBannerAd();
		// The chosen level is stored before GameData.WaitAndLoadLevel is started with no extra
		// wait.
		GameData.currentLevel = level;
		
		StartCoroutine(GameData.WaitAndLoadLevel(0));
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void ShowLevelLockNotice()
	{
		// This requires an active object named LevelLockTooltip and keeps the tooltip up for 2
		// seconds.
		GameObject.Find("LevelLockTooltip").GetComponent<LevelLockTooltip>().Show(2);
	}
}
