// The start program: builds what the game's Unity scene held, runs frames on the engine stand-in,
// reads typed commands (one a line) and prints what the screen shows. See README "Commands".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string prefs = "PlayerPrefs", commands = null;
		int mapTool = -1;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--prefs": prefs = args[i + 1]; break;
			case "--seed": UnityHost.Seed = int.Parse(args[i + 1]); break;
			case "--maptool": mapTool = int.Parse(args[i + 1]); break;
			case "--commands": commands = args[i + 1]; break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		UnityHost.ProjectRoot = FindRoot();
		UnityHost.PrefsFolder = Path.GetFullPath(prefs);

		if (mapTool >= 0) BuildMapToolScene(mapTool);
		else BuildGameScene();

		TextReader input = commands != null ? new StreamReader(commands) : Console.In;
		string line;
		while (!UnityHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (!Run(line)) break;
		}
		return 0;
	}

	// The folder that holds Assets/: the current one or one above it, else beside the program.
	static string FindRoot()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return d.FullName;
		return Directory.GetCurrentDirectory();
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	// NGUI/{CamO, CamU/{Ui, UiEffects}, Objects, ObjectsPool, Effects}, both cameras 1 unit a pixel.
	static void BuildRoots()
	{
		GameObject ngui = Child(null, "NGUI");
		foreach (string cam in new[] { "CamO", "CamU" })
			Child(ngui, cam, typeof(Camera)).GetComponent<Camera>().orthographicSize = UnityHost.ScreenHeight / 2;
		GameObject camU = GameObject.Find("NGUI/CamU");
		Child(camU, "Ui");
		Child(camU, "UiEffects");
		// Board units take this layer (Local.AddChildNGUI): Ignore Raycast, so the UI camera's taps
		// (Control2Button, ControlVirtualButton) hit only the HUD's colliders, as the code expects.
		Child(ngui, "Objects").layer = 2;
		Child(ngui, "ObjectsPool");
		Child(ngui, "Effects");
	}

	static void BuildGameScene()
	{
		BuildRoots();
		Child(null, "Applications", typeof(Applications), typeof(DsParser), typeof(XMLParser));
	}

	static void BuildMapToolScene(int map)
	{
		BuildRoots();
		GameObject tool = new GameObject("Maptool");
		tool.SetActive(false);
		cBaseMaptool maptool = tool.AddComponent<cBaseMaptool>();
		typeof(cBaseMaptool).GetField("iMapIndex_", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(maptool, map);
		tool.SetActive(true);
	}

	static void Frames(float seconds)
	{
		int n = Math.Max(1, (int)Math.Round(seconds / UnityHost.FrameTime));
		for (int i = 0; i < n && !UnityHost.QuitRequested; i++) UnityHost.Frame();
	}

	static bool Run(string line)
	{
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
		case "wait": Frames(float.Parse(arg, CultureInfo.InvariantCulture)); break;
		case "tap": Tap(arg); break;
		case "key":
			if (arg != "escape") { Console.WriteLine("unknown key " + arg); break; }
			UnityHost.PressKey(KeyCode.Escape);
			UnityHost.Frame();
			break;
		case "touch":
		{
			string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Drag(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0), Vector3.zero);
			break;
		}
		case "swipe":
		{
			// "up-right" and the like: a diagonal drag (the Swife scheme reads diagonals on the isometric board)
			Vector3 d = Vector3.zero;
			foreach (string part in arg.Split('-'))
				d += part == "left" ? new Vector3(-1, 0, 0) : part == "right" ? new Vector3(1, 0, 0) : part == "up" ? new Vector3(0, 1, 0) : new Vector3(0, -1, 0);
			Drag(new Vector3(UnityHost.ScreenWidth / 2, UnityHost.ScreenHeight / 2, 0), d * 300);
			break;
		}
		case "gui": UnityHost.GuiClick = arg; UnityHost.Frame(); break;
		case "screen": Screen(); break;
		case "quit": return false;
		default: Console.WriteLine("unknown command " + line); break;
		}
		return true;
	}

	// A finger: down at start, moved by delta over a few frames, up.
	static void Drag(Vector3 start, Vector3 delta)
	{
		UnityHost.SetMouse(start, true);
		UnityHost.Frame();
		for (int i = 1; i <= 4; i++)
		{
			UnityHost.SetMouse(start + delta * (i / 4f), true);
			UnityHost.Frame();
		}
		UnityHost.SetMouse(start + delta, false);
		UnityHost.Frame();
	}

	static IEnumerable<GameObject> All(GameObject go)
	{
		yield return go;
		for (int i = 0; i < go.transform.childCount; i++)
			foreach (GameObject c in All(go.transform.GetChild(i).gameObject)) yield return c;
	}

	static string PathOf(GameObject go)
	{
		return (go.transform.parent != null ? PathOf(go.transform.parent.gameObject) : "") + "/" + go.name;
	}

	// The n-th active button (counted from 1 in the order `screen` prints; the last without a number) whose name
	// (or path ending, "Row3/Buy") matches.
	static void Tap(string arg)
	{
		string[] w = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = w[0];
		int n = w.Length > 1 ? int.Parse(w[1]) : 0, found = 0;
		UIButton button = null;
		foreach (GameObject root in UnityHost.Roots)
			foreach (GameObject go in All(root))
				if (PathOf(go).EndsWith("/" + name) && go.activeInHierarchy && go.GetComponent<UIButton>() != null && (n == 0 || ++found == n))
					button = go.GetComponent<UIButton>();
		if (button == null) { Console.WriteLine("no active button " + arg); return; }
		button.Click();
		UnityHost.Frame();
	}

	// Each active screen under NGUI/CamU/Ui with its visible labels, sprites and gauges; in battle the units.
	static void Screen()
	{
		GameObject ui = GameObject.Find("NGUI/CamU/Ui");
		if (ui != null)
			for (int i = 0; i < ui.transform.childCount; i++)
			{
				GameObject screen = ui.transform.GetChild(i).gameObject;
				if (!screen.activeInHierarchy) continue;
				Console.WriteLine("[" + screen.name + "]");
				foreach (GameObject go in All(screen))
				{
					if (!go.activeInHierarchy) continue;
					UILabel label = go.GetComponent<UILabel>();
					if (label != null && !string.IsNullOrEmpty(label.text)) Console.WriteLine("  " + go.name + ": " + label.text.Replace("\n", " | "));
					UISprite sprite = go.GetComponent<UISprite>();
					if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) Console.WriteLine("  " + go.name + " <" + sprite.spriteName + ">");
					UIProgressBar bar = go.GetComponent<UIProgressBar>();
					if (bar != null) Console.WriteLine("  " + go.name + " [" + bar.value.ToString("0.00", CultureInfo.InvariantCulture) + "]");
				}
			}
		foreach (GameObject root in UnityHost.Roots)
			foreach (GameObject go in All(root))
			{
				cItemBox box = go.GetComponent<cItemBox>();
				if (box != null && go.activeInHierarchy)
					Console.WriteLine("  itembox " + go.GetComponentInChildren<UISprite>().spriteName + " tile " + TileAt(go.transform.localPosition));
				cUnit unit = go.GetComponent<cUnit>();
				if (unit == null || !go.activeInHierarchy || unit.Info == null) continue;
				string chain = unit.Mover == null || !unit.Mover.IsConnect ? "" : MoverManager.Inst.mainCharacter_ == unit ? " leader" : " chain";
				Console.WriteLine(string.Format("  unit {0} {1} tile {2} hp {3:0}/{4:0}{5}", unit.GetType().Name,
					DataTable.Instance.GetObjectString(unit.Info.iName_), unit.Mover != null ? unit.Mover.iNowTile : -1, unit.Info.fHp_, unit.Info.fMaxHp_, chain));
			}
		cBaseMaptool tool = UnityEngine.Object.FindObjectOfType(typeof(cBaseMaptool)) as cBaseMaptool;
		if (tool != null) MapTiles();
	}

	// The board tile an item box stands on (FightManager puts a box at its tile's GetPosition()).
	static int TileAt(Vector3 position)
	{
		cTile board = MoverManager.Inst.TileObject;
		for (int i = 0; board != null && board.GetTileObject(i) != null; i++)
		{
			Vector3 d = board.GetTileObject(i).GetPosition() - position;
			if (Math.Abs(d.x) < 1f && Math.Abs(d.y) < 1f) return i;
		}
		return -1;
	}

	// The map tool's board: one row of 18 tile types per line.
	static void MapTiles()
	{
		foreach (GameObject root in UnityHost.Roots)
			foreach (GameObject go in All(root))
			{
				cTile tile = go.GetComponent<cTile>();
				if (tile == null) continue;
				List<cTileObject> list;
				tile.GetBgList(out list);
				List<string> row = new List<string>();
				foreach (cTileObject t in list)
				{
					row.Add(t.type_ + ":" + t.sprTile_.spriteName);
					if (row.Count == 18) { Console.WriteLine("  " + string.Join(" ", row)); row.Clear(); }
				}
			}
	}
}
