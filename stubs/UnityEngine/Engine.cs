// Stand-in for the Unity engine, which does not run here: just the members this game calls.
// The player's frame loop (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, Invoke, OnDestroy,
// OnApplicationQuit), scene loading from Resources/Scenes.txt, and the engine's static services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME_SECONDS = 0.02f;
		private static readonly List<GameObject> mRoots = new List<GameObject>(), mKept = new List<GameObject>();
		private static string mPendingScene;
		internal static bool IsLoadingScene, IsStrict = Environment.GetEnvironmentVariable("GAME_STRICT") == "1";
		public static bool IsQuitRequested { get; internal set; }
		public static bool HasQuit { get; private set; }
		public static string SceneName { get; private set; } = "";

		internal static void AddRoot(GameObject g) => mRoots.Add(g);
		internal static void KeepOnLoad(GameObject g)
		{
			if (g == null) return;
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			if (mRoots.Remove(g)) mKept.Add(g);
		}

		private static IEnumerable<GameObject> AllObjects() => mKept.Concat(mRoots).ToList().SelectMany(r => r.transform.SelfAndDescendants());
		internal static IEnumerable<GameObject> ActiveObjects() => AllObjects().Where(g => g.activeInHierarchy);
		// As in the engine, a CanvasGroup's alpha and interactable reach every object under it.
		private static IEnumerable<CanvasGroup> Groups(GameObject g) { for (Transform t = g.transform; t != null; t = t.parent) if (t.gameObject.GetComponent<CanvasGroup>() != null) yield return t.gameObject.GetComponent<CanvasGroup>(); }
		private static bool IsShown(GameObject g) => Groups(g).All(c => c.alpha > 0.0f);
		private static bool IsClickable(UI.Button b) => b.interactable && Groups(b.gameObject).All(c => c.interactable);
		private static List<MonoBehaviour> Running() => ActiveObjects().SelectMany(g => g.mComponents).OfType<MonoBehaviour>().Where(b => b.IsRunning).ToList();

		internal static void AwakeAndEnable(MonoBehaviour b)
		{
			if (!b.mIsAwake) { b.mIsAwake = true; b.Call("Awake"); }
			if (b.IsRunning) b.Call("OnEnable");
		}

		internal static void Activate(GameObject g)
		{
			foreach (MonoBehaviour b in g.transform.SelfAndDescendants().Where(o => o.activeInHierarchy).SelectMany(o => o.mComponents).OfType<MonoBehaviour>().ToList())
			{
				AwakeAndEnable(b);
			}
		}

		internal static void Destroy(Object o)
		{
			if (o is GameObject g)
			{
				foreach (GameObject d in g.transform.SelfAndDescendants().ToList())
				{
					foreach (MonoBehaviour b in d.mComponents.OfType<MonoBehaviour>()) if (b.mIsAwake) b.Call("OnDestroy");
					d.mIsDestroyed = true;
				}
				g.transform.SetParent(null);
				mRoots.Remove(g);
				mKept.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b && b.mIsAwake) b.Call("OnDestroy");
				c.mIsDestroyed = true;
				c.gameObject.mComponents.Remove(c);
			}
		}

		/// <summary>Asks for a scene; as in the engine, it replaces the current one at the end of the frame.</summary>
		internal static void RequestScene(string sceneName) => mPendingScene = sceneName;

		/// <summary>Loads the first scene, as the player does at launch.</summary>
		public static void Launch(string sceneName = null)
		{
			LoadSceneNow(sceneName ?? SceneData.Names().First());
		}

		private static void LoadSceneNow(string sceneName)
		{
			mPendingScene = null;
			// As in the engine, a scene that the build does not hold is refused with an error.
			if (!SceneData.Names().Contains(sceneName)) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in Scenes.txt"); return; }
			foreach (GameObject g in mRoots.ToList()) Destroy(g);
			SceneName = sceneName;
			IsLoadingScene = true;
			List<GameObject> built = SceneData.Build(sceneName);
			IsLoadingScene = false;
			foreach (GameObject g in built.Where(g => g.activeInHierarchy)) Activate(g);
			// Start runs before the new scene's first frame is shown.
			foreach (MonoBehaviour b in Running().Where(b => !b.mIsStarted)) { if (b.IsRunning) { b.mIsStarted = true; b.Call("Start"); } }
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			if (HasQuit) return;
			// Every frame counts as a fixed 0.02 seconds here, and deltaTime is that scaled by
			// timeScale; in Unity, deltaTime is the measured length of the previous frame.
			Time.deltaTime = FRAME_SECONDS * Time.timeScale;
			Time.unscaledDeltaTime = FRAME_SECONDS;
			List<MonoBehaviour> running = Running();
			foreach (MonoBehaviour b in running.Where(b => !b.mIsStarted)) { if (b.IsRunning) { b.mIsStarted = true; b.Call("Start"); } }
			foreach (MonoBehaviour b in running) if (b.IsRunning && b.mIsStarted) b.Call("Update");
			foreach (MonoBehaviour b in Running())
			{
				foreach (var invoke in b.mInvokes.Where(i => i.time <= Time.time).ToList())
				{
					b.mInvokes.Remove(invoke);
					b.Call(invoke.method);
				}
			}
			foreach (MonoBehaviour b in Running()) if (b.mIsStarted) b.Call("LateUpdate");
			foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
			{
				Event.current = new Event { type = type };
				foreach (MonoBehaviour b in Running()) if (b.mIsStarted) b.Call("OnGUI");
			}
			Time.time += Time.deltaTime;
			Input.EndFrame();
			if (IsQuitRequested)
			{
				foreach (MonoBehaviour b in AllObjects().SelectMany(g => g.mComponents).OfType<MonoBehaviour>().ToList()) b.Call("OnApplicationQuit");
				HasQuit = true;
			}
			else if (mPendingScene != null)
			{
				LoadSceneNow(mPendingScene);
			}
		}

		/// <summary>Runs frames for that many seconds of game time.</summary>
		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f && !HasQuit; t += FRAME_SECONDS) Frame();
		}

		/// <summary>The scene's name and every active Text, Button, InputField, Dropdown and Slider with its value.</summary>
		public static string Show()
		{
			var lines = new List<string> { "scene " + SceneName };
			foreach (GameObject g in ActiveObjects().Where(IsShown))
			{
				foreach (Component c in g.mComponents)
				{
					string value = c switch
					{
						UI.Button b => "[" + (IsClickable(b) ? "button" : "button, disabled") + "]",
						UI.InputField f => "\"" + f.text + "\"",
						UI.Dropdown d => d.value + " of [" + string.Join(", ", d.options.Select(o => o.text)) + "]",
						UI.Slider s => s.value.ToString("0.###", CultureInfo.InvariantCulture),
						UI.Text t when g.GetComponent<UI.InputField>() == null => "\"" + t.text.Replace("\n", "\\n") + "\"",
						_ => null
					};
					if (value != null) lines.Add("  " + g.name + " " + c.GetType().Name + " " + value);
				}
			}
			return string.Join("\n", lines);
		}

		/// <summary>Does one typed command of the README; returns what it prints.</summary>
		public static string Command(string line)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return "";
			GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
			switch (words[0])
			{
				case "click":
					if (target?.GetComponent<UI.Button>() == null) return "no button " + (words.Length > 1 ? words[1] : "");
					if (IsClickable(target.GetComponent<UI.Button>())) target.GetComponent<UI.Button>().onClick.Invoke();
					Frame();
					return "";
				case "press":
					Input.Press(words[1]);
					Frame();
					return "";
				case "type":
					if (target?.GetComponent<UI.InputField>() == null) return "no input field " + (words.Length > 1 ? words[1] : "");
					target.GetComponent<UI.InputField>().Type(words.Length > 2 ? words[2] : "");
					Frame();
					return "";
				case "select":
					if (target?.GetComponent<UI.Dropdown>() == null) return "no dropdown " + (words.Length > 1 ? words[1] : "");
					target.GetComponent<UI.Dropdown>().value = int.Parse(words[2]);
					Frame();
					return "";
				case "slide":
					if (target?.GetComponent<UI.Slider>() == null) return "no slider " + (words.Length > 1 ? words[1] : "");
					target.GetComponent<UI.Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
					Frame();
					return "";
				case "wait":
					Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
					return "";
				case "show":
					return Show();
				case "quit":
					Application.Quit();
					Frame();
					return "";
				default:
					return "unknown command " + words[0];
			}
		}
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, timeScale = 1.0f;
	}

	public static class Input
	{
		private static readonly Dictionary<string, float> mHeld = new Dictionary<string, float>();

		/// <summary>Holds a button ("1Fire1", "K") or an axis ("1Horizontal=-1") for the next frame.</summary>
		internal static void Press(string input)
		{
			string[] parts = input.Split('=');
			mHeld[parts[0]] = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1.0f;
		}
		internal static void EndFrame() => mHeld.Clear();

		public static bool GetButton(string buttonName) => mHeld.ContainsKey(buttonName);
		/// <summary>
		/// Here this is the same test as GetButton, true for the one frame a press is held; in
		/// Unity, GetButtonDown is true only in the frame the button goes down, while GetButton
		/// stays true for as long as it is held.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => mHeld.ContainsKey(buttonName);
		public static float GetAxisRaw(string axisName) => mHeld.TryGetValue(axisName, out float v) ? v : 0.0f;
		/// <summary>
		/// Returns the raw value with no smoothing; in Unity, GetAxis eases toward the input by the
		/// axis's sensitivity and gravity, unlike GetAxisRaw.
		/// </summary>
		public static float GetAxis(string axisName) => GetAxisRaw(axisName);
		public static bool GetKeyDown(KeyCode key) => mHeld.ContainsKey(key.ToString());
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public enum KeyCode { None, K, PageDown }

	public static class Application
	{
		/// <summary>Play mode as in the editor, so the Linux player's reboot and power-off paths are never reached here.</summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxEditor;
		public static string dataPath => Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? AppContext.BaseDirectory.TrimEnd('/');
		public static string persistentDataPath => Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH") ??
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "quiz");
		public static int targetFrameRate;
		public static void Quit() => Engine.IsQuitRequested = true;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static bool fullScreen;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class ScreenCapture
	{
		/// <summary>
		/// Only logs the file name; Unity writes a PNG image of the screen to that file.
		/// </summary>
		public static void CaptureScreenshot(string fileName) => Debug.Log("No screen to capture here: " + fileName);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogError(object message) => Log("ERROR " + message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0.0f, 1.0f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Abs(float f) => Math.Abs(f);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Random
	{
		private static System.Random mRandom = new System.Random();
		public static int Range(int min, int max) => max <= min ? min : mRandom.Next(min, max);
		/// <summary>
		/// NextDouble never reaches 1, so max itself is never returned here; Unity's float Range
		/// includes both ends.
		/// </summary>
		public static float Range(float min, float max) => min + (float)mRandom.NextDouble() * (max - min);
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class TextGenerator
	{
		public int lineCount;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	/// <summary>No sound device here: it keeps the state the game sets and reads.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop, playOnAwake;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying turns true for any clip and never goes back to false, since nothing plays; in
		/// Unity it becomes false when a clip that does not loop reaches its end.
		/// </summary>
		public void Play() => isPlaying = clip != null;
	}

	public static class Resources
	{
		private static readonly Dictionary<Type, string[]> EXTENSIONS = new Dictionary<Type, string[]>
		{
			{ typeof(TextAsset), new[] { ".xml", ".txt", ".json", ".bytes" } },
			{ typeof(Sprite), new[] { ".png", ".jpg" } },
			{ typeof(AudioClip), new[] { ".wav", ".ogg", ".mp3" } },
		};

		/// <summary>Reads Application.dataPath/Resources/path with the type's file endings; a missing file gives null.</summary>
		public static Object Load(string path, Type type)
		{
			string file = EXTENSIONS[type].Select(e => Path.Combine(Application.dataPath, "Resources", path + e)).FirstOrDefault(File.Exists);
			if (file == null) return null;
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = Path.GetFileNameWithoutExtension(file);
			if (asset is TextAsset textAsset) textAsset.text = File.ReadAllText(file);
			return asset;
		}
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 down => new Vector2(0, -1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(float f, Vector2 v) => new Vector2(f * v.x, f * v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
		public static Vector3 operator *(float f, Vector3 v) => new Vector3(f * v.x, f * v.y, f * v.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1.0f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && c == this;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
	}

	public enum EventType { Repaint = 7, Layout = 8 }

	/// <summary>The GUI event that OnGUI is called for: a layout and then a repaint each frame.</summary>
	public class Event
	{
		public static Event current;
		public EventType type;
	}

	/// <summary>Nothing is drawn here: the immediate-mode calls only keep their state.</summary>
	public static class GUI
	{
		public static Color color;
		public static int depth;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class Material
	{
		public Color color = Color.white;
		/// <summary>
		/// Only "_Color" is reported as present; in Unity, the answer depends on the properties of
		/// the material's shader.
		/// </summary>
		public bool HasProperty(string propertyName) => propertyName == "_Color";
	}

	public class Renderer : Component
	{
		public Material material { get; } = new Material();
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1.0f;
		public bool interactable = true, blocksRaycasts = true;
	}
}

namespace UnityEngine.Rendering
{
	public static class SplashScreen
	{
		/// <summary>No splash logo is shown here.</summary>
		public static bool isFinished => true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
		public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
	}
}
