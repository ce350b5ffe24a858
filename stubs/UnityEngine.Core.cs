// Stand-in for the Unity engine's object model and frame loop (not Unity): game objects, components,
// Unity's messages, Instantiate, coroutines and a frame loop that the host drives, just enough for
// the game's scripts to run headless under .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool m_destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
		public static bool operator ==(Object x, Object y) { return IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns only the name, unlike Unity, which appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = Host.Copy(source, parent);
			return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (T found in FindAll<T>())
				return found;
			return null;
		}
		internal static IEnumerable<T> FindAll<T>()
		{
			for (int i = 0; i < Host.s_objects.Count; i++)
				if (Host.s_objects[i].GetComponent<T>() is T found && Host.s_objects[i].IsLive && Host.s_objects[i].activeInHierarchy)
					yield return found;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_asset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "GameObject", params Type[] components)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.s_objects.Add(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool IsLive { get { return !transform.root.gameObject.m_asset && !m_destroyed; } }

		public void SetActive(bool value)
		{
			if (m_active == value)
				return;
			bool was = activeInHierarchy;
			m_active = value;
			if (was != activeInHierarchy)
				Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			if (activeInHierarchy)
				Host.Refresh(this);
			return c;
		}
		internal Component Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T found)
					return found;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			return m_components.Find(c => type.IsInstanceOfType(c));
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found)
					return found;
			return default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components)
				if (c is T t)
					found.Add(t);
			foreach (Transform child in go.transform.m_children)
				Collect(child.gameObject, found, includeInactive);
		}

		/// <summary>
		/// A message that no behaviour handles is dropped silently here, unlike Unity's default
		/// RequireReceiver option, which logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour b)
					Host.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { m_gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			// Only the parent's position is added, unlike Unity, which also applies the parent's
			// rotation and scale.
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}
		public Vector3 eulerAngles
		{
			// Euler angles are summed component by component, unlike Unity, which composes the
			// rotations.
			get { return m_parent == null ? localEulerAngles : m_parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = m_parent == null ? value : value - m_parent.eulerAngles; }
		}
		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, euler = eulerAngles;
			bool was = gameObject.activeInHierarchy && gameObject.IsLive;
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null)
				p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				eulerAngles = euler;
			}
			if (was != (gameObject.activeInHierarchy && gameObject.IsLive))
				Host.Refresh(gameObject);
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		[NonSerialized] internal bool m_awoken, m_isOn, m_started;
		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; if (m_gameObject != null) Host.Refresh(m_gameObject); }
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_name;
		internal float m_resumeAt;
		internal int m_frame;
		internal bool m_done;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.Find(GetType(), methodName);
			return Host.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.Start(this, routine, null); }
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.s_coroutines)
				if (c.m_owner == this && c.m_name == methodName)
					c.m_done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Host.s_coroutines)
				if (c.m_owner == this)
					c.m_done = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static bool s_down, s_up;
		/// <summary>
		/// Only button 0 is ever reported, unlike Unity, where buttons 1 and 2 work too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
	}

	public static class Resources
	{
		/// <summary>
		/// Looks up a prefab registered with Host.Prefab by its name, unlike Unity, which loads
		/// assets by path from Resources folders.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			GameObject prefab;
			return Host.s_prefabs.TryGetValue(path, out prefab) ? prefab as T : null;
		}
	}

	/// <summary>The host's side of the engine: it runs the frames and makes the input.</summary>
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		public static event Action AfterFrame;
		public static event Action Cleared;

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<Rigidbody2D> s_bodies = new List<Rigidbody2D>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_starts = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static bool s_pressed, s_released;

		public static void Press() { s_pressed = true; }
		public static void Release() { s_released = true; }

		public static GameObject Prefab(GameObject go)
		{
			go.m_asset = true;
			s_prefabs[go.name] = go;
			return go;
		}

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			// Every frame lasts exactly FrameTime, unlike Unity, which measures the real time
			// since the last frame.
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Input.s_down = s_pressed;
			Input.s_up = s_released;
			s_pressed = s_released = false;

			foreach (MonoBehaviour b in s_starts.ToArray())
				if (b.m_isOn)
				{
					s_starts.Remove(b);
					b.m_started = true;
					Call(b, "Start");
				}
			// FixedUpdate runs exactly once per frame with the same step as Update, unlike Unity,
			// which runs it zero or more times per frame on its own fixed timestep.
			Broadcast("FixedUpdate");
			foreach (Rigidbody2D body in s_bodies.ToArray())
				if (body.gameObject.IsLive && body.gameObject.activeInHierarchy)
					body.Step(FrameTime);
			Broadcast("Update");
			foreach (Coroutine c in s_coroutines.ToArray())
				if (!c.m_done && c.m_frame != Time.frameCount && Time.time >= c.m_resumeAt)
					Step(c);
			s_coroutines.RemoveAll(c => c.m_done);
			AfterFrame?.Invoke();
			Input.s_down = Input.s_up = false;
		}

		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
			}
			s_objects.Clear();
			s_prefabs.Clear();
			s_coroutines.Clear();
			s_bodies.Clear();
			s_behaviours.Clear();
			s_starts.Clear();
			s_pressed = s_released = Input.s_down = Input.s_up = false;
			Time.time = 0;
			Time.frameCount = 0;
			PlayerPrefs.DeleteAll();
			Cleared?.Invoke();
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_isOn && b.m_started)
					Call(b, message);
		}

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (s_methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
			return s_methods[(type, name)] = found;
		}

		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		// Brings each behaviour under go in line with its object's active state: Awake, OnEnable, OnDisable.
		internal static void Refresh(GameObject go)
		{
			if (!go.IsLive)
				return;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour b)
				{
					bool active = go.activeInHierarchy;
					if (active && !b.m_awoken)
					{
						b.m_awoken = true;
						s_behaviours.Add(b);
						Call(b, "Awake");
					}
					bool on = b.enabled && go.activeInHierarchy;
					if (on && !b.m_isOn)
					{
						b.m_isOn = true;
						if (!b.m_started)
							s_starts.Add(b);
						Call(b, "OnEnable");
					}
					else if (!on && b.m_isOn)
					{
						b.m_isOn = false;
						Call(b, "OnDisable");
					}
					if (!go.activeInHierarchy)
						b.StopAllCoroutines();
				}
			foreach (Transform child in go.transform.m_children.ToArray())
				Refresh(child.gameObject);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { m_owner = owner, m_routine = routine, m_name = name };
			// A coroutine on an inactive object is returned without ever running, unlike Unity,
			// which logs an error that the coroutine could not start.
			if (!owner.gameObject.activeInHierarchy)
				return c;
			s_coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				c.m_done = c.m_done || !c.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				c.m_done = true;
				Debug.LogError(e);
			}
			c.m_frame = Time.frameCount;
			WaitForSeconds wait = c.m_routine.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds resumes on the next frame's coroutine pass,
			// unlike Unity, where WaitForEndOfFrame resumes at the end of the same frame and a
			// yielded Coroutine waits for that routine to finish.
			c.m_resumeAt = wait == null ? 0 : Time.time + wait.m_seconds;
		}

		// Instantiate: copies the hierarchy, its serialized fields, and points references inside it at the copies.
		internal static GameObject Copy(GameObject source, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject root = CopyObject(source, null, map, sources);
			foreach (Component c in sources)
				CopyFields(c, map[c], c.GetType(), typeof(Component), map);
			root.transform.SetParent(parent, false);
			root.SetActive(source.m_active);
			return root;
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			// Copies keep the source's name, unlike Unity, which names an instantiated root with a
			// (Clone) suffix.
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.m_active = parent != null && source.m_active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_components)
				if (!(c is Transform))
				{
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
					sources.Add(c);
				}
			foreach (Transform child in source.transform.m_children)
				CopyObject(child.gameObject, copy.transform, map, sources);
			return copy;
		}

		static readonly object s_notCopied = new object();

		static void CopyFields(object from, object to, Type type, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != stop && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					object value = CopyValue(f.GetValue(from), map);
					if (value != s_notCopied)
						f.SetValue(to, value);
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			Object o = value as Object;
			if ((object)o != null)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string)
				return value;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (t.IsSerializable && t.Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(t);
				CopyFields(value, copy, t, typeof(object), map);
				return copy;
			}
			return t.IsValueType ? value : s_notCopied;
		}
	}
}
