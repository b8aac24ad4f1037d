// Stand-in for the Unity engine (not Unity itself): scene objects, components and scripts, with no
// rendering, physics or sound device. Only what the game's scripts call, plus what the host needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object tests false, as in Unity.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					Destroy(child.gameObject);
				go.components.ForEach(c => c.destroyed = true);
				Engine.objects.Remove(go);
			}
			o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>
		/// A RectTransform takes the place of the Transform. Awake runs at once, or after the scene
		/// is built when the script is part of a scene being loaded.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			if (c is Transform)
			{
				components.Remove(transform);
				transform = c as Transform;
			}
			components.Add(c);
			Engine.Awake(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Looks at this object, then its children in order, skipping inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null && activeInHierarchy)
				return found;
			foreach (Transform child in transform)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
			{
				MethodInfo method = Engine.Method(script, methodName);
				if (method == null)
					continue;
				Engine.Call(script, method, value);
				received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.Error("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	/// <summary>
	/// Keeps world position and rotation; a new parent leaves them as they are.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}

	public class RectTransform : Transform { }

	public class Collider : Component { }

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Animator : Behaviour { }

	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera of the first live object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Runs the IEnumerator method of that name up to its first yield; a name with no method
		/// starts nothing.
		/// </summary>
		public void StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = Engine.Method(this, methodName);
			if (method == null)
				Engine.Error("Coroutine '" + methodName + "' couldn't be started!");
			else
				Engine.Step(this, (IEnumerator)Engine.Call(this, method, value));
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Step(this, Delay(methodName, time));
		}

		IEnumerator Delay(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object { }

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	/// <summary>
	/// No sound device: each sound played or paused prints one line.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[sound] " + gameObject.name + " plays");
		}

		public void Pause()
		{
			isPlaying = false;
			Console.WriteLine("[sound] " + gameObject.name + " pauses");
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("[sound] " + gameObject.name + " plays " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Console.WriteLine("[sound] " + clip.name + " plays at " + position);
		}
	}
}
