// Does the engine's part for the scripts of src/ on the stand-in of stubs/: builds TitleScene and MainScene as their
// scenes wire them, runs the frames and hands on the clicks and contacts typed on standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Keeps what the latest scene build made in static fields, so Run, State and the tests reach the
/// same objects; last holds the text Frame printed most recently.
/// </summary>
public static class Game {
	public static Text shown;
	public static GameObject player, wheel, compass;
	public static GameObject[] carriages;
	public static FirstPersonController fps;
	public static TextDisplay td;
	public static SceneFadeInOut fader;
	static string last;

	/// <summary>
	/// One frame runs before any input so the title text is printed at once. A FormatException from
	/// Number reports the line and reading goes on; any other exception ends the program.
	/// </summary>
	static void Main () {
		Title();
		Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (FormatException) {
				Console.WriteLine("not a number: " + line);
			}
		}
		if (Engine.quit) Console.WriteLine("the game quits");
	}

	/// <summary>
	/// StartClip starts inactive, and shown is pointed at the title's Text so that Frame prints it.
	/// </summary>
	public static void Title () {
		TitleScene title = new GameObject("Title").AddComponent<TitleScene>();
		title.startClip = new GameObject("StartClip");
		title.startClip.SetActive(false);
		title.utext = shown = title.gameObject.AddComponent<Text>();
		shown.text = "Fables\nClick to start";
	}

	/// <summary>
	/// Builds the main scene from nothing each time it is called. The player needs a Collider
	/// because the enter command passes the entering object's Collider, and the camera becomes
	/// Camera.main as a child of the player.
	/// </summary>
	public static void MainScene () {
		player = new GameObject("FPSController");
		player.transform.position = new Vector3(0, 1, -10);
		player.AddComponent<Collider>();
		fps = player.AddComponent<FirstPersonController>();
		GameObject camera = new GameObject("FirstPersonCharacter");
		Camera.main = camera.AddComponent<Camera>();
		camera.transform.parent = player.transform;

		wheel = new GameObject("Wheel");
		player.AddComponent<RotateWheel>().target = wheel;
		GameObject hub = new GameObject("Wheel_088");
		hub.AddComponent<Collider>();
		hub.transform.parent = wheel.transform;
		carriages = new[] { new GameObject("Carriage0"), new GameObject("Carriage1") };
		foreach (GameObject carriage in carriages) {
			carriage.transform.parent = wheel.transform;
			carriage.AddComponent<RightCarriage>();
		}

		td = new GameObject("TextDisplay").AddComponent<TextDisplay>();
		td.gText = shown = new GameObject("Text").AddComponent<Text>();
		td.fps = fps;
		td.fader = fader = new GameObject("Fader").AddComponent<SceneFadeInOut>();
		fader.image = fader.gameObject.AddComponent<Image>();
		td.triggers = new GameObject[6];
		// Story0 to Story5 get ids 0 to 5 and start active; the two central triggers, ids 8 and
		// 10, start inactive through Trigger.
		for (int i = 0; i < 6; i++) td.triggers[i] = Trigger("Story" + i, i);
		td.centralTriggerDay1 = Trigger("Central1", 8);
		td.centralTriggerDay2 = Trigger("Central2", 10);
		td.waterTrigger = new GameObject("Water").AddComponent<WaterTrigger>();
		td.waterTrigger.player = player;
		td.textClip = new AudioClip { name = "text" };
		td.closingSound = new AudioClip { name = "closing" };

		compass = new GameObject("Compass");
		compass.AddComponent<MatchRot>().parent = player;
	}

	/// <summary>
	/// Only ids below 6 start active, and GameObject.Find skips inactive objects, so enter Central1
	/// reports no such object until something activates that trigger.
	/// </summary>
	static GameObject Trigger (string name, int id) {
		GameTrigger trigger = new GameObject(name).AddComponent<GameTrigger>();
		trigger.gameObject.AddComponent<Collider>();
		trigger.triggerId = id;
		trigger.td = td;
		trigger.gameObject.SetActive(id < 6);
		return trigger.gameObject;
	}

	/// <summary>
	/// Splits on spaces, dropping empty words; word[2], if given, names who enters and defaults to
	/// the player. Each branch checks the word count, so extra words or a name that finds nothing
	/// fall through to the error line. Example: enter Story3 Wheel_088 sends the hub's Collider,
	/// enter Story3 the player's.
	/// </summary>
	public static void Run (string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = word.Length > 0 ? word[0] : "";
		GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null;
		GameObject by = word.Length > 2 ? GameObject.Find(word[2]) : player;
		if (command == "click" && word.Length == 1) {
			Engine.click = true;
			// Engine.Frame clears click at its end, so one frame sees the click; the wait then
			// runs 13 more frames at 0.02 s.
			Frame();
			Wait(.25f);
		} else if (command == "enter" && target != null && word.Length <= 3 && by?.GetComponent<Collider>() != null) {
			target.SendMessage("OnTriggerEnter", by.GetComponent<Collider>());
			Frame();
		} else if (command == "hit" && target != null && word.Length == 2) {
			player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = target });
			Frame();
		} else if (command == "move" && word.Length == 5) {
			// Position x, y, z, then yaw in degrees; the invariant culture makes a decimal point
			// parse on every locale.
			player.transform.position = new Vector3(Number(word[1]), Number(word[2]), Number(word[3]));
			player.transform.eulerAngles = new Vector3(0, Number(word[4]), 0);
			Frame();
		} else if (command == "wait" && word.Length == 2) {
			Wait(Number(word[1]));
		} else if (command == "state" && word.Length == 1 && player != null) {
			Console.WriteLine(State());
			Frame();
		} else {
			Console.WriteLine("no such command or object: " + line);
		}
	}

	static float Number (string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	public static void Wait (float seconds) {
		// Adds deltaTime per frame until seconds is reached, so wait 1 runs about 50 frames and
		// wait 0 none; a quit ends it early.
		for (float t = 0; t < seconds && !Engine.quit; t += Time.deltaTime) Frame();
	}

	// One frame of the engine, then what it showed: the scene it loaded and a new line of text.
	public static void Frame () {
		Engine.Frame();
		// The old objects were doomed by the load and destroyed at the end of Engine.Frame; any
		// level name builds MainScene, and clearing level builds it once.
		if (Engine.level != null) {
			Console.WriteLine("scene " + Engine.level);
			Engine.level = null;
			MainScene();
		}
		// An empty text is remembered but not printed, so a line shown again after a blank is
		// printed again.
		if (shown.text != last) {
			last = shown.text;
			if (!string.IsNullOrEmpty(last)) Console.WriteLine(last);
		}
	}

	/// <summary>
	/// Active trigger names come in the order the objects were made, after the rolls of the wheel,
	/// carriages and compass.
	/// </summary>
	static string State () {
		Transform body = player.transform;
		string state = $"walk {fps.m_WalkSpeed} text \"{shown.text}\" fader {fader.image.color.a:F2} {fader.image.enabled} "
			+ $"player {body.position} yaw {body.eulerAngles.y:F1} camera {Camera.main.transform.eulerAngles} "
			+ $"wheel {wheel.transform.eulerAngles.z:F2} carriages";
		foreach (GameObject carriage in carriages) state += $" {carriage.transform.eulerAngles.z:F2}";
		state += $" compass {compass.transform.localEulerAngles.z:F1} active";
		foreach (GameObject g in Engine.objects) if (g.GetComponent<GameTrigger>() != null && g.activeSelf) state += " " + g.name;
		return state + " triggered " + GameTrigger.triggered;
	}
}
