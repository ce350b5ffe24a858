// Stand-in for Unity's built-in components and assets (not Unity): renderers and materials, 2D physics
// bodies (no contact detection: the host delivers contacts), camera, light, texts, particles, audio,
// PlayerPrefs in memory and Debug printing. Nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void DeleteAll() { s_values.Clear(); }
		/// <summary>
		/// Empty: nothing is written to disk, unlike Unity; values live only in memory.
		/// </summary>
		public static void Save() { }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader, made on first request, where Unity gives null for one it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!s_shaders.TryGetValue(name, out Shader shader))
				s_shaders[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Sprite(Texture2D texture) { this.texture = texture; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; name = shader.name; }
		public Material(Material source) { name = source.name; color = source.color; shader = source.shader; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		Material m_material = new Material(Shader.Find("Standard"));
		[NonSerialized] bool m_owned;
		public bool enabled = true;
		public Material sharedMaterial { get { return m_material; } set { m_material = value; m_owned = false; } }
		// Like Unity, the first read gives this renderer its own copy of the material.
		public Material material
		{
			get
			{
				if (!m_owned && m_material != null)
				{
					m_material = new Material(m_material);
					m_owned = true;
				}
				return m_material;
			}
			set { sharedMaterial = value; }
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 1f;
		public void Clear() { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public AudioClip LastOneShot { get; private set; }
		public void PlayOneShot(AudioClip clip) { LastOneShot = clip; }
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, drag, mass = 1f, gravityScale = 1f;
		public RigidbodyType2D bodyType;
		[NonSerialized] Vector2 m_force;
		[NonSerialized] float m_torque;

		public Rigidbody2D() { Host.s_bodies.Add(this); }
		public bool isKinematic
		{
			get { return bodyType == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}
		public void AddForce(Vector2 force) { m_force += force; }
		public void AddTorque(float torque) { m_torque += torque; }

		internal void Step(float dt)
		{
			if (bodyType == RigidbodyType2D.Static)
				return;
			if (bodyType == RigidbodyType2D.Dynamic)
			{
				velocity += (Physics2D.gravity * gravityScale + m_force / mass) * dt;
				velocity *= Math.Max(0f, 1f - drag * dt);
				angularVelocity += m_torque / mass * dt;
			}
			m_force = Vector2.zero;
			m_torque = 0;
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			Vector3 r = transform.localEulerAngles;
			transform.localEulerAngles = new Vector3(r.x, r.y, r.z + angularVelocity * dt);
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		/// <summary>
		/// Ignores rotation, unlike Unity, whose bounds enclose the rotated box.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position + (Vector3)offset, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
			}
		}
	}

	public class CircleCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		// The active, enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindAll<Camera>())
					if (c.enabled && c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		// Screen pixels mapped around the camera's position by orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		// Bottom-left, top-left, top-right, bottom-right, around the object's position.
		public void GetWorldCorners(Vector3[] corners)
		{
			Vector3 c = transform.position;
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			corners[0] = c + new Vector3(-w, -h);
			corners[1] = c + new Vector3(-w, h);
			corners[2] = c + new Vector3(w, h);
			corners[3] = c + new Vector3(w, -h);
		}
	}

	public class Animator : Behaviour
	{
		public bool isPlayback { get; private set; }
		public void StartPlayback() { isPlayback = true; }
		public void StopPlayback() { isPlayback = false; }
	}

	public class ParticleSystem : Component
	{
		public float startSpeed = 5f;
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }
		float m_duration = 5f;
		MinMaxGradient m_startColor = new MinMaxGradient(Color.white);

		/// <summary>
		/// Only counts: particles never age out, unlike Unity's.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
		public void Play() { isPlaying = true; }
		public void Clear() { particleCount = 0; }
		public MainModule main { get { return new MainModule(this); } }

		public struct MainModule
		{
			readonly ParticleSystem m_system;
			internal MainModule(ParticleSystem system) { m_system = system; }
			public float duration { get { return m_system.m_duration; } set { m_system.m_duration = value; } }
			public MinMaxGradient startColor { get { return m_system.m_startColor; } set { m_system.m_startColor = value; } }
		}

		public struct MinMaxGradient
		{
			public Color colorMin, colorMax;
			public MinMaxGradient(Color color) { colorMin = colorMax = color; }
			public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Image : Graphic { }
}
