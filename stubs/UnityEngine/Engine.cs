// Stand-in for the Unity engine (not Unity's code): the frame loop that the host calls, message
// methods found by reflection, time, log, screen, platform, input and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	/// <summary>
	/// What the engine does between the host's frames.
	/// </summary>
	public static class Engine
	{
		static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Register(Component c)
		{
			components.Add(c);
		}

		/// <summary>
		/// Forgets every object, as loading a new scene does.
		/// </summary>
		public static void Reset()
		{
			components.Clear();
			destroyQueue.Clear();
		}

		/// <summary>
		/// Runs one frame: pending Starts, Updates, particle and audio time, then destructions.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			bool pending = true;
			while (pending)
			{
				pending = false;
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null && !m.started && !m.destroyed && m.isActiveAndEnabled)
					{
						m.started = true;
						pending = true;
						Message(m, "Start");
					}
				}
			}
			// Only Start and Update are sent each frame, with Awake and OnDestroy sent elsewhere,
			// unlike Unity, which also sends FixedUpdate, LateUpdate and other per-frame messages.
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.started && !m.destroyed && m.isActiveAndEnabled)
					Message(m, "Update");
			}
			foreach (Component c in components.ToArray())
			{
				if (!c.destroyed && c.gameObject.activeInHierarchy)
					c.Tick(deltaTime);
			}
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o is GameObject)
					DestroyTree((GameObject)o);
				else if (o is Component)
					DestroyComponent((Component)o);
			}
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			DestroyAll(go);
		}

		static void DestroyAll(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyAll(child.gameObject);
			foreach (Component c in go.components.ToArray())
				DestroyComponent(c);
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			if (c.awoken && c is MonoBehaviour)
				Message(c, "OnDestroy");
			c.destroyed = true;
			components.Remove(c);
		}

		/// <summary>
		/// Calls the named message method, declared at any level and visibility; the most derived wins.
		/// </summary>
		internal static void Message(Component c, string name)
		{
			MethodInfo method;
			string key = c.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method != null)
			{
				try
				{
					method.Invoke(c, null);
				}
				catch (TargetInvocationException e)
				{
					// An exception from a script leaves RunFrame here and skips the rest of the
					// frame, unlike Unity, which logs it and goes on with the other scripts.
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// Goes to standard output among the command replies, unlike Unity, which writes to its
			// console and log.
			Console.WriteLine(message);
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
					return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
					return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;

		public static void SetResolution(int newWidth, int newHeight, bool fullscreen)
		{
			width = newWidth;
			height = newHeight;
		}
	}

	/// <summary>
	/// The pointer, as the host reports it.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held;

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static void SetMouse(Vector3 position, bool buttonHeld)
		{
			mousePosition = position;
			held = buttonHeld;
		}
	}

	/// <summary>
	/// Kept in a key=value text file whose path the host sets.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string path = "playerprefs.txt";

		public static string Path
		{
			get { return path; }
			set
			{
				path = value;
				values.Clear();
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						int eq = line.LastIndexOf('=');
						int n;
						if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
							values[line.Substring(0, eq)] = n;
					}
				}
			}
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int n;
			return values.TryGetValue(key, out n) ? n : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		/// <summary>
		/// Only Save writes the file, unlike Unity, which also saves PlayerPrefs when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}
	}
}
