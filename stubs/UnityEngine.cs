// Stand-in for the game engine's API (namespace UnityEngine), which can't be had here: only the
// members that the scripts call, and Engine, through which the host in example/ loads scenes and
// runs frames. It keeps the engine's rules that the scripts rest on; it renders, plays and
// simulates nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool gone;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return o != null && !o.gone;
		}

		/// <summary>
		/// This stub destroys at once: children, components and the Engine.objects entry go, and
		/// bool tests turn false immediately. Unity waits until after the current frame's update
		/// loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				foreach (Component c in go.components.ToArray())
				{
					Destroy(c);
				}
				Engine.objects.Remove(go);
			}
			else
			{
				((Component)o).gameObject.components.Remove((Component)o);
			}
			o.gone = true;
		}

		/// <summary>
		/// A copy of a prefab, placed; the prefabs here are blank, so no components are copied.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// A component first becomes active with its object: then it wakes.
		/// </summary>
		public void SetActive(bool value)
		{
			// Only Awake is called here. Unity also calls OnEnable and OnDisable on active-state
			// changes, and this stub calls neither.
			activeSelf = value;
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
			{
				b.Wake();
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
			{
				Engine.behaviours.Add((MonoBehaviour)c);
				((MonoBehaviour)c).Wake();
			}
			return c;
		}

		public T GetComponent<T>()
		{
			T[] found = GetComponents<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// The components of this object and its children, of active objects only.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			if (activeInHierarchy)
			{
				found.AddRange(GetComponents<T>());
				foreach (Transform child in transform.children)
				{
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Calls the method of that name, public or not, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// Unity sends no message to an inactive object; this stub calls receivers whatever the
			// active state. A missing receiver goes to standard output through Debug.Log rather
			// than being logged as an error.
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				received |= c is MonoBehaviour && ((MonoBehaviour)c).Call(methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		bool awoken;
		internal bool started;
		List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		internal bool isActiveAndEnabled
		{
			get { return enabled && !gone && gameObject.activeInHierarchy; }
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.Key == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal void Wake()
		{
			if (!awoken && gameObject.activeInHierarchy)
			{
				awoken = true;
				Call("Awake");
			}
		}

		internal void RunInvokes()
		{
			foreach (KeyValuePair<string, float> i in invokes.ToArray())
			{
				if (i.Value <= Time.time && invokes.Remove(i))
				{
					Call(i.Key);
				}
			}
		}

		internal bool Call(string methodName, object value = null)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || gone)
			{
				return false;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public class Transform : Component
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
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				// A null parent throws here, whereas Unity detaches the object to the scene root.
				value.children.Add(this);
			}
		}

		// Parents are not composed: local values are the world values.
		public Quaternion localRotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string childName)
		{
			return children.Find(c => c.name == childName);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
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

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>
	/// A rotation; Euler angles turn about z, then x, then y, as the engine's do.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
		}

		static Quaternion Turn(float ax, float ay, float az, float degrees)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
		}

		public Vector3 eulerAngles
		{
			get
			{
				double n = Math.Sqrt(x * x + y * y + z * z + w * w), qx = x / n, qy = y / n, qz = z / n, qw = w / n;
				return new Vector3(Degrees(Math.Asin(Math.Max(-1, Math.Min(1, 2 * (qw * qx - qy * qz))))),
					Degrees(Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy))),
					Degrees(Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz))));
			}
		}

		static float Degrees(double radians)
		{
			return (float)(Math.Round(radians * 180 / Math.PI + 360, 4) % 360);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Clamp(int value, int min, int max)
		{
			return Math.Max(min, Math.Min(max, value));
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary while the process runs, while Unity's PlayerPrefs
		/// keep them on disk between runs.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return HasKey(key) && values[key] is int ? (int)values[key] : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return HasKey(key) && values[key] is string ? (string)values[key] : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// Mouse button 0 and the keys, as the host sets them for one frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButtonDown, mouseButtonUp;
		public static KeyCode? keyDown;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseButtonDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseButtonUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDown == key;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The scene is loaded at the end of the frame, by the host.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}
	}

	public class HideInInspector : Attribute { }
	public class Camera : Behaviour { public float fieldOfView = 60; }
	public class ParticleEmitter : Component { public float maxSize; }
	public class TextMesh : Component { public string text = ""; }
	public class Renderer : Component { public bool enabled = true; }
	public class Rigidbody2D : Component { public bool isKinematic; }
	public class Collider : Component { }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;

		public void Play()
		{
			// Nothing here sets isPlaying back to false. Unity clears it when a clip that does not
			// loop ends.
			isPlaying = true;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string key)
		{
			return bools.ContainsKey(key) && bools[key];
		}

		public void SetBool(string key, bool value)
		{
			bools[key] = value;
		}
	}

	/// <summary>
	/// The engine's loop, for the host: the loaded scene's objects, scene loads and frames.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static string pendingScene;
		public static Action<string> BuildScene;

		public static void Load(string scene)
		{
			foreach (GameObject o in objects.ToArray())
			{
				Object.Destroy(o);
			}
			behaviours.Clear();
			BuildScene(scene);
		}

		/// <summary>
		/// One frame of 1/60 s: Start for the scripts not started yet, Update, then the due Invokes.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 60;
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.isActiveAndEnabled && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.isActiveAndEnabled && b.started)
				{
					b.Call("Update");
				}
			}
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				b.RunInvokes();
			}
			behaviours.RemoveAll(b => b.gone);
			Input.mouseButtonDown = Input.mouseButtonUp = false;
			Input.keyDown = null;
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}
	}
}

namespace UnityEngine.UI
{
}
