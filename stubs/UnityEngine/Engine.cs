// Stand-in for the Unity engine (not Unity itself): time, input, scene loading, PlayerPrefs and the
// host's frame loop that the example drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape, Mouse0 }

	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f, deltaTime, time;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}

	public class AsyncOperation
	{
		public float progress;
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			Engine.Request(index, null);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Engine.Request(index, new AsyncOperation());
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[open url] " + url);
		}
	}

	/// <summary>
	/// Kept in a file, one key=value a line, read at boot and written by Save; with no file they
	/// last only as long as the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString();
		}

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
		}

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	/// <summary>
	/// The host's part: scenes are builders by build index; each frame runs Start once, FixedUpdate
	/// per fixed step of scaled time, Update, then the coroutines and Invokes that are due, then a
	/// pending level load.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static List<Action> Scenes = new List<Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<MonoBehaviour> waking;
		static AsyncOperation loading;
		static int pendingLevel = -1;
		static float fixedTime;

		public static void Boot(string prefsFile, int scene)
		{
			PlayerPrefs.Open(prefsFile);
			Time.timeScale = 1;
			Time.fixedDeltaTime = FrameTime;
			Time.time = fixedTime = 0;
			Input.down.Clear();
			Load(scene);
		}

		public static GameObject Find(string name)
		{
			return objects.FirstOrDefault(o => o.name == name);
		}

		public static void Press(KeyCode key)
		{
			Input.down.Add(key);
			Frame();
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Running(false))
			{
				script.started = true;
				Call(script, "Start");
			}
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
				foreach (MonoBehaviour script in Running(true))
					Call(script, "FixedUpdate");
			foreach (MonoBehaviour script in Running(true))
				Call(script, "Update");
			foreach (Routine routine in routines.ToArray())
				if (routine.resumeAt <= Time.time + 1e-4f)
				{
					routines.Remove(routine);
					if (routine.owner)
						Step(routine.owner, routine.body);
				}
			Input.down.Clear();
			if (pendingLevel >= 0 && loading != null && loading.progress < 1)
				loading.progress += 0.25f;
			else if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		/// <summary>
		/// Live scripts that are enabled on active objects, either those already started or those
		/// not yet started; a script shown during a frame starts on the next.
		/// </summary>
		static IEnumerable<MonoBehaviour> Running(bool started)
		{
			return objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>())
				.Where(script => script && script.started == started && script.enabled && script.gameObject.activeInHierarchy);
		}

		internal static AsyncOperation Request(int index, AsyncOperation operation)
		{
			if (index < 0 || index >= Scenes.Count)
			{
				Error("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			pendingLevel = index;
			return loading = operation;
		}

		/// <summary>
		/// Destroys the old scene and builds the new one; its scripts wake once it is whole.
		/// </summary>
		static void Load(int index)
		{
			foreach (GameObject o in objects.ToArray())
				Object.Destroy(o);
			routines.Clear();
			pendingLevel = -1;
			loading = null;
			Application.loadedLevel = index;
			waking = new List<MonoBehaviour>();
			Scenes[index]();
			List<MonoBehaviour> woken = waking;
			waking = null;
			woken.ForEach(script => Call(script, "Awake"));
		}

		internal static void Awake(MonoBehaviour script)
		{
			if (script == null)
				return;
			if (waking != null)
				waking.Add(script);
			else
				Call(script, "Awake");
		}

		/// <summary>
		/// Runs a coroutine to its next yield; a WaitForSeconds holds it for that much scaled time.
		/// </summary>
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null || !routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, body = routine, resumeAt = Time.time + (wait == null ? 0 : wait.seconds) });
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		internal static MethodInfo Method(object target, string name)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal static void Call(MonoBehaviour script, string name)
		{
			MethodInfo method = Method(script, name);
			if (method != null)
				Call(script, method, null);
		}

		/// <summary>
		/// Passes the value only to a method that takes one; an exception is printed, and the frame
		/// goes on, as in Unity.
		/// </summary>
		internal static object Call(object target, MethodInfo method, object value)
		{
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException.ToString());
				return null;
			}
		}

		internal static void Error(string message)
		{
			Console.WriteLine("[error] " + message);
		}
	}
}
