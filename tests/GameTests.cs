// Plays the example's own scenes with its typed commands and checks what the player sees or what
// is saved: one test for each thing the game does, then the rules they rest on.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Tapping Aim, then Shoot, with the rifle left at its starting yaw hits the target (see the
	/// shooting test), and wait 10 covers the 1 + 9 seconds after which that test sees gameState 2.
	/// </summary>
	static readonly string[] Win = { "tap AimButton", "tap ShootButton", "wait 10" };

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test: saved prefs are
	/// wiped (CompletedLevels reads its default 0) and the main menu is loaded; the assembly
	/// disables parallel runs because PlayerPrefs and Time are shared static state.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Program.Start();
		Play("MainMenu");
	}

	/// <summary>
	/// Returns the screen text printed after the last command only; with no commands it returns
	/// null.
	/// </summary>
	static string Do(params string[] commands)
	{
		string screen = null;
		foreach (var command in commands)
			screen = Program.Do(command);
		return screen;
	}

	/// <summary>Loads the scene as the game does: fresh statistics, time running.</summary>
	static string Play(string scene, params string[] commands)
	{
		// Statistics are dropped and the clock reset before loading, because an earlier scene may
		// have left timeScale at 0 or 0.01.
		GameStatistics.DestroyInstance();
		Time.timeScale = 1;
		// Scenes are loaded by their index in Engine.scenes, found by name.
		Engine.Load(Array.IndexOf(Engine.scenes, scene));
		return Do(commands);
	}

	[Fact]
	public void BeginShowsTheLevelScreen()
	{
		var screen = Do("tap Begin");
		Assert.Contains("textures: 1=level", screen);
		Assert.DoesNotContain("Begin", screen);
	}

	[Fact]
	public void ALockedLevelStaysAndAnUnlockedOneLoadsItsBriefing()
	{
		// With prefs wiped only level 1 is open, so tapping 2 keeps the menu and shows 2 as
		// blocked; the trailing comma in "Level_1," keeps it from matching Level_10 or
		// Level_1gameplay.
		var screen = Do("tap Begin", "tap 2");
		Assert.Contains("scene MainMenu", screen);
		Assert.Contains("2=block", screen);
		Assert.Contains("scene Level_1,", Do("tap 1"));
	}

	[Fact]
	public void TheBriefingPlaysItsLevelOrGoesBack()
	{
		Assert.Contains("scene Level_7gameplay", Play("Level_7", "tap Play"));
		Assert.Contains("scene MainMenu", Play("Level_7", "tap Back"));
	}

	[Fact]
	public void DraggingTurnsTheRifleWithinItsYawRange()
	{
		// The rifle starts at yaw 90: dragging -10 gives 80, then +50 would give 130 but stops at
		// 120.
		Play("Level_1gameplay", "drag -10 0");
		Assert.Equal(80, Program.Find("Gun").transform.eulerAngles.y, 2);
		Do("drag 50 0");
		Assert.Equal(120, Program.Find("Gun").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void TheScopeShowsAndTheSliderSetsItsFieldOfView()
	{
		var screen = Play("Level_1gameplay", "tap AimButton");
		// The trailing newline makes the match exact, so a field of view such as 600 would not
		// pass.
		Assert.Contains("cameras: ScopeCam fov 60\n", screen);
		Assert.Contains("ShootButton=shoot, ScopeOverlay=scope", screen);
		Assert.Contains("ScopeCam fov 36", Do("touch 150 324"));
	}

	[Fact]
	public void ShootingTheTargetWinsSavesAndNextLoadsTheNextBriefing()
	{
		// Console output is captured because the hit sound and the ad are only written to the log.
		var log = new StringWriter();
		Console.SetOut(log);
		Do("tap Begin", "tap 1", "tap Play", "tap AimButton", "tap ShootButton", "wait 1");
		// One second after the hit, time runs at 0.01.
		Assert.Equal(0.01f, Time.timeScale);
		var screen = Do("wait 9");
		Assert.Contains("gameState 2", screen);
		Assert.Contains("StatusScreen=accomplished, MenuButton=menu, NextButton=next", screen);
		Assert.Contains("sound: hit", log.ToString());
		Assert.Contains("ad: cached interstitial shown", log.ToString());
		Assert.NotNull(Program.Find("HitParticles(Clone)"));
		Assert.Equal("Target", Program.Find("BulletCam").GetComponent<SmoothLookAt>().target.name);
		Assert.Equal(4, PlayerPrefs.GetInt("CompletedLevels", 0));
		Assert.Contains("scene Level_2,", Do("tap NextButton"));
	}

	[Fact]
	public void ShootingTheBrideLosesTwoSecondsLaterAndRetryReloads()
	{
		// A drag of 10 turns the rifle to yaw 100, onto the bride; the loss shows between 1.5 and
		// 2.5 seconds after the shot.
		Play("Level_1gameplay", "drag 10 0", "tap AimButton", "tap ShootButton");
		Assert.Contains("gameState 0", Do("wait 1.5"));
		var screen = Do("wait 1");
		Assert.Contains("gameState 3", screen);
		Assert.Contains("StatusScreen=failed, MenuButton=menu, NextButton=retry", screen);
		Assert.Equal(0, Time.timeScale);
		// Retry reloads with fresh statistics and restores normal time.
		Assert.Contains("scene Level_1gameplay, gameState -", Do("tap NextButton"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AMissBringsBackTheSideViewAndTheAimButton()
	{
		// At yaw 60 the shot misses; the bullet camera shows at once, and the side view is back
		// one second later.
		Assert.Contains("BulletCam", Play("Level_1gameplay", "drag -30 0", "tap AimButton", "tap ShootButton"));
		var screen = Do("wait 1");
		Assert.Contains("cameras: SideCam fov 60\n", screen);
		Assert.Contains("AimButton=aim", screen);
	}

	[Fact]
	public void ATimedLevelIsLostAtItsLimit()
	{
		// Level 2 has a 20-second limit: still playing at 19.9, lost by 20.1.
		Assert.Contains("gameState 0\n", Play("Level_2gameplay", "wait 19.9"));
		var screen = Do("wait 0.2");
		Assert.Contains("gameState 3", screen);
		Assert.Contains("StatusScreen=failed", screen);
	}

	[Fact]
	public void PauseStopsTimeResumeGoesOnAndMenuStartsFresh()
	{
		var screen = Play("Level_2gameplay", "wait 1", "tap PauseButton");
		Assert.Contains("gameState 1", screen);
		Assert.Contains("StatusScreen=paused, MenuButton=menu, NextButton=resume", screen);
		// While paused, time since load stays frozen, so after resuming the timer has not lost the
		// 3 paused seconds.
		var clock = Time.timeSinceLevelLoad;
		Do("wait 3");
		Assert.Equal(clock, Time.timeSinceLevelLoad);
		screen = Do("tap NextButton");
		Assert.Contains("gameState 0", screen);
		Assert.Contains("Timer \"Time Left - 18.9", screen);
		Assert.Contains("scene MainMenu, gameState -", Do("tap PauseButton", "tap MenuButton"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeReloadsTheLevelWithFreshStatistics()
	{
		// A drag of 20 leaves yaw at 110; the reload puts it back at 90.
		Assert.Contains("gameState 0", Play("Level_1gameplay", "drag 20 0"));
		Assert.Contains("scene Level_1gameplay, gameState -", Do("escape"));
		Assert.Equal(90, Program.Find("Gun").transform.eulerAngles.y, 2);
		Do("tap PauseButton", "escape");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PeopleWalkAndTheBrideWaitsFiveSeconds()
	{
		Play("Level_1gameplay", "wait 4");
		var bride = Program.Find("Bride");
		var walker = Program.Find("Walker").GetComponent<NavMeshAgent>();
		var firstPoint = walker.destination;
		Assert.False(bride.GetComponent<NavMeshAgent>().enabled);
		Do("wait 2");
		Assert.True(bride.GetComponent<NavMeshAgent>().enabled);
		Assert.True(bride.transform.position.z < -10.6f);
		Do("wait 4");
		Assert.NotEqual(firstPoint, walker.destination);
		// With two targets, one hit stops the target walking, and a second hit sequence still
		// leaves the count at 1.
		GameStatistics.instance.numberOfTargets = 2;
		Do(Win);
		Assert.False(Program.Find("Target").GetComponent<NavMeshAgent>().enabled);
		Do(Win);
		Assert.Equal(1, GameStatistics.instance.numberOfTargetsDestroyed);
	}

	[Fact]
	public void TheModelSpinsAndTheViewportFollowsItsCorners()
	{
		// After half a second the model has turned 30 degrees, and the preview's orthographic size
		// equals its viewport height.
		Do("wait 0.5");
		Assert.Equal(30, Program.Find("Model").transform.eulerAngles.y, 2);
		var preview = Program.Find("Preview").GetComponent<Camera>();
		Assert.Equal(0.4026, preview.rect.x, 4);
		Assert.Equal(0.4134, preview.rect.y, 4);
		Assert.Equal(0.1949, preview.rect.width, 4);
		Assert.Equal(0.1732, preview.rect.height, 4);
		Assert.Equal(0.1732, preview.orthographicSize, 4);
	}

	[Fact]
	public void ArrivalAnimationsOfLevelsThreeAndFour()
	{
		Play("Level_3gameplay", "wait 0.1");
		Assert.True(Program.Find("Target").GetComponent<Animator>().bools["ReachedTarget"]);
		Play("Level_4gameplay", "wait 0.1");
		var target = Program.Find("Target");
		Assert.True(target.GetComponent<Animator>().bools["TargetReached"]);
		Assert.Equal(0, target.GetComponent<NavMeshAgent>().speed);
	}

	[Fact]
	public void AReplayNeverLowersProgressAndLevelTenOffersOnlyTheMenu()
	{
		// Level 1 alone saves 4, so the higher saved 8 is kept; level 10 saves 22, and the newline
		// shows no Next button follows Menu.
		PlayerPrefs.SetInt("CompletedLevels", 8);
		Play("Level_1gameplay", Win);
		Assert.Equal(8, PlayerPrefs.GetInt("CompletedLevels", 0));
		var screen = Play("Level_10gameplay", Win);
		Assert.Contains("StatusScreen=accomplished, MenuButton=menu\n", screen);
		Assert.Equal(22, PlayerPrefs.GetInt("CompletedLevels", 0));
	}
}
