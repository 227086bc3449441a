/*
 * Drives the game from the console: Main opens a level, then hands each typed line to Run and
 * prints State after it. Open empties the stub engine and builds the named, tagged objects and
 * components each level's code looks up. It keeps some of them in static fields and runs one
 * frame. Run turns a command into messages, frames or input, then opens any level the command made
 * the game load. State summarizes by the level Open built last.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: builds each scene's objects as its scene file would, runs frames, and turns
/// typed lines into what a player and the physics would do.
/// </summary>
public static class Program {
	/// <summary>
	/// One frame lasts 1/64 s, an exact binary fraction, so the wait loop adds it up without
	/// rounding: wait 0.05 runs frames at t = 0, 0.015625, 0.03125 and 0.046875, so four frames or
	/// 0.0625 s.
	/// </summary>
	public const float Step = 1f / 64;
	/// <summary>
	/// Order matters: index i pairs with the i-th position label built in Open, and the showroom
	/// skips index 0 to keep only car1 to car3.
	/// </summary>
	public static readonly string[] Cars = { "Player", "car1", "car2", "car3" };
	const string Commands = "commands: click NAME | wait SECONDS | hit TAG | enter NAME TAG | drag DX DY | select N | pref KEY VALUE";
	public static ChooseCar chooser;
	public static DestroyLoading loading;
	public static DragMouseOrbit orbit;
	static string level;

	static void Main(string[] args) {
		Open(args.Length > 0 ? args[0] : "choose");
		Console.WriteLine(State());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
			Console.WriteLine(State());
		}
	}

	/// <summary>
	/// Opens a level's scene and runs its first frame.
	/// </summary>
	public static void Open(string name) {
		// LoadLevel empties the object list and pending invokes first, so only the objects built
		// below exist in the scene.
		Application.LoadLevel(name);
		level = name;
		switch (name) {
		case "choose":
			chooser = new GameObject("ChooseCar").AddComponent<ChooseCar>();
			chooser.left = new GameObject("left");
			chooser.right = new GameObject("right");
			chooser.play = new GameObject("Play");
			chooser.back = new GameObject("back");
			chooser.container = new GameObject("container");
			break;
		case "race":
		case "loading":
			foreach (string car in Cars)
				new GameObject(car).AddComponent<Rigidbody>();
			GameObject.Find("car1").tag = "AICar";
			// One label per car in Cars order; every collider gets the same four, so reading them
			// from PlayerCollider shows all positions.
			UILabel[] labels = Cars.Select(car => new GameObject(car + "Pos").AddComponent<UILabel>()).ToArray();
			foreach (string car in Cars) {
				MyCurrentPos pos = new GameObject(car + "Collider").AddComponent<MyCurrentPos>();
				pos._posLevel = labels[0];
				pos._posLevelbot1 = labels[1];
				pos._posLevelbot2 = labels[2];
				pos._posLevelbot3 = labels[3];
			}
			GameObject bar = new GameObject("damageBar");
			bar.AddComponent<UISlider>();
			// Find returns the first active object with that name, which is the Player car made
			// above, so damage is tracked on it alone.
			GameObject.Find("Player").AddComponent<CarDamage>()._damageBar = bar;
			GameObject hud = new GameObject("HUD");
			RaceCountDown countDown = hud.AddComponent<RaceCountDown>();
			hud.AddComponent<AudioSource>();
			countDown.raceClips = new[] { "three", "two", "one", "go" }.Select(clip => new AudioClip { name = clip }).ToArray();
			countDown.lblCount = hud.AddComponent<UILabel>();
			// Hidden before the first frame, so Frame starts none of the HUD's behaviours until
			// something activates it.
			hud.SetActive(false);
			loading = new GameObject("loading").AddComponent<DestroyLoading>();
			loading.otherUI = hud;
			break;
		case "showroom":
			foreach (string car in Cars.Skip(1))
				new GameObject(car);
			new GameObject("code").AddComponent<SelectionCar>().count = 1;
			GameObject wall = new GameObject("wall");
			wall.transform.position = new Vector3(0, 0, 4);
			wall.AddComponent<Collider>().radius = 1;
			orbit = new GameObject("Camera").AddComponent<DragMouseOrbit>();
			orbit.target = GameObject.Find("car1").transform;
			break;
		default:
			Console.WriteLine("level \"" + name + "\" has no scene here");
			break;
		}
		Application.Frame(Step);
	}

	/// <summary>
	/// Runs one command line; a level that the game loads meanwhile is opened.
	/// </summary>
	public static void Run(string line) {
		// An empty line leaves w empty, so w[0] throws IndexOutOfRangeException and the catch
		// below prints the command list.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string loaded = Application.loadedLevelName;
		try {
			switch (w[0]) {
			case "click":
				GameObject button = GameObject.Find(w[1]);
				if (button)
					button.SendMessage("OnClick");
				break;
			case "wait":
				// Number is parsed again on each pass; whole frames run until their sum reaches
				// the seconds, so wait 1 runs exactly 64.
				for (float t = 0; t < Number(w[1]); t += Step)
					Application.Frame(Step);
				break;
			case "hit":
				GameObject.Find("Player").SendMessage("OnCollisionEnter", new Collision { gameObject = Tagged(w[1]) });
				break;
			case "enter":
				GameObject.Find(w[1]).SendMessage("OnTriggerEnter", Tagged(w[2]).AddComponent<Collider>());
				break;
			case "drag":
				// The moved touch and both axes last a single frame, since Frame clears Input at
				// its end.
				Input.touches = new[] { new Touch { phase = TouchPhase.Moved } };
				Input.axes["Mouse X"] = Number(w[1]);
				Input.axes["Mouse Y"] = Number(w[2]);
				Application.Frame(Step);
				break;
			case "select":
				GameObject.Find("code").GetComponent<SelectionCar>().count = int.Parse(w[1]);
				break;
			case "pref":
				PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
				break;
			default:
				Console.WriteLine(Commands);
				break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException) {
			Console.WriteLine(Commands);
		}
		// Compared with the name saved before the command, even after a caught exception, so a
		// click that loads a level gets that level's objects built.
		if (Application.loadedLevelName != loaded)
			Open(Application.loadedLevelName);
	}

	/// <summary>
	/// InvariantCulture keeps a dot as the decimal mark whatever the machine's locale.
	/// </summary>
	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Tagged(string tag) {
		GameObject other = new GameObject(tag);
		other.tag = tag;
		return other;
	}

	static string Shown(GameObject o) {
		return o.activeSelf ? "shown" : "hidden";
	}

	static string State() {
		switch (level) {
		case "choose":
			return string.Format(CultureInfo.InvariantCulture, "container x {0:0.##}, left {1}, right {2}, car {3}, level {4}",
				chooser.container.transform.localPosition.x, Shown(chooser.left), Shown(chooser.right), PlayerPrefs.GetInt("car"), Application.loadedLevelName);
		case "race":
		case "loading":
			GameObject hud = loading.otherUI;
			UILabel count = hud.GetComponent<UILabel>();
			MyCurrentPos pos = GameObject.Find("PlayerCollider").GetComponent<MyCurrentPos>();
			return string.Format(CultureInfo.InvariantCulture, "loading {0}, HUD {1}, count \"{2}\" {3}, clips played: {4}\nkinematic: {5}\npositions: {6} {7} {8} {9}, damage {10}, bar {11:0.##}",
				Shown(loading.gameObject), Shown(hud), count.text, count.enabled ? "shown" : "hidden",
				string.Join(" ", hud.GetComponent<AudioSource>().played.Select(clip => clip.name)),
				string.Join(", ", Cars.Select(car => car + " " + GameObject.Find(car).GetComponent<Rigidbody>().isKinematic)),
				pos._posLevel.text, pos._posLevelbot1.text, pos._posLevelbot2.text, pos._posLevelbot3.text,
				PlayerTimer._damage, GameObject.Find("damageBar").GetComponent<UISlider>().value);
		case "showroom":
			return string.Format(CultureInfo.InvariantCulture, "camera at {0}, angles {1}, distance {2:0.##}\nturns: {3}",
				orbit.transform.position, orbit.transform.eulerAngles, orbit.distance,
				string.Join(", ", Cars.Skip(1).Select(car => car + " " + GameObject.Find(car).transform.eulerAngles.y.ToString("0.#", CultureInfo.InvariantCulture))));
		default:
			return "level " + level;
		}
	}
}
