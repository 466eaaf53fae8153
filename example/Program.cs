// The start: a console host doing the engine's part for the game's scripts. It builds each scene with
// only the objects that the scripts look up or bind, runs frames of 0.02 s and delivers the player's
// taps, keys and collisions, typed one command a line on standard input (see README.md).
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host {

	/// <summary>
	/// Level1 through Level20 in play order. The scene manager's next level and the page a level
	/// button sits on both follow this order.
	/// </summary>
	static readonly string[] levels = Enumerable.Range(1, 20).Select(i => "Level" + i).ToArray();

	/// <summary>
	/// Runs before Main or any test first calls Run. After it, Application.Open has Build to call
	/// and the scene manager has the level list.
	/// </summary>
	static Host() {
		Application.build = Build;
		SMGameEnvironment.Instance.SceneManager.levels = levels;
	}

	/// <summary>
	/// Adds the scripts in the given order. The order objects enter the scene list is also the
	/// order Find, FindObjectOfType and Start visit them.
	/// </summary>
	static GameObject Add(string name, GameObject parent, params Type[] scripts) {
		var g = new GameObject(name);
		// The parent is set while the new object is still at the origin, so a position set later
		// on the returned object is a world position.
		g.transform.parent = parent == null ? null : parent.transform;
		foreach (var s in scripts) g.AddComponent(s);
		GameObject.scene.Add(g);
		return g;
	}

	static void Buttons(GameObject panel, params string[] names) {
		foreach (var n in names) Add(n, panel, typeof(UIButton), typeof(Gameplay_Bttn));
	}

	/// <summary>
	/// A name that matches no branch, such as MainMenu, leaves the scene empty after
	/// Application.Open clears it.
	/// </summary>
	static void Build(string scene) {
		if (scene == "VehicleSelect") {
			var camera = Add("Main Camera", null);
			camera.transform.position = new Vector3(0, 2, -8);
			Add("b1", null); Add("b2", null); Add("b3", null);
			var fade = Add("Car1Fade", null);
			// Each of the four buttons carries its own CarSelection, and all of them share one
			// camera and one fade object.
			foreach (var n in new[] { "CarBttn1", "CarBttn2", "Button_Back", "Button_Drive" }) {
				var picker = Add(n, null, typeof(UIButton), typeof(CarSelection)).GetComponent<CarSelection>();
				picker.smooth = 2;
				picker._Camera = camera;
				picker.Car1Fade = fade;
			}
		} else if (scene == "LevelSelect") {
			var first = Add("First10Level_Panel", null);
			var second = Add("Second10Level_Panel", null);
			// The index picks the page: Level1 to Level10 go under the first panel and Level11 to
			// Level20 under the second. Every LevelControl gets all twenty buttons.
			var buttons = levels.Select((n, i) => Add(n, i < 10 ? first : second, typeof(UIButton), typeof(LevelControl))).ToArray();
			foreach (var b in buttons) b.GetComponent<LevelControl>().Levels = buttons;
			foreach (var n in new[] { "Frist10Level_Bttn", "Second10Level_Bttn", "Back_Bttn", "Drive_Bttn" }) {
				var tabs = Add(n, null, typeof(UIButton), typeof(LevelselectScreenControl)).GetComponent<LevelselectScreenControl>();
				tabs.First10levelPanel = first;
				tabs.Second10levelPanel = second;
			}
		} else if (levels.Contains(scene)) {
			var master = Add("MasterPlayer", null, typeof(MasterPlayer));
			master.transform.position = new Vector3(0, 0, -20);
			// CountDown is a child of GameReady_Panel, so hiding the panel also hides the label
			// from Find and Show.
			Add("CountDown", Add("GameReady_Panel", null), typeof(UILabel));
			Add("Car_Control", null);
			var screen = Add("GameScreen_Panel", null);
			Buttons(screen, "Pause_Bttn");
			foreach (var n in new[] { "life1", "life2", "life3" }) Add(n, screen, typeof(UIButton), typeof(TweenScale));
			Add("collisionsprite", screen, typeof(UISprite));
			Buttons(Add("Pause_Panel", null), "P_Resume_bttn", "P_Level_bttn", "P_Menu_bttn");
			Buttons(Add("Timeup_Panel", null), "TU_Retry_bttn", "TU_Level_bttn", "TU_Menu_bttn");
			Buttons(Add("LevelFailed_Panel", null), "LF_Retry_bttn", "LF_Level_bttn", "LF_Menu_bttn");
			var complete = Add("LevelComplete_Panel", null);
			Add("Score", complete, typeof(UILabel));
			Buttons(complete, "LC_Retry_bttn", "LC_Next_bttn", "LC_Menu_bttn");
			Buttons(Add("GameComplete_Panel", null), "GC_Retry_bttn", "GC_Level_bttn", "GC_Menu_bttn");
			Add("Player_2", null, typeof(Rigidbody)).transform.position = new Vector3(6, 0, 0);
			Add("Audio_2", null);
			Add("Arrow_1", null);
			Add("timerIns", null, typeof(UISprite)).GetComponent<UISprite>().enabled = false;
			Add("timer", null, typeof(timer)).GetComponent<timer>().LevelTime = 60;
			// Parking spot and obstacle both carry ParkingTrigger; the park and hit commands
			// differ only in the message they send.
			Add("ParkingSpot", null, typeof(ParkingTrigger)).transform.position = new Vector3(0, 0, 20);
			Add("Obstacle", null, typeof(ParkingTrigger)).transform.position = new Vector3(3, 0, 0);
			// The MasterPlayer's references bind by name; the car prefabs Player1 ... Player4 are the
			// ones that the scene lacks, and they stay out of it.
			foreach (var f in typeof(MasterPlayer).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject))) {
				var target = GameObject.Find(f.Name);
				if (target == null) {
					// This object is never added to GameObject.scene, so Find, FindObjectOfType
					// and Start all skip it. Instantiate can still copy its Rigidbody and Collider
					// into a clone in the scene.
					target = new GameObject(f.Name);
					target.AddComponent(typeof(Rigidbody));
					target.AddComponent(typeof(Collider));
				}
				f.SetValue(master.GetComponent<MasterPlayer>(), target);
			}
		}
	}

	// One frame of 0.02 s, with the player's input delivered in it.
	static string Frame(Action input) {
		// The input runs after any due Start calls and before Update. Returning an empty string
		// lets the command cases return Frame directly.
		Application.Frame(0.02f, input);
		return "";
	}

	// Carries out one command and gives the host's answer, empty where there is nothing to say.
	public static string Run(string line) {
		// Only the first word is split off, so an argument with spaces stays whole: "click Main
		// Camera" gives click and Main Camera.
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1].Trim() : "";
		var target = GameObject.Find(arg);
		float seconds;
		KeyCode key;
		switch (words[0]) {
			case "click":
				if (target == null) return "no active object " + arg;
				var button = target.GetComponent<UIButton>();
				// A disabled button answers without running a frame, so no time passes.
				if (button != null && !button.isEnabled) return arg + " is disabled";
				return Frame(() => target.SendMessage("OnClick"));
			case "wait" when float.TryParse(arg, out seconds):
				// Runs whole frames only: wait 1.5 gives 75 frames, wait 4 gives 200, and a
				// negative time gives none.
				for (var i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Frame(null);
				return "";
			// An argument the guard cannot parse falls out of the switch to the unknown-command
			// answer. Application.Frame clears the key at the end of the frame.
			case "key" when Enum.TryParse(arg, out key):
				Input.down = key;
				return Frame(null);
			case "hit":
			case "park":
				if (target == null) return "no active object " + arg;
				// The car is whatever ParkingTrigger.PlayerCar holds at this moment.
				var car = ParkingTrigger.PlayerCar;
				if (words[0] == "hit") return Frame(() => target.SendMessage("OnCollisionEnter", new Collision { gameObject = car }));
				return Frame(() => target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>()));
			case "load":
				// Only the twenty levels and the three screens load; MainMenu builds an empty
				// scene.
				if (!levels.Contains(arg) && !new[] { "MainMenu", "VehicleSelect", "LevelSelect" }.Contains(arg)) return "no scene " + arg;
				// Opens the scene at once rather than at the end of a frame, and runs the new
				// scene's Start calls.
				Application.Open(arg);
				return "";
			case "show":
				return Show();
			case "":
				return "";
		}
		return "unknown command: " + line.Trim();
	}

	/// <summary>
	/// Prints a header with the scene and audio state, then one line per active object in scene
	/// order with its position and any button, label or sprite state, then three saved prefs.
	/// </summary>
	static string Show() {
		var s = new StringBuilder();
		s.AppendLine("scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale
			+ ", MasterVolumeLevel " + MasterAudio.MasterVolumeLevel + ", PlaylistMasterVolume " + MasterAudio.PlaylistMasterVolume);
		foreach (var g in GameObject.scene.Where(g => g.activeInHierarchy)) {
			s.Append("  " + g.name + " " + g.transform.position);
			var button = g.GetComponent<UIButton>();
			if (button != null) s.Append(button.isEnabled ? ", button enabled" : ", button disabled");
			var label = g.GetComponent<UILabel>();
			if (label != null) s.Append(", label \"" + label.text + "\"" + (label.enabled ? "" : " hidden"));
			var sprite = g.GetComponent<UISprite>();
			if (sprite != null) s.Append(sprite.enabled ? ", sprite shown" : ", sprite hidden");
			s.AppendLine();
		}
		s.Append("Carname " + PlayerPrefs.GetString("Carname") + ", LevelCompleted " + PlayerPrefs.GetInt("LevelCompleted")
			+ ", TotalScore " + PlayerPrefs.GetInt("TotalScore"));
		return s.ToString();
	}

	static void Main(string[] args) {
		// The first command is a load of the scene named on the command line, or VehicleSelect
		// when none is given. The loop ends when standard input ends.
		for (var line = "load " + (args.Length > 0 ? args[0] : "VehicleSelect"); line != null; line = Console.ReadLine()) {
			var answer = Run(line);
			if (answer != "") Console.WriteLine(answer);
		}
	}
}
