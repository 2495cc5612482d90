// Stand-in for the Unity engine: time, screen, input, application, stored preferences and the frame
// loop that the host (player/ or a test) drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, fixedTime, deltaTime;
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode { Escape }

	/// <summary>A key or tap is down for the one frame after the host delivers it.</summary>
	public static class Input
	{
		static readonly HashSet<object> delivered = new HashSet<object>(), down = new HashSet<object>();
		public static void Deliver(KeyCode key) { delivered.Add(key); }
		public static void Tap() { delivered.Add("tap"); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down.Contains("tap"); }

		internal static void NextFrame()
		{
			down.Clear();
			down.UnionWith(delivered);
			delivered.Clear();
		}
	}

	public static class Application
	{
		public static void Quit() { FrameLoop.quit = true; }

		/// <summary>There is no browser: the URL is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		/// <summary>DEVICE_ID, else this machine's id.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("DEVICE_ID");
				if (!string.IsNullOrEmpty(id)) return id;
				return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
			}
		}
	}

	/// <summary>Kept in a JSON file (PLAYERPREFS_FILE, default playerprefs.json in the working folder) across starts.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; }
		}

		/// <summary>Reads the file again, as a new start of the program does.</summary>
		internal static void Load()
		{
			values = File.Exists(path)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
				: new Dictionary<string, string>();
		}

		public static string GetString(string key)
		{
			if (values == null) Load();
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			if (values == null) Load();
			values[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	/// <summary>
	/// What the engine's player does each frame: advance Time, deliver finished downloads, call Start
	/// on new scripts (creation order), Update on enabled ones, fire due Invokes, drop destroyed
	/// components. An exception from a script is logged and the frame goes on.
	/// </summary>
	public static class FrameLoop
	{
		internal class PendingInvoke { public MonoBehaviour target; public string method; public float due; }

		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Component> destroyed = new List<Component>();
		public static bool quit;

		public static IList<Transform> Roots { get { return roots; } }

		/// <summary>True while a download or a ping is on its way; a host may wait for it before a frame.</summary>
		public static bool Waiting { get { return WWW.InFlight || Ping.inFlight > 0; } }

		/// <summary>An empty scene at time 0; stored preferences are read again.</summary>
		public static void Reset()
		{
			roots.Clear();
			behaviours.Clear();
			started.Clear();
			invokes.Clear();
			destroyed.Clear();
			WWW.pending.Clear();
			quit = false;
			Time.time = Time.fixedTime = Time.deltaTime = 0;
			PlayerPrefs.Load();
		}

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.fixedTime = Time.time;
			Input.NextFrame();
			WWW.DeliverFinished();
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
				if (started.Add(behaviour)) Call(behaviour, "Start");
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
				if (behaviour.enabled && started.Contains(behaviour) && !destroyed.Contains(behaviour)) Call(behaviour, "Update");
			foreach (PendingInvoke due in invokes.FindAll(i => i.due <= Time.time)) {
				invokes.Remove(due);
				if (behaviours.Contains(due.target)) Call(due.target, due.method);
			}
			foreach (Component component in destroyed) {
				component.gameObject.components.Remove(component);
				behaviours.Remove(component as MonoBehaviour);
			}
			destroyed.Clear();
		}

		static void Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) return;
			try {
				method.Invoke(behaviour, null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(behaviour.GetType().Name + "." + methodName + ": " + e.InnerException);
			}
		}
	}
}
