// Stand-in for the Unity engine: the frame loop host (UnityHost), Time, Random, Debug, Input, Application, PlayerPrefs, GUI, Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>Does the engine's part: runs frames in Unity's order and takes the start program's input.</summary>
	public static class UnityHost
	{
		/// <summary>
		/// Every frame advances time by exactly this step, unlike Unity, where deltaTime is the
		/// measured frame duration; at timeScale 1, 30 frames bring Time.time to 1.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		public const int ScreenWidth = 1280, ScreenHeight = 720;

		static string projectRoot;
		/// <summary>Folder holding Assets/ (default: the nearest folder at or above the current one that has Assets/).</summary>
		public static string ProjectRoot
		{
			get
			{
				if (projectRoot != null) return projectRoot;
				for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return projectRoot = d.FullName;
				return projectRoot = Directory.GetCurrentDirectory();
			}
			set => projectRoot = value;
		}
		public static string PrefsFolder { get; set; } = "PlayerPrefs";
		static int? seed;
		public static int? Seed { get => seed; set { seed = value; Random.rng = null; } }
		public static string Version { get; set; } = "1.0.0";
		public static bool QuitRequested { get; set; }
		/// <summary>Text of the GUI.Button to click in the next frame's OnGUI (then cleared).</summary>
		public static string GuiClick { get; set; }

		/// <summary>Live scene root objects in creation order.</summary>
		public static IEnumerable<GameObject> Roots => Scene.objects.Where(o => !o.destroyed && o.transform.parentT == null).ToList();

		internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
		static bool heldNow, heldPrev;
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static Vector3 mouse;
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static string guiClickNow;

		public static void SetMouse(Vector3 screenPos, bool held) { mouse = screenPos; heldNow = held; }
		public static void PressKey(KeyCode k) => pendingKeys.Add(k);

		static bool Live(MonoBehaviour m) => !m.destroyed && m.enabledFlag && m.go.activeInHierarchy;
		static void Each(string message, bool needStarted = true)
		{
			foreach (var m in Scene.behaviours.ToArray())
				if (Live(m) && (m.started || !needStarted)) Messages.Call(m, message);
		}

		/// <summary>One frame: Start, FixedUpdate, physics triggers, Update, invokes and coroutines, LateUpdate, OnGUI, destroys.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.unscaledSum += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.sum += (double)FrameTime * Time.timeScale;
			mouseHeld = heldNow;
			mouseDown = heldNow && !heldPrev;
			mouseUp = !heldNow && heldPrev;
			heldPrev = heldNow;
			keysDown = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();

			for (bool again = true; again;)
			{
				again = false;
				foreach (var m in Scene.behaviours.ToArray())
					if (!m.started && Live(m)) { m.started = true; again = true; Messages.Call(m, "Start"); }
			}
			if (Time.timeScale > 0f)
			{
				// FixedUpdate runs once per frame here with the frame's deltaTime, whereas Unity
				// runs it zero or more times per frame on its own fixed step.
				Each("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (var i in MonoBehaviour.invokes.Where(i => i.at <= Time.time).ToList())
			{
				if (!MonoBehaviour.invokes.Remove(i) || i.owner.destroyed) continue;
				Messages.Call(i.owner, i.method);
			}
			foreach (var c in Coroutine.running.ToArray())
				if (!c.done && c.lastFrame < Time.frameCount && !c.owner.destroyed && c.owner.go.activeInHierarchy && c.Ready) c.Advance();
			Coroutine.running.RemoveAll(c => c.done);
			Each("LateUpdate");
			guiClickNow = GuiClick;
			Each("OnGUI");
			if (guiClickNow != null) GuiClick = null;
			guiClickNow = null;
			foreach (var d in pendingDestroys.Where(d => d.at <= Time.time).ToList())
			{
				pendingDestroys.Remove(d);
				Object.DestroyImmediate(d.obj);
			}
			MonoBehaviour.invokes.RemoveAll(i => i.owner.destroyed);
			Scene.Compact();
		}

		internal static void SendToAll(string message, object arg = null)
		{
			foreach (var m in Scene.behaviours.ToArray())
				if (!m.destroyed && m.go.activeInHierarchy) Messages.Call(m, message, arg);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = UnityHost.FrameTime;
		internal static double sum, unscaledSum;
		public static float time => (float)sum;
		public static float unscaledDeltaTime { get; internal set; } = UnityHost.FrameTime;
		public static float unscaledTime => (float)unscaledSum;
		/// <summary>
		/// Follows the simulated unscaled clock rather than the wall clock as in Unity, so it moves
		/// only when Frame runs.
		/// </summary>
		public static float realtimeSinceStartup => unscaledTime;
		/// <summary>
		/// Reads back deltaTime and drops any assigned value, while Unity keeps its own settable
		/// fixed step, 0.02 by default.
		/// </summary>
		public static float fixedDeltaTime { get => deltaTime; set { } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Random
	{
		internal static System.Random rng;
		static System.Random Rng => rng ??= UnityHost.Seed.HasValue ? new System.Random(UnityHost.Seed.Value) : new System.Random();
		/// <summary>Integer in [min, max) (min when max &lt;= min).</summary>
		public static int Range(int min, int max) => max <= min ? min : Rng.Next(min, max);
		/// <summary>Float in [min, max].</summary>
		public static float Range(float min, float max) => min + (max - min) * (float)Rng.NextDouble();
		public static float value => (float)Rng.NextDouble();
		public static void InitState(int s) => rng = new System.Random(s);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception e) => Messages.LogException(e);
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323,
	}

	public static class Input
	{
		public static Vector3 mousePosition => UnityHost.mouse;
		/// <summary>
		/// Only button 0 is modelled; other buttons always read false and touchCount is always 0,
		/// where Unity reports the real devices.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && UnityHost.mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && UnityHost.mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && UnityHost.mouseUp;
		public static bool GetKeyDown(KeyCode key) => UnityHost.keysDown.Contains(key);
		public static int touchCount => 0;
	}

	public static class Screen
	{
		public static int width => UnityHost.ScreenWidth;
		public static int height => UnityHost.ScreenHeight;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
	}

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23,
		Russian = 30, Spanish = 34, Unknown = 42,
	}

	public static class Application
	{
		public static string dataPath => Path.Combine(UnityHost.ProjectRoot, "Assets").Replace('\\', '/');
		public static string streamingAssetsPath => dataPath + "/StreamingAssets";
		public static string persistentDataPath => UnityHost.PrefsFolder;
		/// <summary>
		/// Fixed answers: this stub always claims LinuxPlayer and never the editor, where Unity
		/// reports the real platform and editor state.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static string version => UnityHost.Version;
		/// <summary>
		/// Stored only: Frame never reads it, so the loop keeps its fixed step whatever is set;
		/// vSyncCount below is likewise only stored.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Unity reports the device language; this stub reads LC_ALL, then LANG, and gives Korean
		/// when the value starts with ko (ko_KR.UTF-8, say) and English for anything else,
		/// including an unset variable.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string l = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(l)) l = Environment.GetEnvironmentVariable("LANG") ?? "";
				return l.StartsWith("ko", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Korean : SystemLanguage.English;
			}
		}
		/// <summary>
		/// Unity ends the player; this stub only sets QuitRequested and sends OnApplicationQuit to
		/// every undestroyed behaviour on an active object, and later calls return at once.
		/// </summary>
		public static void Quit()
		{
			if (UnityHost.QuitRequested) return;
			UnityHost.QuitRequested = true;
			UnityHost.SendToAll("OnApplicationQuit");
		}
		/// <summary>
		/// Prints the address instead of opening it in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	/// <summary>Kept in PrefsFolder/PlayerPrefs.txt, one "type TAB key TAB value" line each, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string loadedFrom;
		static string FilePath => Path.Combine(UnityHost.PrefsFolder, "PlayerPrefs.txt");

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null && loadedFrom == FilePath) return data;
				data = new Dictionary<string, object>();
				loadedFrom = FilePath;
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Unescape(p[1]), v = Unescape(p[2]);
						data[k] = p[0] == "int" ? int.Parse(v) : p[0] == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
					}
				return data;
			}
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static void Set(string key, object value) { Data[key] = value; Save(); }
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(UnityHost.PrefsFolder);
			var lines = Data.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Escape(kv.Key) + "\t"
				+ Escape(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString()));
			File.WriteAllLines(FilePath, lines, new UTF8Encoding(false));
		}
	}

	public static class GUI
	{
		/// <summary>True in the OnGUI of the frame where the start program clicks a button with this text.</summary>
		public static bool Button(Rect position, string text) => text != null && text == UnityHost.guiClickNow;
		/// <summary>
		/// Draws nothing, where Unity would render the label.
		/// </summary>
		public static void Label(Rect position, string text) { }
	}
}
