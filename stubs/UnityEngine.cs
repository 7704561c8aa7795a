// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// call, and Engine, through which a host (the player in example/, the tests) runs frames.
// Nothing renders: what leaves the game is printed and kept in Engine.output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed, kept;

		public static void DontDestroyOnLoad(Object target)
		{
			target.kept = true;
		}

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Engine.Emit("print: " + message);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
		}

		/// <summary>
		/// Names must match whole, over every listed object; Unity's Find skips inactive objects
		/// and reads a slash as a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			return all.Find(go => go.name == name);
		}

		public GUITexture guiTexture { get { return (GUITexture)components.Find(c => c is GUITexture); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			Engine.Send(component, "Awake", null);
			return component;
		}

		/// <summary>
		/// A message that no component handles passes silently, whereas Unity's default options log
		/// an error for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToList())
			{
				Engine.Send(component, methodName, value);
			}
		}
	}

	public class Transform
	{
		public Vector3 position;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Color color;
		public Texture texture;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString()
		{
			return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Screen
	{
		/// <summary>
		/// These are plain fields that the host sets, and they stay 0 until then; in Unity they are
		/// read-only and come from the display.
		/// </summary>
		public static int width, height;
	}

	public static class Time
	{
		// Every frame has the same length, so runs repeat exactly.
		public static readonly float deltaTime = 0.02f;
	}

	// Ints and strings are kept apart; in memory, and in a text file when the host names one.
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> ints = new Dictionary<string, int>();
		private static Dictionary<string, string> strings = new Dictionary<string, string>();
		private static string file;

		public static void Open(string path)
		{
			file = path;
			ints.Clear();
			strings.Clear();
			if (File.Exists(path))
			{
				foreach (string[] f in File.ReadAllLines(path).Select(line => line.Split('\t')))
				{
					if (f[0] == "int")
						ints[f[1]] = int.Parse(f[2]);
					else
						strings[f[1]] = f[2];
				}
			}
		}

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key) || strings.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static string GetString(string key)
		{
			return strings.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
			// Every set rewrites the whole file at once, whereas Unity writes to disk on Save or
			// at quit.
			Save();
		}

		public static void SetString(string key, string value)
		{
			strings[key] = value;
			Save();
		}

		private static void Save()
		{
			if (file != null)
			{
				File.WriteAllLines(file, ints.Select(p => "int\t" + p.Key + "\t" + p.Value)
					.Concat(strings.Select(p => "string\t" + p.Key + "\t" + p.Value)));
			}
		}
	}

	public static class Application
	{
		public static void ExternalEval(string script)
		{
			Engine.Emit("ExternalEval: " + script);
		}

		public static void OpenURL(string url)
		{
			Engine.Emit("OpenURL: " + url);
		}

		// Scenes are not written, so the new level is empty.
		public static void LoadLevel(string name)
		{
			Engine.Emit("LoadLevel: " + name);
			// Objects go at once and get only OnDisable; Unity also calls OnDestroy on objects it
			// destroys.
			Engine.Unload(go => !go.kept);
		}

		public static void Quit()
		{
			Engine.Emit("Quit");
			// Nothing receives OnApplicationQuit, which Unity sends to every MonoBehaviour before
			// quitting.
			Engine.Unload(go => true);
			Engine.quit = true;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	// Set by the host; holds for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}

		public static bool GetMouseButton(int button)
		{
			// Only button 0 can read as held; Unity also reports buttons 1 and 2.
			return button == 0 && mouseHeld;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Emit("Log: " + message);
		}

		public static void LogError(object message)
		{
			Engine.Emit("LogError: " + message);
		}
	}

	public static class Mathf
	{
		public static int Abs(int value)
		{
			return Math.Abs(value);
		}
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	// Records what the current frame's OnGUI draws.
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			// Nothing is drawn, and scaleMode, alphaBlend and imageAspect are ignored.
			drawn.Add("texture " + image.name + " " + position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("label " + text + " " + position);
		}
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class WWWForm
	{
		internal List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(fieldName + "=" + value);
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	public class WWW
	{
		public WWW(string url, WWWForm form)
		{
			// No request is sent and no reply ever comes; the fields are joined without URL
			// encoding, only for the record.
			Engine.Emit("WWW POST: " + url + " " + string.Join("&", form.fields));
		}
	}

	// The host's side of the engine.
	public static class Engine
	{
		public static readonly List<string> output = new List<string>();
		public static bool quit;

		public static void Emit(string line)
		{
			Console.WriteLine(line);
			output.Add(line);
		}

		// Back to a new engine: no objects, no output, empty PlayerPrefs in memory.
		public static void Reset()
		{
			GameObject.all.Clear();
			output.Clear();
			GUI.drawn.Clear();
			PlayerPrefs.Open(null);
			quit = false;
		}

		// One frame: Start for new components, then Update, then OnGUI.
		public static void Frame()
		{
			GUI.drawn.Clear();
			foreach (Component c in Live())
			{
				if (c && !c.started)
				{
					c.started = true;
					Send(c, "Start", null);
				}
			}
			foreach (string message in new[] { "Update", "OnGUI" })
			{
				foreach (Component c in Live())
				{
					if (c && c.started)
						Send(c, message, null);
				}
			}
			Input.mouseHeld = false;
			Input.keyDown = KeyCode.None;
		}

		private static List<Component> Live()
		{
			return GameObject.all.SelectMany(go => go.components).ToList();
		}

		internal static void Unload(Predicate<GameObject> which)
		{
			foreach (GameObject go in GameObject.all.FindAll(which))
			{
				GameObject.all.Remove(go);
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					Send(c, "OnDisable", null);
					c.destroyed = true;
				}
			}
		}

		// Calls a message by name, at any access, as the engine does; what it throws is printed.
		internal static void Send(Component target, string method, object arg)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			try
			{
				m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Emit("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
