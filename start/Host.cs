// The host: stands in for Unity's player. It loads a scene through its builder, runs the frame loop
// and turns typed commands into what a player's touches, keys and buttons would do (PLAN.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Start
{
	public static class Host
	{
		// The start option the scene builders read.
		public static bool Vr;

		/// <summary>
		/// The last printed screen, keyed by component kind and path; PrintChanges compares against
		/// it so each command prints only what changed.
		/// </summary>
		static Dictionary<string, string> _screen = new Dictionary<string, string>();

		static void Print(string line)
		{
			Engine.Output(line);
		}

		public static void Start(string scene, string prefsPath = "playerprefs.txt", int seed = 1, bool vr = false, string device = "accel")
		{
			Engine.Reset();
			Vr = vr;
			// Device "gyro" turns on gyroscope, accelerometer and vibration, "accel" the last two,
			// "none" all three off, and any other word only vibration.
			SystemInfo.supportsGyroscope = device == "gyro";
			SystemInfo.supportsAccelerometer = device == "gyro" || device == "accel";
			SystemInfo.supportsVibration = device != "none";
			PlayerPrefs.Path = prefsPath;
			// Seeding before the scene loads makes runs with the same seed repeat the same random
			// choices.
			UnityEngine.Random.InitState(seed);
			Engine.RegisterScene("GamePlay", Scenes.GamePlayScene.Build);
			Engine.RegisterScene("Main", Scenes.MainScene.Build);
			// An empty snapshot makes the first printout list the whole loaded screen as
			// additions.
			_screen = new Dictionary<string, string>();
			Engine.LoadScene(scene);
			Engine.Frame();
			PrintChanges();
		}

		/// <summary>Runs one command line; false once the application has quit.</summary>
		public static bool Execute(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # run no frame and print nothing.
			if (w.Length == 0 || w[0].StartsWith("#"))
			{
				return !Engine.QuitRequested;
			}
			// Only format, argument and index errors are caught; for example, "frames" with no
			// number reaches int.Parse(null), whose ArgumentNullException is an ArgumentException,
			// and "gyro 1" indexes past w[2].
			try
			{
				Run(w);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Print("? " + e.Message);
			}
			// Changes print after failed commands too, since a command may have run frames before
			// it threw.
			PrintChanges();
			if (Engine.QuitRequested)
			{
				Print("quit");
			}
			return !Engine.QuitRequested;
		}

		static float F(string s)
		{
			// Invariant culture makes "0.5" parse the same whatever the machine's locale.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		static void Run(string[] w)
		{
			// A command given without an argument gets null here, which the parsers below reject
			// with an ArgumentException.
			string arg = w.Length > 1 ? w[1] : null;
			switch (w[0])
			{
			case "frames":
				Engine.Frames(int.Parse(arg));
				break;
			case "seconds":
				Engine.Seconds(F(arg));
				break;
			case "click":
				// NGUI sends OnClick to the tapped collider's object: UIButton runs its onClick,
				// UICheckbox toggles. A disabled collider (a locked button) takes no tap.
				GameObject tapped = Find(arg);
				Collider hitBox = tapped.GetComponent<Collider>();
				// An object without a collider still gets the click.
				if (hitBox == null || hitBox.enabled)
				{
					Engine.Send(tapped, "OnClick");
				}
				Engine.Frame();
				break;
			case "send":
				Engine.Send(Find(arg), w[2], w.Length > 3 ? ParseArg(w[3]) : null);
				Engine.Frame();
				break;
			case "key":
				// Key names match case-insensitively; "key space 3" holds Space for three frames,
				// releases it and runs a fourth frame so the release is seen.
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
				Input.SetKey(key, true);
				Engine.Frames(w.Length > 2 ? int.Parse(w[2]) : 1);
				Input.SetKey(key, false);
				Engine.Frame();
				break;
			case "touch":
				Touch(Find(arg), w.Length > 2 ? w[2] : "tap");
				break;
			case "mouse":
				Mouse(Find(arg), w.Length > 2 ? w[2] : "click");
				break;
			case "tilt":
				// Missing axes default to y -1 and z 0, so "tilt 0.3" sets (0.3, -1, 0).
				Input.acceleration = new Vector3(F(arg), w.Length > 2 ? F(w[2]) : -1, w.Length > 3 ? F(w[3]) : 0);
				Engine.Frame();
				break;
			case "gyro":
				Input.gyro.rotationRateUnbiased = new Vector3(F(arg), F(w[2]), F(w[3]));
				Engine.Frame();
				break;
			case "look":
				Camera cam = Camera.main;
				cam.transform.rotation = Quaternion.LookRotation(Find(arg).transform.position - cam.transform.position, Vector3.up);
				Engine.Frame();
				break;
			case "pause":
				Engine.SendApplicationPause(true);
				Engine.Frame();
				break;
			case "unpause":
				Engine.SendApplicationPause(false);
				Engine.Frame();
				break;
			case "show":
				// Lists the whole last snapshot, not just changes, and runs no frame.
				foreach (var kv in _screen)
				{
					Print(Line(kv.Key, kv.Value));
				}
				break;
			case "prefs":
				if (File.Exists(PlayerPrefs.Path))
				{
					foreach (string l in File.ReadAllLines(PlayerPrefs.Path))
					{
						Print(l);
					}
				}
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				// Execute prints this as "? unknown command ...".
				throw new ArgumentException("unknown command " + w[0]);
			}
		}

		static object ParseArg(string s)
		{
			bool b;
			// The order matters: "true" becomes a bool, "1" an int rather than a float, "1.5" a
			// float, and anything else stays a string.
			if (bool.TryParse(s, out b))
			{
				return b;
			}
			int i;
			if (int.TryParse(s, out i))
			{
				return i;
			}
			float f;
			if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			{
				return f;
			}
			return s;
		}

		/// <summary>An object by path or name; an active one is preferred.</summary>
		public static GameObject Find(string name)
		{
			GameObject found = null;
			// An active match is returned at once; otherwise the first inactive match in scene
			// order is kept, so an active object wins over an earlier inactive one of the same
			// name.
			foreach (GameObject go in Engine.SceneObjects)
			{
				if (go.name == name || PathOf(go) == name)
				{
					if (go.activeInHierarchy)
					{
						return go;
					}
					found = found ?? go;
				}
			}
			if (found == null)
			{
				throw new ArgumentException("no object " + name);
			}
			return found;
		}

		static string PathOf(GameObject go)
		{
			Transform t = go.transform;
			string path = go.name;
			// Prepends each parent's name, giving "Root/Child/Name".
			while (t.parent != null)
			{
				t = t.parent;
				path = t.gameObject.name + "/" + path;
			}
			return path;
		}

		/// <summary>The object's screen point through the first camera whose ray hits it.</summary>
		static Vector3 ScreenPoint(GameObject go)
		{
			Camera first = null;
			foreach (GameObject c in Engine.SceneObjects)
			{
				Camera cam = c.GetComponent<Camera>();
				if (cam == null || !c.activeInHierarchy || !cam.enabled)
				{
					continue;
				}
				Vector3 p = cam.WorldToScreenPoint(go.transform.position);
				RaycastHit hit;
				// z > 0 means the point lies in front of the camera.
				bool onScreen = p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
				// The ray must hit this very object within 1000 units, so a camera whose view of
				// it is blocked is passed over.
				if (onScreen && Physics.Raycast(cam.ScreenPointToRay(p), out hit, 1000) && hit.transform == go.transform)
				{
					return p;
				}
				// Falls back to the main camera, else the first enabled camera, else the screen
				// origin.
				first = first ?? cam;
			}
			Camera any = Camera.main ?? first;
			return any == null ? Vector3.zero : any.WorldToScreenPoint(go.transform.position);
		}

		static void Touch(GameObject go, string phase)
		{
			Vector3 p = ScreenPoint(go);
			UnityEngine.Touch t = new UnityEngine.Touch();
			t.position = new Vector2(p.x, p.y);
			// A tap is two frames: Began, then Ended, after which the touch list is cleared.
			if (phase == "tap")
			{
				t.phase = TouchPhase.Began;
				Input.SetTouches(t);
				Engine.Frame();
				phase = "ended";
			}
			// Phase names match case-insensitively; "began" then leaves the finger held and
			// stationary, and "moved" or "stationary" stay set as given.
			t.phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), phase, true);
			Input.SetTouches(t);
			Engine.Frame();
			if (t.phase == TouchPhase.Ended)
			{
				Input.SetTouches();
			}
			else if (t.phase == TouchPhase.Began)
			{
				// A finger left on the screen stays there, stationary.
				t.phase = TouchPhase.Stationary;
				Input.SetTouches(t);
			}
		}

		/// <summary>The engine sends OnMouseOver/OnMouseUp to what is under the mouse, as Unity does.</summary>
		static void Mouse(GameObject go, string action)
		{
			Input.mousePosition = ScreenPoint(go);
			// "click" presses and releases over two frames, "down" only presses, "up" releases
			// after one frame at the new position, and any other word just moves the mouse for one
			// frame.
			if (action == "click" || action == "down")
			{
				Input.SetMouseButton(0, true);
			}
			Engine.Frame();
			if (action == "click" || action == "up")
			{
				Input.SetMouseButton(0, false);
				Engine.Frame();
			}
		}

		static string Line(string key, string value)
		{
			// Panels carry no text, so only the key prints.
			return value == null ? key : key + ": " + value;
		}

		/// <summary>What shows: active panels, and the text of active labels.</summary>
		static Dictionary<string, string> Visible()
		{
			var now = new Dictionary<string, string>();
			foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy))
			{
				UIPanel panel = go.GetComponent<UIPanel>();
				if (panel != null && panel.enabled)
				{
					// The kind prefix keeps a panel and a label on the same object as separate
					// entries.
					now["panel " + PathOf(go)] = null;
				}
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled)
				{
					now["label " + PathOf(go)] = label.text;
				}
				GUIText text = go.GetComponent<GUIText>();
				if (text != null && text.enabled)
				{
					now["text " + PathOf(go)] = text.text;
				}
			}
			return now;
		}

		static void PrintChanges()
		{
			Dictionary<string, string> now = Visible();
			// Vanished entries print with "- ", new panels with "+ ", and new or changed labels as
			// "key: text"; unchanged entries print nothing.
			foreach (var kv in _screen.Where(kv => !now.ContainsKey(kv.Key)))
			{
				Print("- " + kv.Key);
			}
			foreach (var kv in now)
			{
				string old;
				if (!_screen.TryGetValue(kv.Key, out old) || old != kv.Value)
				{
					Print((kv.Value == null ? "+ " : "") + Line(kv.Key, kv.Value));
				}
			}
			_screen = now;
		}

		/// <summary>The text an object shows now, for tests and the host.</summary>
		public static string Text(string name)
		{
			GameObject go = Find(name);
			UILabel label = go.GetComponent<UILabel>();
			// A UILabel's text is preferred over a GUIText on the same object.
			return label != null ? label.text : go.GetComponent<GUIText>().text;
		}
	}
}
