/*
 * Runs the game without a device. The constructor resets the engine and the game's statics,
 * applies the server address, registers the five scenes, loads "Loading" and runs one frame,
 * keeping that frame's text as Startup. Run then takes one command line, dispatches it through
 * Execute, turns any exception into an "error:" line and returns only the text printed since it
 * began. Input commands send NGUI messages to objects found by path suffix and then advance fixed
 * frames through Frames, which also reports scene changes. The log hook is installed once per
 * process and writes through the static current, so it always prints into the newest host.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

// Plays Unity's part: registers the scenes, starts at Loading, runs the loop at a fixed step and
// executes typed commands, returning what they printed.
public class GameHost {

	/// <summary>
	/// Length of one frame of game time; "wait 1" becomes 30 frames.
	/// </summary>
	const float Step = 1f / 30f;
	/// <summary>
	/// Every Print appends here; Run empties it first, so each result holds only that command's
	/// text.
	/// </summary>
	readonly StringBuilder output = new StringBuilder();
	/// <summary>
	/// Last scene name Frames reported; it starts null, so the first frame always prints a scene
	/// line.
	/// </summary>
	string sceneName;
	static GameHost current;
	static bool hooked;
	/// <summary>
	/// Static field values as first seen; null until the first host is built.
	/// </summary>
	static Dictionary<FieldInfo, object> fresh;

	public bool Quit { get; private set; }
	// What the start printed (the first frame's logs and scene).
	public string Startup { get; private set; }

	// server: "HOST:PORT" of the game server.
	public GameHost(string prefsPath, string server = null) {
		EngineHost.Reset();
		FreshStatics();
		if (server != null) {
			// Splits at the last colon, so "::1:9000" gives address "::1" and port 9000; a value
			// with no colon makes Substring throw.
			SocketConnection.address = server.Substring(0, server.LastIndexOf(':'));
			SocketConnection.port = int.Parse(server.Substring(server.LastIndexOf(':') + 1));
		}
		EngineHost.PrefsPath = prefsPath;
		current = this;
		// The hook is added only once, so it prints through current rather than capturing this
		// host.
		if (!hooked) { hooked = true; EngineHost.Log += line => current.Print("log: " + line); }
		LoadingScene.Register();
		RegisterScene.Register();
		MainScene.Register();
		ChaptersScene.Register();
		Game2DScene.Register();
		EngineHost.LoadFirstScene("Loading");
		// This single frame's logs and scene line become Startup.
		Frames(1);
		Startup = output.ToString();
	}

	// The game's static fields as a new process has them: noted by the first host, restored by the next.
	static void FreshStatics() {
		// The first call records every static field of the game's assembly, skipping open generic
		// types, constants and readonly fields; later calls write those recorded values back.
		if (fresh == null) {
			fresh = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(PlayerData).Assembly.GetTypes())
				if (!t.ContainsGenericParameters)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) fresh[f] = f.GetValue(null);
		} else {
			foreach (KeyValuePair<FieldInfo, object> f in fresh) f.Key.SetValue(null, f.Value);
		}
	}

	public string Run(string line) {
		output.Length = 0;
		// At most three pieces: "type Input hello world" gives "type", "Input" and "hello world",
		// so the last argument keeps its spaces.
		string[] args = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (args.Length == 0) return "";
		try {
			// Only the command word is lowercased; rest rejoins every argument with single spaces.
			Execute(args[0].ToLowerInvariant(), args.Skip(1).ToArray(), string.Join(" ", args.Skip(1)));
		} catch (Exception e) {
			Print("error: " + e.Message);
		}
		// Quit is set here, so a quit requested by the game is reported only once.
		if (EngineHost.QuitRequested && !Quit) {
			Quit = true;
			Print("quit: Application.Quit");
		}
		return output.ToString();
	}

	void Execute(string cmd, string[] a, string rest) {
		switch (cmd) {
		// hoveredObject is set for the press and click, one frame runs between press and release,
		// and two more let the click's effects show.
		case "tap": {
			GameObject go = Tappable(rest);
			if (go == null) return;
			UICamera.hoveredObject = go;
			Send(go, "OnPress", true);
			Frames(1);
			Send(go, "OnPress", false);
			Send(go, "OnClick", null);
			UICamera.hoveredObject = null;
			Print("tapped " + PathOf(go));
			Frames(2);
			break;
		}
		case "press":
		case "release": {
			GameObject go = Tappable(rest);
			if (go == null) return;
			Send(go, "OnPress", cmd == "press");
			Print((cmd == "press" ? "pressed " : "released ") + PathOf(go));
			Frames(3);
			break;
		}
		case "drag": {
			// Only the dragged object must be active with an enabled collider; the target just has
			// to exist.
			GameObject item = Tappable(Arg(a, 0)), onto = Find(Arg(a, 1));
			if (item == null) return;
			if (onto == null) { Print("no object " + Arg(a, 1)); return; }
			Drag(item, onto);
			Print("dragged " + PathOf(item) + " onto " + PathOf(onto));
			Frames(3);
			break;
		}
		case "joystick":
			Joystick(a);
			Frames(3);
			break;
		case "type": {
			GameObject go = Find(Arg(a, 0));
			UIInput input = go == null ? null : go.GetComponent<UIInput>();
			if (input == null) { Print("no input " + Arg(a, 0)); return; }
			// A direct assignment; the value is the third piece, so it may contain spaces.
			input.value = Arg(a, 1);
			Print(PathOf(go) + " = " + input.value);
			Frames(3);
			break;
		}
		case "wait": {
			float s;
			// Rounded to whole frames: 0.5 s runs 15 frames, 0.01 s runs none.
			if (!float.TryParse(Arg(a, 0), NumberStyles.Float, CultureInfo.InvariantCulture, out s)) { Print("usage: wait SECONDS"); return; }
			Frames(Mathf.RoundToInt(s / Step));
			Print("waited " + s.ToString(CultureInfo.InvariantCulture) + " s (game time " + Time.time.ToString("0.##", CultureInfo.InvariantCulture) + ")");
			break;
		}
		case "show": {
			GameObject go = Find(rest);
			Print(go == null ? "no object " + rest : PathOf(go) + State(go) + " at " + go.transform.localPosition);
			break;
		}
		case "scene":
			Print("scene: " + Application.loadedLevelName);
			break;
		case "list":
			// With no argument, every active object in the scene is listed.
			List(rest == "" ? null : rest);
			break;
		case "pref":
			Pref(Arg(a, 0), a.Length > 1 ? Arg(a, 1) : null);
			break;
		case "quit":
			Quit = true;
			Print("bye");
			break;
		default:
			Print("unknown command " + cmd + " (tap, press, release, drag, joystick, type, wait, show, scene, list, pref, quit)");
			break;
		}
	}

	/// <summary>
	/// A missing argument reads as "", which Find and Pref treat as absent.
	/// </summary>
	static string Arg(string[] a, int i) { return i < a.Length ? a[i] : ""; }

	void Print(string line) {
		output.AppendLine(line);
	}

	// Runs n fixed frames, reporting each scene change; while a server request is unanswered, at the
	// pace of real time, as a phone's frames take it.
	void Frames(int n) {
		for (int i = 0; i < n; i++) {
			// While a server request is pending, each frame also sleeps about 33 ms so the reply
			// can arrive in real time.
			if (SocketConnection.instance.waiting > 0) System.Threading.Thread.Sleep((int)(Step * 1000));
			EngineHost.Step(Step);
			string now = Application.loadedLevelName;
			if (now != sceneName) {
				sceneName = now;
				Print("scene: " + now);
			}
			// Stops early so no frame runs after the game asked to quit.
			if (EngineHost.QuitRequested) break;
		}
	}

	static void Send(GameObject go, string message, object arg) {
		go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Prints why an object cannot be tapped and returns null in that case.
	/// </summary>
	GameObject Tappable(string name) {
		GameObject go = Find(name);
		if (go == null) Print("no object " + name);
		else if (!go.activeInHierarchy) { Print(PathOf(go) + " is not active"); go = null; }
		else if (!ColliderOn(go)) { Print(PathOf(go) + " has no enabled collider"); go = null; }
		return go;
	}

	static bool ColliderOn(GameObject go) {
		Collider c = go.GetComponent<Collider>();
		return c != null && c.enabled;
	}

	void Drag(GameObject item, GameObject onto) {
		UICamera.hoveredObject = item;
		Send(item, "OnPress", true);
		Frames(1);
		UICamera.draggedObject = item;
		Send(item, "OnDragStart", null);
		// Read back after OnDragStart, so if a handler puts another object in
		// UICamera.draggedObject, that object is moved and dropped.
		GameObject d = UICamera.draggedObject;
		// A single drag covering the whole world-space distance from the dragged object to the
		// target.
		Send(d, "OnDrag", (Vector2)(onto.transform.position - d.transform.position));
		Frames(1);
		UICamera.hoveredObject = onto;
		Send(d, "OnDragEnd", null);
		Send(item, "OnPress", false);
		Send(onto, "OnDrop", d);
		UICamera.hoveredObject = null;
		UICamera.draggedObject = null;
	}

	void Joystick(string[] a) {
		// Uses the first joystick found in the scene.
		EasyJoystick js = (EasyJoystick)UnityEngine.Object.FindObjectOfType(typeof(EasyJoystick));
		float x, y;
		if (js == null) Print("no joystick in this scene");
		else if (Arg(a, 0) == "end") { js.SimulateEnd(); Print("joystick released"); }
		else if (float.TryParse(Arg(a, 0), NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(Arg(a, 1), NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			js.Simulate(new Vector2(x, y));
			Print("joystick held at " + x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture) + (js.enable ? "" : " (joystick disabled)"));
		} else Print("usage: joystick X Y | joystick end");
	}

	// NAME or a/b/NAME (a suffix of the path); several matches: the active one with an enabled
	// collider, else an active one, else the first.
	static GameObject Find(string name) {
		if (string.IsNullOrEmpty(name)) return null;
		string[] want = name.Split('/');
		List<GameObject> found = EngineHost.SceneObjects.Where(go => Matches(go, want)).ToList();
		return found.FirstOrDefault(go => go.activeInHierarchy && ColliderOn(go))
			?? found.FirstOrDefault(go => go.activeInHierarchy) ?? found.FirstOrDefault();
	}

	static bool Matches(GameObject go, string[] want) {
		Transform t = go.transform;
		// Compares names from the end upward: "Panel/Stage_1" matches a Stage_1 whose parent is
		// Panel; a path longer than the object's depth fails.
		for (int i = want.Length - 1; i >= 0; i--, t = t.parent)
			if (t == null || t.name != want[i]) return false;
		return true;
	}

	static string PathOf(GameObject go) {
		string path = go.name;
		// Builds the full path from the scene root down to the object.
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	static string State(GameObject go) {
		StringBuilder s = new StringBuilder(go.activeInHierarchy ? " active" : " inactive");
		Collider c = go.GetComponent<Collider>();
		if (c != null) s.Append(c.enabled ? " collider" : " collider-off");
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) s.Append(" label=\"" + label.text + "\"");
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) s.Append(" sprite=" + sprite.spriteName);
		UIWidget widget = go.GetComponent<UIWidget>();
		// Alpha is shown only when it differs from 1.
		if (widget != null && widget.alpha != 1f) s.Append(" alpha=" + widget.alpha.ToString("0.##", CultureInfo.InvariantCulture));
		tk2dSprite tk = go.GetComponent<tk2dSprite>();
		if (tk != null) s.Append(" tk2d=" + tk.spriteName);
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null) s.Append(" slider=" + slider.value.ToString("0.###", CultureInfo.InvariantCulture));
		UIButton button = go.GetComponent<UIButton>();
		if (button != null) s.Append(button.isEnabled ? " button" : " button-disabled");
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) s.Append(" input=\"" + input.value + "\"");
		return s.ToString();
	}

	void List(string name) {
		IEnumerable<GameObject> items;
		if (name == null) {
			items = EngineHost.SceneObjects.Where(go => go.activeInHierarchy);
		} else {
			GameObject root = Find(name);
			if (root == null) { Print("no object " + name); return; }
			// Only direct children, active or not.
			items = root.transform.Cast<Transform>().Select(t => t.gameObject);
		}
		int n = 0;
		foreach (GameObject go in items) { Print(PathOf(go) + State(go)); n++; }
		if (n == 0) Print("(nothing)");
	}

	// Reads or sets a saved value; a set keeps the key's type, else int, float or string as it parses
	// ("quoted" makes a new key a string).
	void Pref(string key, string value) {
		if (key == "") { Print("usage: pref KEY [VALUE]"); return; }
		string type = PrefType(key);
		if (value != null) {
			// Quotes are removed; a new key then becomes a string even if the text is numeric,
			// while an existing key keeps its type.
			if (value.Length > 1 && value[0] == '"' && value[value.Length - 1] == '"') { value = value.Substring(1, value.Length - 2); type = type ?? "string"; }
			bool isInt = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i);
			bool isFloat = float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f);
			// For a new key, "3" becomes int, "3.5" float and "abc" string.
			if (type == null) type = isInt ? "int" : isFloat ? "float" : "string";
			// && binds tighter than ||, so this rejects an int key given a non-integer or a float
			// key given a non-number.
			if (type == "int" && !isInt || type == "float" && !isFloat) { Print("pref " + key + " holds type " + type + "; " + value + " is not one"); return; }
			if (type == "int") PlayerPrefs.SetInt(key, i);
			else if (type == "float") PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}
		if (type == null) { Print("pref " + key + " is not set"); return; }
		string shown = type == "int" ? PlayerPrefs.GetInt(key).ToString(CultureInfo.InvariantCulture)
			: type == "float" ? PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture) : "\"" + PlayerPrefs.GetString(key) + "\"";
		Print("pref " + key + " = " + shown + " (" + type + ")");
	}

	// PlayerPrefs answers the default for a key of another type, so a type is the one whose two
	// different defaults give the same answer.
	static string PrefType(string key) {
		// For a key holding 7, both GetInt calls return 7, so it is int; for a float or string key
		// the two int defaults differ, and the float test then separates float from string.
		if (!PlayerPrefs.HasKey(key)) return null;
		if (PlayerPrefs.GetInt(key, 0) == PlayerPrefs.GetInt(key, 1)) return "int";
		if (PlayerPrefs.GetFloat(key, 0) == PlayerPrefs.GetFloat(key, 1)) return "float";
		return "string";
	}
}
