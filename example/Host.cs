// The host's part, in place of the engine's scenes and a phone's touches: builds each scene's objects in code with the
// fields that the scene would set, runs the frames and turns typed commands into clicks, taps and contacts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Reads commands until a script quits through Application.Quit or input ends; Run never looks
	/// at the quit flag, so only this loop stops on it.
	/// </summary>
	public static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>
	/// BuildScene has to be set first, because LoadLevel only marks Splash as pending and the first
	/// of the frames that follow calls BuildScene at its end. The remaining frames run the new
	/// scripts' Start and Update, so a scene they load in turn can also be built within the same 60
	/// frames.
	/// </summary>
	public static void Start() {				// loads the first scene
		Engine.BuildScene = Build;
		Application.LoadLevel("Splash");
		Frames();
	}

	/// <summary>
	/// Sixty frames follow each command. A load requested during one frame is built at its end and
	/// started on the next, and a coroutine advances one step a frame, so it gets at most 60 steps
	/// before the next command.
	/// </summary>
	static void Frames() { for (int i = 0; i < 60; i++) Engine.Frame(); }

	/// <summary>
	/// Names repeat: Restart sits in the clear, fail and pause menus, and every level button has a
	/// Lock child. So only active objects count, and among them the first created wins, which means
	/// a hidden menu's buttons cannot be pressed.
	/// </summary>
	static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

	public static void Run(string line) {			// one typed command, then the frames after it
		// Splits at the first space only, so a name with spaces such as Main Camera stays whole;
		// commands without a name look up an empty name and ignore the result.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		GameObject target = Find(arg);
		// The or-patterns all belong to the is test, so only the four commands that need an object
		// report a missing one.
		if (target == null && words[0] is "press" or "toggle" or "tap" or "hit") Console.WriteLine("nothing named " + arg);
		else switch (words[0]) {
		case "press":
			// A button whose interactable is false, or an object with no Button, takes the press
			// silently.
			if (target.GetComponent<Button>() is Button button && button.interactable) button.onClick();
			break;
		case "toggle":
			// Flipping always changes the value, so the isOn setter always calls onValueChanged
			// with the new state.
			if (target.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = !toggle.isOn;
			break;
		case "tap":
			// The press lasts a single frame, because Engine.Frame clears mouseDown after Update
			// and coroutines. A script therefore sees GetMouseButtonDown only in the first
			// following frame, with the mouse at the object's x and y, which Physics.Raycast
			// matches within half a unit.
			Input.mousePosition = target.transform.position;
			Input.mouseDown = true;
			break;
		case "hit":
			// Contacts go to the first object holding a PlayerController. Trigger colliders (the
			// stars) arrive as OnTriggerEnter with the collider, others as OnCollisionEnter with a
			// Collision naming the target, and with no player or no collider nothing happens.
			GameObject player = Engine.objects.FirstOrDefault(o => o.GetComponent<PlayerController>() != null);
			if (player == null || !(target.GetComponent<Collider>() is Collider collider)) break;
			if (collider.isTrigger) player.SendMessage("OnTriggerEnter", collider);
			else player.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
			break;
		case "pause":
			// Every object gets the call, active or not, through Engine.Call rather than
			// SendMessage, so objects without a handler log nothing; the copy lets a handler add
			// or destroy objects mid-loop.
			foreach (GameObject go in Engine.objects.ToArray()) Engine.Call(go, "OnApplicationPause", true);
			break;
		case "show":
			// Time.timeScale prints as a float, so a frozen game shows as 1E-05; only active root
			// objects are listed, with Describe nesting their active children.
			Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.timeScale);
			foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && o.activeSelf)) Console.WriteLine("  " + Describe(go));
			break;
		default:
			Console.WriteLine("commands: press NAME, toggle NAME, tap NAME, hit NAME, pause, show");
			break;
		}
		// Frames run after every command, including unknown ones and ones whose object was not
		// found.
		Frames();
	}

	/// <summary>
	/// Children appear in creation order, found by scanning every object, and the x comes only from
	/// a RectTransform component, which here only Content gets. A cleared level gives ClearMenu
	/// [ClearStar1 RGBA(1, 1, 1, 1), …, Score "0020 Yeps", Next, Restart, Menu, Levels].
	/// </summary>
	static string Describe(GameObject go) {			// the object with its text, state and colour, and its active children
		string s = go.name;
		if (go.GetComponent<Text>() is Text text) s += " \"" + text.text + "\"";
		if (go.GetComponent<Toggle>() is Toggle toggle) s += toggle.isOn ? " on" : " off";
		if (go.GetComponent<Image>() is Image image) s += " " + image.color;
		if (go.GetComponent<Button>() is Button button && !button.interactable) s += " (not interactable)";
		if (go.GetComponent<RectTransform>() is RectTransform rect) s += " x=" + (int)Math.Round(rect.localPosition.x);
		string[] children = Engine.objects.Where(o => o.transform.parent == go.transform && o.activeSelf).Select(Describe).ToArray();
		return children.Length == 0 ? s : s + " [" + string.Join(", ", children) + "]";
	}

	/// <summary>
	/// The constructor already registers the object with Engine, and the parent link is set
	/// afterwards. Positions do not nest, so a child's x is 0 whatever its parent's is.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(x, 0);
		return go;
	}

	static GameObject MakeButton(string name, Action click, GameObject parent = null) {
		GameObject go = Make(name, parent);
		go.AddComponent<Button>().onClick = click;
		return go;
	}

	static void SceneButton(string name, string scene) {		// a button with a LoadLevel
		LoadLevel load = Make(name).AddComponent<LoadLevel>();
		load.levelName = scene;
		load.gameObject.AddComponent<Button>().onClick = load.LoadLevelWithName;
	}

	/// <summary>
	/// Only objects with a Collider can be found by Physics.Raycast and Physics.OverlapSphere, so
	/// everything a tap or a hit must reach is made here.
	/// </summary>
	static GameObject Solid(string name, float x, string tag) {
		GameObject go = Make(name, null, x, tag);
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// Engine.Frame calls this while its loading flag is set, so components added here get Awake
	/// and OnEnable only after the whole scene is built, and every field assigned below is in place
	/// when they wake. Objects hidden here wake only when something later shows them.
	/// </summary>
	static void Build(string scene) {
		switch (scene) {
		case "Splash":
			AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
			// Each AudioClip field gets a clip named after the field, so whatever the scripts play
			// prints as that name, for example music: navMusic.
			foreach (var field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
				field.SetValue(audio, new AudioClip { name = field.Name });
			Make("GameManager").AddComponent<GameManager>();
			Make("AdController").AddComponent<AdController>();
			break;
		case "MenuConnect":
			Make("NavMusic").AddComponent<PlayNavMusic>();
			ConnectionManager connection = Make("ConnectionManager").AddComponent<ConnectionManager>();
			MakeButton("Play", connection.OnPlay);
			MakeButton("Connect", connection.Connect);
			break;
		case "Menu":
			Make("NavMusic").AddComponent<PlayNavMusic>();
			SceneButton("Play", "LevelSelect");
			SceneButton("Settings", "Settings");
			GameObject popup = Make("Popup");
			// Close is a child of Popup, and its click runs DistroyOnClick on the OnClickDestroy
			// that sits on Popup.
			MakeButton("Close", popup.AddComponent<OnClickDestroy>().DistroyOnClick, popup);
			break;
		case "Settings":
			Make("NavMusic").AddComponent<PlayNavMusic>();
			// Each toggle is stored in SettingScreen's field and wired to its handler before the
			// scene wakes. Toggles start on, so any change of isOn the script makes also calls the
			// handler.
			SettingScreen settings = Make("SettingScreen").AddComponent<SettingScreen>();
			(settings.musicToggle = Make("Music").AddComponent<Toggle>()).onValueChanged = settings.OnMusicToggle;
			(settings.soundToggle = Make("Sound").AddComponent<Toggle>()).onValueChanged = settings.OnSoundToggle;
			SceneButton("Back", "Menu");
			break;
		case "LevelSelect":
			Make("NavMusic").AddComponent<PlayNavMusic>();
			LevelManager manager = Make("LevelManager").AddComponent<LevelManager>();
			manager.objLockPopup = Make("LockPopup");
			// OK is made while LockPopup is still active, and only then is the popup hidden, so
			// neither wakes until something shows the popup.
			MakeButton("OK", () => manager.objLockPopup.SetActive(false), manager.objLockPopup);
			manager.objLockPopup.SetActive(false);
			manager.objNext = MakeButton("Next", manager.OnNextArrowClicked);
			manager.objPrevi = MakeButton("Previous", manager.OnPreviousArrowClicked);
			// Content's GameObject already has a plain Transform; the added RectTransform is a
			// second, separate component, and its localPosition is the x that show prints.
			manager.contentTrans = Make("Content").AddComponent<RectTransform>();
			// Level1 to Level72 each get a Lock and three Star children; which stay active is left
			// to the scripts, and show lists the rest, for example Level1 [Star1, Star2].
			for (int i = 1; i <= 72; i++) {
				Level level = Make("Level" + i).AddComponent<Level>();
				level.levelID = i;
				level.lockimage = Make("Lock", level.gameObject);
				level.stars = new[] { Make("Star1", level.gameObject), Make("Star2", level.gameObject), Make("Star3", level.gameObject) };
				// level is declared inside the loop, so each lambda captures its own Level and a
				// click passes that one to OnLevelClick.
				level.gameObject.AddComponent<Button>().onClick = () => manager.OnLevelClick(level);
			}
			SceneButton("Back", "Menu");
			break;
		default:							// Level1 ... Level72: one plain layout, each object at its own x
			// Objects sit on one row at least a unit apart, so a tap's half-unit match picks a
			// single object. With the Bomb's default radius of 2 at x 6, OverlapSphere reaches
			// Plank at 5, Box at 4 and BombExplode2 at 8, but not the Player at 0.
			GameObject body = Solid("Player", 0, "Player");
			body.AddComponent<Rigidbody>();
			PlayerController player = body.AddComponent<PlayerController>();
			// Tagged MainCamera so Camera.main finds it; its x plays no part in where a tap lands.
			Make("Main Camera", null, -10, "MainCamera").AddComponent<Camera>();
			Solid("Box", 4, "box").AddComponent<Rigidbody>();
			Solid("Plank", 5, "plank").AddComponent<Rigidbody>();
			Solid("Bomb", 6, "Bomb").AddComponent<Bomb>();
			Solid("BombExplode2", 8, "BombExplode2");
			Solid("BombExplode3", 9, "BombExplode3");
			for (int i = 1; i <= 3; i++) Solid("Star" + i, 10 + i, "Star").GetComponent<Collider>().isTrigger = true;
			Solid("Nut", 15, "Nut");
			Solid("Ground", 16, "Ground");
			(player.bombeffect = Make("BombEffect")).SetActive(false);

			ClearMenu clear = (player.objClear = Make("ClearMenu")).AddComponent<ClearMenu>();
			clear.stars = Enumerable.Range(1, 3).Select(i => Make("ClearStar" + i, clear.gameObject)).ToArray();
			// The clear stars start grey, so show tells which ones a clear has lit.
			foreach (GameObject star in clear.stars) star.AddComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1);
			clear.scoreText = Make("Score", clear.gameObject).AddComponent<Text>();
			clear.objNext = MakeButton("Next", clear.OnNextButton, clear.gameObject);
			MakeButton("Restart", clear.OnRestart, clear.gameObject);
			MakeButton("Menu", clear.OnMainMenu, clear.gameObject);
			MakeButton("Levels", clear.OnLevel, clear.gameObject);

			FailMenu fail = (player.objFail = Make("FailMenu")).AddComponent<FailMenu>();
			MakeButton("Restart", fail.OnRestart, fail.gameObject);
			MakeButton("Menu", fail.OnMainMenu, fail.gameObject);
			MakeButton("Levels", fail.OnLevel, fail.gameObject);

			PauseMenu pause = Make("PauseMenu").AddComponent<PauseMenu>();
			MakeButton("Restart", pause.OnRestart, pause.gameObject);
			MakeButton("Menu", pause.OnMainMenu, pause.gameObject);
			// Pause is a root object and stays pressable while the menu is hidden; Resume only
			// hides the menu again.
			MakeButton("Resume", () => pause.gameObject.SetActive(false), pause.gameObject);
			MakeButton("Pause", () => pause.gameObject.SetActive(true));
			// The three menus are hidden last, after their buttons exist; their scripts wake only
			// when shown, since the wake-up after the build skips inactive objects.
			foreach (GameObject menu in new[] { clear.gameObject, fail.gameObject, pause.gameObject }) menu.SetActive(false);
			break;
		}
	}
}
