// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls, plus
// EngineHost, the host's side that play/ uses to load scenes, run frames and feed input. It renders
// nothing and plays no sound; a sound played and an address opened are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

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

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public class Object
	{
		public string name;
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value)
		{
			active = value;
		}

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the parameterless method of that name, public or private, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				received |= EngineHost.Call(component, methodName, out _);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, options);
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class Collider : Component
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal bool started;

		/// <summary>
		/// Runs the routine up to its first yield; the frame loop resumes it from there.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(routine);
			if (coroutine.Step())
			{
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		/// <summary>
		/// Stops only the coroutine that was started with this same enumerator.
		/// </summary>
		public void StopCoroutine(IEnumerator routine)
		{
			coroutines.RemoveAll(coroutine => coroutine.routine == routine);
		}

		/// <summary>
		/// Stops the coroutine that StartCoroutine returned.
		/// </summary>
		public void StopCoroutine(Coroutine coroutine)
		{
			coroutines.Remove(coroutine);
		}
	}

	public class Coroutine
	{
		internal readonly IEnumerator routine;
		int readyFrame;
		double readyTime;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}

		internal bool ready { get { return EngineHost.frame >= readyFrame && EngineHost.time >= readyTime; } }

		/// <summary>
		/// Runs to the next yield: null waits for the next frame, WaitForSeconds for that much scaled
		/// time. False once the routine has ended.
		/// </summary>
		internal bool Step()
		{
			if (!routine.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			readyFrame = EngineHost.frame + 1;
			readyTime = EngineHost.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get { return EngineHost.frameLength * timeScale; } }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return EngineHost.keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return EngineHost.keysUp.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return EngineHost.axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// The engine's rule: below min gives min, else above max gives max, even when min > max.
		/// </summary>
		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The scene of that build index replaces the current one at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			EngineHost.levelToLoad = index;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
			EngineHost.quit = true;
		}
	}

	public static class RenderSettings
	{
		public static float fogDensity;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// The host's side of the stand-in: the scene builders by build index, the objects of the loaded
	/// scene, the frame loop, and the input for the next frame.
	/// </summary>
	public static class EngineHost
	{
		public const float frameLength = 1f / 64;
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool quit;
		internal static int frame;
		internal static double time;
		internal static int? levelToLoad;

		/// <summary>
		/// Destroys every object of the current scene, with its coroutines, builds the scene of that
		/// build index and wakes the behaviours of its active objects.
		/// </summary>
		public static void Load(int index)
		{
			objects.Clear();
			levelToLoad = null;
			Application.loadedLevel = index;
			scenes[index]();
			foreach (MonoBehaviour behaviour in Behaviours(false))
			{
				Call(behaviour, "Awake", out _);
			}
		}

		/// <summary>
		/// One frame: Start where it has not run, Update, the coroutines that are due, then a level load
		/// asked for during the frame. The input set for this frame is cleared.
		/// </summary>
		public static void Frame()
		{
			frame++;
			time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours(false))
			{
				if (!behaviour.started && behaviour.enabled)
				{
					behaviour.started = true;
					object routine;
					if (Call(behaviour, "Start", out routine) && routine is IEnumerator)
					{
						behaviour.StartCoroutine((IEnumerator)routine);
					}
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours(false))
			{
				if (behaviour.enabled)
				{
					Call(behaviour, "Update", out _);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours(true))
			{
				foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
				{
					if (behaviour.coroutines.Contains(coroutine) && coroutine.ready && !coroutine.Step())
					{
						behaviour.coroutines.Remove(coroutine);
					}
				}
			}
			keysDown.Clear();
			keysUp.Clear();
			axes.Clear();
			if (levelToLoad != null)
			{
				Load(levelToLoad.Value);
			}
		}

		static List<MonoBehaviour> Behaviours(bool inactiveToo)
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (inactiveToo || gameObject.activeSelf)
				{
					foreach (Component component in gameObject.components)
					{
						if (component is MonoBehaviour)
						{
							behaviours.Add((MonoBehaviour)component);
						}
					}
				}
			}
			return behaviours;
		}

		/// <summary>
		/// Calls the parameterless method of that name, public or private, where the object has one.
		/// </summary>
		internal static bool Call(object target, string methodName, out object result)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			result = method == null ? null : method.Invoke(target, null);
			return method != null;
		}
	}
}
