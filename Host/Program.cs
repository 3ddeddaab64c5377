// The host program that plays the Unity engine's part for the game (not part of the game): it registers
// every scene (Scenes.cs) and prefab (Prefabs.cs), loads the first scene, runs the frame loop, and turns
// the commands typed on standard input into mouse and touch input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		static Vector3 s_mouse;
		static Vector2 s_touch;
		/// <summary>A touch that began and has not ended: down, held still, on the frames other commands run.</summary>
		static Touch? s_heldTouch;

		public static int Main(string[] args)
		{
			int scene = (int)Enum.scene.splash;
			bool touch = false;
			int? seed = null;
			string prefs = null;
			string map = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--scene") scene = int.Parse(args[++i]);
				else if (args[i] == "--touch") touch = true;
				else if (args[i] == "--seed") seed = int.Parse(args[++i]);
				else if (args[i] == "--prefs") prefs = args[++i];
				else if (args[i] == "--map") map = args[++i];
				else { Console.Error.WriteLine("usage: Host [--scene N] [--touch] [--seed N] [--prefs FILE] [--map NAME]"); return 2; }
			}
			Start(scene, touch, seed, prefs, map);
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
				if (!Execute(line)) break;
			return 0;
		}

		/// <summary>Registers the scenes and prefabs and loads the first scene, as at program start.</summary>
		public static void Start(int scene, bool touch = false, int? seed = null, string prefs = null, string map = null)
		{
			Engine.Reset();
			if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
			PlayerPrefs.File = prefs ?? "playerprefs.txt";
			Scenes.Register(touch, map);
			Prefabs.Register();
			s_mouse = Vector3.zero;
			s_touch = Vector2.zero;
			s_heldTouch = null;
			Engine.LoadScene(scene);
		}

		/// <summary>Runs one command line; false when the program should end.</summary>
		public static bool Execute(string line)
		{
			string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) return true;
			try
			{
				switch (a[0])
				{
					case "wait": Wait(F(a[1])); break;
					case "click": ClickElement(a[1]); break;
					case "clickat": Click(new Vector3(F(a[1]), F(a[2]), 0)); break;
					case "gui": Click(new Vector3(F(a[1]), Screen.height - F(a[2]), 0)); break;
					case "tile": ClickTile(int.Parse(a[1])); break;
					case "drag": Drag(new Vector3(F(a[1]), F(a[2]), 0), new Vector3(F(a[3]), F(a[4]), 0)); break;
					case "board": Board(); break;
					case "touch": TouchFrame(new Vector2(F(a[1]), F(a[2])), (TouchPhase)System.Enum.Parse(typeof(TouchPhase), a[3], true)); break;
					case "tap": TapElement(a[1]); break;
					case "type": GUI.Type(line.Trim().Substring(4).Trim()); Frame(s_mouse, false); break;
					case "set": Set(a[1], a[2], string.Join(" ", a.Skip(3))); break;
					case "place": Place(a[1], int.Parse(a[2])); break;
					case "show": Show(); break;
					case "quit": return false;
					default: Say("unknown command: " + a[0]); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
			{
				Say("bad command: " + line.Trim() + " (" + e.Message + ")");
			}
			return !Engine.QuitRequested;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		static void Say(string text) { Engine.Output(text); }

		static void Frame(Vector3 mouse, bool held)
		{
			if (Engine.QuitRequested) return;
			s_mouse = mouse;
			Input.SetMouse(mouse, held);
			if (s_heldTouch.HasValue) Input.AddTouch(s_heldTouch.Value);
			Engine.Step();
		}

		/// <summary>Runs frames for this many seconds of game time.</summary>
		public static void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames && !Engine.QuitRequested; i++) Frame(s_mouse, false);
		}

		/// <summary>Presses the left button at a screen point in one frame and releases it in the next.</summary>
		public static void Click(Vector3 point)
		{
			Frame(point, false);
			Frame(point, true);
			Frame(point, false);
		}

		/// <summary>Holds the left button and moves from one screen point to the other over ten frames.</summary>
		public static void Drag(Vector3 from, Vector3 to)
		{
			Frame(from, false);
			for (int i = 0; i <= 10; i++) Frame(from + (to - from) * (i / 10f), true);
			Frame(to, false);
		}

		/// <summary>One frame with one touch (finger 0) at a screen point; its delta is the move since the previous touch, none when it begins.
		/// Until it ends, the touch then stays down, Stationary, on the following frames.</summary>
		public static void TouchFrame(Vector2 position, TouchPhase phase)
		{
			Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : position - s_touch;
			s_touch = position;
			s_heldTouch = new Touch { fingerId = 0, position = position, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
			Frame(s_mouse, false);
			s_heldTouch = phase == TouchPhase.Ended ? null : new Touch { fingerId = 0, position = position, deltaTime = Time.deltaTime, tapCount = 1, phase = TouchPhase.Stationary };
		}

		/// <summary>Clicks at the screen point of HexGrid tile N.</summary>
		public static void ClickTile(int index)
		{
			if (HexGrid.HexTiles == null || index < 0 || index >= HexGrid.HexTiles.Count) { Say("no tile " + index); return; }
			Vector3 p = Camera.main.WorldToScreenPoint(HexGrid.GetTileGO(index).transform.position);
			if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x >= Screen.width || p.y >= Screen.height) { Say("tile " + index + " is off screen"); return; }
			Click(new Vector3(p.x, p.y, 0));
		}

		/// <summary>Prints each tile that has a unit or an owner: index, owner, state, unit, faction, HP.</summary>
		public static void Board()
		{
			if (HexGrid.HexTiles == null) { Say("no board"); return; }
			for (int i = 0; i < HexGrid.HexTiles.Count; i++)
			{
				Tile t = HexGrid.GetTile(i);
				CardObjects u = t.unitInTile;
				if (u == null && t.tileOwner == -1 && t.tileState == (int)Enum.tileState.neutral) continue;
				string unit = u == null ? "" : "  " + u.name + " faction " + u.GetFaction() + " HP " + u.GetHP() + "/" + u.GetHPMax() + (u.HasInit() ? "" : " (summoning)");
				Say("  tile " + i + " owner " + t.tileOwner + " state " + (Enum.tileState)t.tileState + unit);
			}
		}

		/// <summary>The active GUITexture or GUIText named NAME, or by a path Parent/Child.</summary>
		public static GUIElement FindElement(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject go in Engine.Objects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--) { t = t.parent; match = t != null && t.name == parts[i]; }
				GUIElement e = go.GetComponent<GUIElement>();
				if (match && e != null && e.enabled) return e;
			}
			return null;
		}

		static void ClickElement(string name)
		{
			GUIElement e = FindElement(name);
			if (e == null) { Say("no active element named " + name); return; }
			Rect r = e.GetScreenRect();
			Click(new Vector3(r.center.x, r.center.y, 0));
		}

		static void TapElement(string name)
		{
			GUIElement e = FindElement(name);
			if (e == null) { Say("no active element named " + name); return; }
			Rect r = e.GetScreenRect();
			TouchFrame(r.center, TouchPhase.Began);
			TouchFrame(r.center, TouchPhase.Ended);
		}

		/// <summary>What the engine's inspector does: sets a field of a component of a named object; a field that holds an
		/// engine object takes a registered prefab by its Resources path, as the inspector takes a dragged prefab.</summary>
		static void Set(string objectName, string componentField, string value)
		{
			string[] cf = componentField.Split('.');
			GameObject go = Engine.Objects().FirstOrDefault(o => o.name == objectName);
			Component c = go == null ? null : go.GetComponent(cf[0]);
			FieldInfo f = c == null ? null : c.GetType().GetField(cf[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) { Say("no field " + componentField + " on " + objectName); return; }
			object v = f.FieldType.IsEnum ? System.Enum.Parse(f.FieldType, value)
				: typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) ? Resources.Load(value, f.FieldType) ?? throw new ArgumentException("no prefab " + value)
				: Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture);
			f.SetValue(c, v);
			Say(objectName + " " + componentField + " = " + v);
		}

		/// <summary>The scene view's drag of a registered prefab onto the board: an instance standing on tile N, placed as HexGrid
		/// places a preset unit in the map editor (a child of the tile, at its centre, with MapEditorUnits).</summary>
		static void Place(string path, int index)
		{
			GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
			if (prefab == null || HexGrid.HexTiles == null || index < 0 || index >= HexGrid.HexTiles.Count) { Say("bad command: no prefab " + path + " or no tile " + index); return; }
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
			go.name = prefab.name;
			go.transform.parent = HexGrid.GetTileGO(index).transform;
			go.transform.localPosition = Vector3.zero;
			go.AddComponent<MapEditorUnits>();
			Say("placed " + go.name + " on tile " + index);
		}

		/// <summary>Prints the screen: scene, active GUITextures and GUITexts, OnGUI buttons and labels of the last frame.</summary>
		public static void Show()
		{
			Say("scene " + Application.loadedLevel);
			foreach (GameObject go in Engine.Objects())
			{
				if (!go.activeInHierarchy) continue;
				GUITexture tex = go.GetComponent<GUITexture>();
				if (tex != null && tex.enabled)
					Say("  texture " + go.name + " " + tex.GetScreenRect() + (tex.texture != null ? " " + tex.texture.name : "") + (tex.color.a < 0.5f ? " alpha " + tex.color.a.ToString("F2") : ""));
				GUIText text = go.GetComponent<GUIText>();
				if (text != null && text.enabled && text.text != "")
					Say("  text " + go.name + " \"" + text.text.Replace("\n", "|") + "\"");
			}
			foreach (GUI.Drawn d in GUI.LastFrame)
				Say("  gui " + d.kind + " \"" + d.text + "\" " + d.rect);
		}
	}
}
