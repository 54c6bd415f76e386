/*
 * Runs a level's flow on top of the shared GameStatistics: it copies this level's target count and
 * number into it, watches gameState and the destroyed-target count each frame, and shows the
 * pause, win or fail screen. gameState 0 means play, 1 paused, 2 won and 3 failed. The win, fail
 * and pause paths set Time.timeScale to 0, and the main menu and next-level buttons set it back to
 * 1. One next-level button resumes, advances or retries according to gameState, with its texture
 * swapped to match. A win also records progress in PlayerPrefs and shows a Chartboost interstitial
 * cached at start.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class GameManager : MonoBehaviour 
{

	GameStatistics stats;
	public GUITexture missionStatusScreen;
	public GUITexture mainMenuButton;
	public GUITexture nextLevelButton;
	public Texture[] missionStatusScreens;
	public Texture[] buttonOptions;
	public GUITexture pauseButton;
	public int numberOfTargets;
	public int level;
	public bool isTimeBased;
	public float timeLimit;
	float startTime;
	public GUIText timeRemainingText;
	float remainingTime;
	public float successEndDelay;
	// Use this for initialization
	void Start ()
	{
		stats = GameStatistics.GetInstance("GameManager");
		Chartboost.cacheInterstitial(CBLocation.Default);
		stats.numberOfTargets = numberOfTargets;
		stats.level = level;
		// The status screen is the screen size divided by just under 1, so it slightly exceeds the
		// screen; on 1920 by 1080 that is about 2048 by 1083.
		missionStatusScreen.pixelInset = new Rect (0, 0, Screen.width / 0.9374f, Screen.height / 0.9968f);
		// Menu buttons take about 31% of the width and 6.6% of the height.
		mainMenuButton.pixelInset = new Rect (0, 0, Screen.width / 3.178f, Screen.height / 15.238f);
		nextLevelButton.pixelInset = new Rect (0, 0, Screen.width / 3.178f, Screen.height / 15.238f);
		pauseButton.pixelInset = new Rect (0, 0, Screen.width / 15f, Screen.width / 15f);
		timeRemainingText.fontSize = Mathf.RoundToInt (Screen.width / 40f);
		if(isTimeBased)
		{
			timeRemainingText.gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The countdown is checked only during play.
		if (stats.gameState == 0 && isTimeBased)
		{
			TimeManager();
		}
	
		// Setting gameState to 2 right away makes this branch fire once; the win screen then waits
		// successEndDelay seconds in DelayEnd. A numberOfTargets of 0 matches at once.
		if (stats.numberOfTargets == stats.numberOfTargetsDestroyed && stats.gameState != 2)
		{
			stats.gameState = 2;
			pauseButton.gameObject.SetActive(false);
			StartCoroutine(DelayEnd(successEndDelay));
		}
		// The activeSelf check keeps the fail screen from being rebuilt every frame; failure is
		// raised by TimeManager or by NPCWalkCharacterScript.DelayEnd.
		if (stats.gameState == 3 && !missionStatusScreen.gameObject.activeSelf)
		{
			ShowMissionFailedScreen();
			pauseButton.gameObject.SetActive(false);
			Time.timeScale = 0;
		}
		// Only touch 0 counts, and each button acts on release over its own area and only while
		// visible.
		if (Input.touchCount > 0)
		{
			if (mainMenuButton.HitTest(Input.GetTouch(0).position) && mainMenuButton.gameObject.activeSelf)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					GameStatistics.DestroyInstance();
					Time.timeScale = 1;
					Application.LoadLevel(0);
				}
			}
			if (nextLevelButton.HitTest(Input.GetTouch(0).position) && nextLevelButton.gameObject.activeSelf)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if (stats.gameState == 1)
					{
						//pause screen
						HidePauseGameScreen();
						stats.gameState = 0;
						Time.timeScale = 1;
					}
					else if (stats.gameState == 2)
					{
						//win screen
						GameStatistics.DestroyInstance();
						Time.timeScale = 1;
						// The next scene is picked by name: Level_Ngameplay loads Level_N+1 for N
						// from 1 to 9, and any other name loads nothing.
						if(Application.loadedLevelName == "Level_1gameplay")
						{
							Application.LoadLevel("Level_2");
						}
						else if (Application.loadedLevelName == "Level_2gameplay")
						{
							Application.LoadLevel("Level_3");
						}
						else if (Application.loadedLevelName == "Level_3gameplay")
						{
							Application.LoadLevel("Level_4");
						}
						else if (Application.loadedLevelName == "Level_4gameplay")
						{
							Application.LoadLevel("Level_5");
						}
						else if (Application.loadedLevelName == "Level_5gameplay")
						{
							Application.LoadLevel("Level_6");
						}
						else if (Application.loadedLevelName == "Level_6gameplay")
						{
							Application.LoadLevel("Level_7");
						}
						else if (Application.loadedLevelName == "Level_7gameplay")
						{
							Application.LoadLevel("Level_8");
						}
						else if (Application.loadedLevelName == "Level_8gameplay")
						{
							Application.LoadLevel("Level_9");
						}
						else if (Application.loadedLevelName == "Level_9gameplay")
						{
							Application.LoadLevel("Level_10");
						}
					}
					else if (stats.gameState == 3)
					{
						//lose screen retry
						GameStatistics.DestroyInstance();
						Time.timeScale = 1;
						Application.LoadLevel(Application.loadedLevel);
					}
				}
			}
			// Pausing freezes time and sets gameState 1, which the next-level button reads to
			// resume.
			if (pauseButton.HitTest(Input.GetTouch(0).position) && pauseButton.gameObject.activeSelf)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					ShowPauseGameScreen();
					stats.gameState = 1;
					Time.timeScale = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Index 0 of both texture arrays is the pause variant, 1 the win variant and 2 the fail
	/// variant, so each array needs at least three entries.
	/// </summary>
	public void ShowMissionFailedScreen()
	{
		missionStatusScreen.texture = missionStatusScreens[2];
		missionStatusScreen.gameObject.SetActive(true);
		mainMenuButton.gameObject.SetActive(true);
		nextLevelButton.texture = buttonOptions[2];
		nextLevelButton.gameObject.SetActive(true);
	}
	
	public void ShowMissionAccomplishedScreen()
	{
		// CompletedLevels defaults to 2 and is raised to loadedLevel + 2 only when it is not
		// already beyond loadedLevel; a win with build index 4 loaded stores 6, which unlocks
		// button 3 in LevelButtonsScript (6 >= 3 * 2).
		if(PlayerPrefs.GetInt("CompletedLevels", 2) <= Application.loadedLevel)
		{
			PlayerPrefs.SetInt("CompletedLevels", Application.loadedLevel + 2);
			PlayerPrefs.Save(); 
		}
		missionStatusScreen.texture = missionStatusScreens[1];
		missionStatusScreen.gameObject.SetActive(true);
		mainMenuButton.gameObject.SetActive(true);
		nextLevelButton.texture = buttonOptions[1];
		// Level 10 gets no next-level button.
		if (stats.level != 10)
			nextLevelButton.gameObject.SetActive(true);
		
		Chartboost.showInterstitial(CBLocation.Default);
	}
	
	public void ShowPauseGameScreen()
	{
		missionStatusScreen.texture = missionStatusScreens[0];
		missionStatusScreen.gameObject.SetActive(true);
		mainMenuButton.gameObject.SetActive(true);
		nextLevelButton.texture = buttonOptions[0];
		nextLevelButton.gameObject.SetActive(true);
		timeRemainingText.gameObject.SetActive(false);
	}
	
	public void HidePauseGameScreen()
	{
		missionStatusScreen.gameObject.SetActive(false);
		mainMenuButton.gameObject.SetActive(false);
		nextLevelButton.gameObject.SetActive(false);
		if(isTimeBased)
		{
			timeRemainingText.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time; timeScale drops to 0 only after the win screen is shown.
	/// </summary>
	public IEnumerator DelayEnd(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		ShowMissionAccomplishedScreen();
		Time.timeScale = 0;
	}
	
	public void TimeManager()
	{
		// Rounding works by scaling by 100: with timeLimit 60 and 12.3456 seconds elapsed, 47.6544
		// becomes 4765 and shows as 47.65.
		remainingTime = Mathf.Round ((timeLimit - (Time.timeSinceLevelLoad - startTime)) * 100)/100;
		timeRemainingText.text = "Time Left - " + remainingTime;
		// Reaching the limit sets gameState 3, which Update turns into the fail screen.
		if (Time.timeSinceLevelLoad - startTime >= timeLimit)
		{
			stats.gameState = 3;
		}
	}
}
