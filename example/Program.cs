// The example host: plays the Unity player's part for the game's scripts. It holds the build
// settings, builds each scene from the real scripts with named blank placeholders for art, reads
// typed commands on standard input and prints what the screen shows after each.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string Help = "commands: tap NAME, touch X Y, drag DX DY, escape, wait SECONDS, show NAME";

	/// <summary>
	/// Shows the help and the scene as just built, before any frame has run, then handles one
	/// command per input line until standard input ends.
	/// </summary>
	public static void Main()
	{
		Start();
		Console.WriteLine(Help + "\n" + Shown());
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Do(line));
	}

	/// <summary>Index 0 MainMenu; for n = 1..10, index 2n-1 Level_n (briefing) and 2n Level_ngameplay.</summary>
	public static void Start()
	{
		// Twenty-one names: MainMenu at 0, then for n = 3 Level_3 at index 5 and Level_3gameplay
		// at index 6, matching the index rule above.
		Engine.scenes = Enumerable.Range(1, 10).SelectMany(n => new[] { "Level_" + n, "Level_" + n + "gameplay" }).Prepend("MainMenu").ToArray();
		// The builder must be in place before Load, which calls it to make the scene's objects.
		Engine.build = Build;
		Engine.Load(0);
	}

	public static string Do(string command)
	{
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line gives no words, so FirstOrDefault is null and falls to the help text, as
		// does any unknown command.
		switch (words.FirstOrDefault())
		{
			case "tap":
				var button = Find(words[1]);
				if (button == null)
					return "nothing named " + words[1];
				// A tap is two frames at the button's centre, the touch beginning and then ending;
				// OnClick goes out just before the ending frame.
				foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
				{
					// NGUI buttons carry no GUITexture and are sent OnClick when the touch ends.
					if (phase == TouchPhase.Ended && button.GetComponent<GUITexture>() == null)
						button.SendMessage("OnClick");
					Engine.Step(new Touch { position = Centre(button), phase = phase });
				}
				break;
			case "touch":
				// X and Y are pixels with y counting up from the bottom, held for one frame.
				Engine.Step(new Touch { position = new Vector2(float.Parse(words[1]), float.Parse(words[2])), phase = TouchPhase.Stationary });
				break;
			case "drag":
				// One frame of a finger moving at the screen centre, (960, 540) at 1920 by 1080,
				// by the given delta in pixels.
				Engine.Step(new Touch { position = new Vector2(Screen.width / 2f, Screen.height / 2f), deltaPosition = new Vector2(float.Parse(words[1]), float.Parse(words[2])), phase = TouchPhase.Moved });
				break;
			case "escape":
				Engine.Step(keyUp: KeyCode.Escape);
				break;
			case "wait":
				// Sixty frames a second: wait 1.5 runs 90 frames, and wait 0.01 still runs one
				// since 0 is below 0.6.
				for (int frame = 0; frame < float.Parse(words[1]) * 60; frame++)
					Engine.Step();
				break;
			case "show":
				// Show runs no frame, so the scene is left as it was.
				return Show(Find(words[1]));
			default:
				return Help;
		}
		// Every other handled command ends with the screen summary after its frames.
		return Shown();
	}

	/// <summary>The scene, gameState, live cameras, active GUITextures and GUITexts.</summary>
	public static string Shown()
	{
		// A dash stands in the gameState slot while no GameStatistics instance exists.
		return "scene " + Application.loadedLevelName + ", gameState " + (GameStatistics.instance == null ? "-" : GameStatistics.instance.gameState + "")
			+ "\ncameras: " + Seen<Camera>(c => c.name + " fov " + c.fieldOfView)
			+ "\ntextures: " + Seen<GUITexture>(t => t.name + "=" + t.texture)
			+ "\ntexts: " + Seen<GUIText>(t => t.name + " \"" + t.text + "\"");
	}

	static string Seen<T>(Func<T, string> describe) where T : Behaviour
	{
		// Only enabled components on objects active in the hierarchy count, listed in the order
		// the objects were made.
		return string.Join(", ", Engine.Live().Select(g => g.GetComponent<T>()).Where(c => c != null && c.enabled).Select(describe));
	}

	/// <summary>The pose and each component's public fields.</summary>
	static string Show(GameObject found)
	{
		if (found == null)
			return "nothing of that name";
		// Transform is left out because the pose is already printed; the fields are read by
		// reflection from each component's runtime type.
		return found.name + (found.activeInHierarchy ? "" : " (inactive)") + " at " + found.transform.position + ", angles " + found.transform.eulerAngles
			+ string.Concat(found.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => "\n  " + c.GetType().Name + ": "
				+ string.Join(", ", c.GetType().GetFields().Select(f => f.Name + "=" + Say(f.GetValue(c))))));
	}

	static string Say(object value)
	{
		// Strings are enumerable too, so they are excluded to print as text; an array of textures
		// prints as [paused accomplished failed].
		return value is IEnumerable items && !(value is string) ? "[" + string.Join(" ", items.Cast<object>()) + "]" : value + "";
	}

	/// <summary>The scene's object of that name, an active one first.</summary>
	public static GameObject Find(string name)
	{
		// OrderBy puts false before true, so active objects come first, and because the sort is
		// stable, ties keep creation order.
		return Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
	}

	static Vector2 Centre(GameObject button)
	{
		var at = button.transform.position;
		// Without a GUITexture the position is read as screen fractions with no size: Play at
		// (0.6, 0.2) gives (1152, 216).
		var area = button.GetComponent<GUITexture>()?.GetScreenRect() ?? new Rect(at.x * Screen.width, at.y * Screen.height, 0, 0);
		return new Vector2(area.x + area.width / 2, area.y + area.height / 2);
	}

	static void Build(string scene)
	{
		if (scene == "MainMenu")
			MainMenu();
		else if (scene.EndsWith("gameplay"))
			Gameplay(int.Parse(scene.Substring(6, scene.Length - 14)));
		else
			Briefing(int.Parse(scene.Substring(6)));
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates; activity is set
	/// last, after the tag and pose.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		var made = new GameObject(name) { tag = tag };
		made.transform.parent = parent?.transform;
		made.transform.position = new Vector3(x, y, z);
		made.SetActive(active);
		return made;
	}

	/// <summary>A GUITexture button at x, y as fractions of the screen; the scripts size it.</summary>
	static GUITexture Button(string name, float x, float y, string texture, bool active = true, GameObject parent = null)
	{
		var button = Make(name, x, y, 0, parent, active: active).AddComponent<GUITexture>();
		button.texture = new Texture(texture);
		return button;
	}

	static void MainMenu()
	{
		Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		var levels = Make("Levels", active: false);
		// Five per row: level 7 sits at x 0.1 + 0.16 × 1 = 0.26, y 0.25; the inactive Levels
		// parent hides all ten.
		for (int n = 1; n <= 10; n++)
			Button(n + "", 0.1f + 0.16f * ((n - 1) % 5), n <= 5 ? 0.55f : 0.25f, "level", parent: levels).gameObject.AddComponent<LevelButtonsScript>().block = new Texture("block");
		var menu = Button("Begin", 0.35f, 0.45f, "begin").gameObject.AddComponent<MainMenuScript>();
		// The begin button is the GUITexture on the menu script's own object.
		menu.beginButton = menu.guiTexture;
		menu.levelsScreen = levels;
		Make("Model", 0, 0, 8).AddComponent<Rotate>().rotate = 1;
		var preview = Make("Preview").AddComponent<UIViewport>();
		preview.topLeft = Make("TopLeft", -2, 1, 10).transform;
		preview.bottomRight = Make("BottomRight", 2, -1, 10).transform;
	}

	static void Briefing(int n)
	{
		var play = Make("Play", 0.6f, 0.2f);
		switch (n)
		{
			case 1: play.AddComponent<OpenLevel1>(); break;
			case 2: play.AddComponent<OpenLevel2>(); break;
			case 3: play.AddComponent<OpenLevel3>(); break;
			case 4: play.AddComponent<OpenLevel4>(); break;
			// From level 5 on one script serves, told its scene by name: n = 7 gives
			// Level_7gameplay.
			default: play.AddComponent<OpenLevel5>().levelId = "Level_" + n + "gameplay"; break;
		}
		Make("Back", 0.2f, 0.2f).AddComponent<ReturnMenu>();
	}

	/// <summary>Level n, one target; even levels are timed. The rifle faces +x (yaw 90) with the
	/// target straight ahead, a bride 10 degrees to its right and a walker out of range.</summary>
	static void Gameplay(int n)
	{
		var manager = Make("GameManager").AddComponent<GameManager>();
		// The status screen and its two buttons start inactive; only the pause button shows at
		// first.
		manager.missionStatusScreen = Button("StatusScreen", 0, 0, "status", false);
		manager.mainMenuButton = Button("MenuButton", 0.2f, 0.2f, "menu", false);
		manager.nextLevelButton = Button("NextButton", 0.6f, 0.2f, "next", false);
		manager.pauseButton = Button("PauseButton", 0.9f, 0.85f, "pause");
		manager.missionStatusScreens = new[] { new Texture("paused"), new Texture("accomplished"), new Texture("failed") };
		manager.buttonOptions = new[] { new Texture("resume"), new Texture("next"), new Texture("retry") };
		manager.numberOfTargets = 1;
		manager.level = n;
		// Even levels are timed: level 4 gets the 20-second limit, level 3 none.
		manager.isTimeBased = n % 2 == 0;
		manager.timeLimit = 20;
		manager.timeRemainingText = Make("Timer", 0.45f, 0.95f, active: false).AddComponent<GUIText>();
		manager.successEndDelay = 2;

		var controls = Make("GameControls").AddComponent<GameControls>();
		controls.aimDownButton = Button("AimButton", 0.85f, 0.1f, "aim");
		// The shoot button shares the aim button's spot and starts inactive.
		controls.shootButton = Button("ShootButton", 0.85f, 0.1f, "shoot", false);
		controls.skin = new GUISkin();

		var gun = Make("Gun", tag: "Gun");
		var rifle = gun.AddComponent<GunScript>();
		rifle.launcher = Make("Launcher", 0, 0, 1, gun);
		rifle.scopeCam = Make("ScopeCam", 0, 0, 0, gun, active: false).AddComponent<Camera>();
		// SideCam carries the MainCamera tag, so Camera.main can find it while ScopeCam stays
		// inactive.
		rifle.sideCam = Make("SideCam", -3, 1, -2, gun, "MainCamera").AddComponent<Camera>();
		rifle.scopeOverlay = Button("ScopeOverlay", 0, 0, "scope", false);
		rifle.YMin = 60;
		rifle.YMax = 120;
		// The children were placed while the gun had no rotation, so they keep their local offsets
		// and turn with it: the launcher at local (0, 0, 1) ends at world (1, 0, 0).
		gun.transform.eulerAngles = new Vector3(0, 90, 0);

		var bullet = Make("Bullet", tag: "Bullet");
		var flight = bullet.AddComponent<BulletScript>();
		flight.bulletSpeed = 300;
		flight.bulletRotationSpeed = 360;
		flight.hitParticles = Make("HitParticles", active: false);
		// A DestroyAfterTime is added disabled with a 3-second delay for the bullet; the camera
		// below gets one with isCamera set.
		Timer(bullet, 3, false);
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Collider>().radius = 2;
		bullet.AddComponent<AudioSource>().clip = new AudioClip("hit");
		// The camera rides 1 above and 3 behind the bullet as its child.
		var bulletCam = Make("BulletCam", 0, 1, -3, bullet);
		bulletCam.AddComponent<Camera>();
		Timer(bulletCam, 3, true);
		bulletCam.AddComponent<SmoothFollow>().target = bullet.transform;
		bulletCam.AddComponent<SmoothLookAt>().enabled = false;
		// Deactivated only after everything is attached, so the template's scripts are not woken
		// while it stays inactive.
		bullet.SetActive(false);
		rifle.bullet = bullet;

		// Yaw 90 faces +x, so the target at x 100 is straight ahead, 100 units from the gun at the
		// origin.
		Walker("Target", 100, 0, "Target").navMeshTargets = new[] { Make("TargetSpot", 100, 0, 0) };
		// atan(10.6 / 60) is about 10 degrees; with the rifle facing +x, negative z is its right.
		var bride = Walker("Bride", 60, -10.6f, "Untagged");
		bride.isBride = true;
		bride.isNPCTarget = false;
		bride.navMeshTargets = new[] { Make("BrideSpot", 60, 0, -40) };
		Walker("Walker", 30, 70, "Untagged").autoSearch = true;
		Make("Point1", 20, 0, 60, tag: "NavMeshTarget");
		Make("Point2", 40, 0, 60, tag: "NavMeshTarget");
	}

	static void Timer(GameObject owner, float delay, bool isCamera)
	{
		// Added disabled, the timer's Update is skipped by the frame loop until something enables
		// it.
		var timer = owner.AddComponent<DestroyAfterTime>();
		timer.enabled = false;
		timer.delay = delay;
		timer.isCamera = isCamera;
	}

	static NPCWalkCharacterScript Walker(string name, float x, float z, string tag)
	{
		var walker = Make(name, x, 0, z, tag: tag);
		// A speed of 2 moves the walker 2/60 of a unit per frame at a time scale of 1.
		walker.AddComponent<NavMeshAgent>().speed = 2;
		walker.AddComponent<Animator>();
		walker.AddComponent<Collider>().radius = 1;
		return walker.AddComponent<NPCWalkCharacterScript>();
	}
}
