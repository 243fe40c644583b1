// A plain stand-in for the Unity engine (4.x), which can't be had here: only the members that the game's scripts call,
// and the few that the host in example/ needs to build a scene and run its frames. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T FindObjectOfType<T>() where T : Object
		{
			return Player.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, which also takes components, applies the rotation and copies children,
			// this stub only clones a GameObject. It ignores the rotation and makes shallow copies
			// of the components.
			GameObject source = (GameObject)original, copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
				copy.Attach((Component)component.MemberwiseClone());
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			// Every object gets a RectTransform here, where Unity gives a plain Transform to
			// objects outside a UI.
			transform = AddComponent<RectTransform>();
			Player.objects.Add(this);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		/// <summary>
		/// Unlike Unity, this stub calls no OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the method of that name on each script of this object, as animation events do.
		public void SendMessage(string methodName)
		{
			// A name that no script has is silently skipped here, whereas Unity's default
			// SendMessage logs an error when there is no receiver.
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>()) script.Call(methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Call(string method)
		{
			MethodInfo message = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (message != null) message.Invoke(this, null);
		}
	}

	// No parents here: a local position is the position.
	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition { get { return position; } set { position = value; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			return new Vector3(position.x + point.x * localScale.x, position.y + point.y * localScale.y, position.z + point.z * localScale.z);
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect = new Rect(-50, -50, 100, 100);
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity picks the camera tagged MainCamera; this stub returns the first camera on an
		/// active object, whatever its tag.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}

	public class HideInInspector : Attribute { }

	public enum KeyCode { Escape = 27 }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		// What was played since the scene started, for the host to show.
		public static List<string> played = new List<string>();
		public float volume = 1, time;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; played.Add(gameObject.name); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { played.Add(clip.name); }
	}

	public class ParticleSystem : Component
	{
		// Particles are drawn, and the stand-in draws nothing.
		public void Play() { }
	}

	public class AnimationClip : Object
	{
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent animationEvent) { events.Add(animationEvent); }
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationState
	{
		public float speed = 1, time;
		public bool enabled;
		internal AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states.GetValueOrDefault(name); } }
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
		public void Play() { if (clip != null) Play(clip.name); }
		public void Stop() { foreach (AnimationState state in states.Values) state.enabled = false; }

		// A clip already playing goes on from where it is.
		public void Play(string animation)
		{
			// An unknown name throws KeyNotFoundException here, whereas Unity's Play returns
			// false.
			AnimationState played = states[animation];
			foreach (AnimationState state in states.Values) state.enabled &= state == played;
			if (!played.enabled) { played.time = 0; played.enabled = true; }
		}

		internal void Advance()
		{
			foreach (AnimationState state in states.Values.Where(s => s.enabled).ToArray())
			{
				float last = state.time;
				state.time = Math.Min(last + Time.deltaTime * state.speed, state.clip.length);
				if (state.time >= state.clip.length) state.enabled = false;
				foreach (AnimationEvent animationEvent in state.clip.events)
					if (animationEvent.time > last && animationEvent.time <= state.time) gameObject.SendMessage(animationEvent.functionName);
			}
		}
	}

	// Set by the host: where the pointer is, whether its button is held, and the keys pressed.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton;
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key) { down.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// The button index is ignored, so every button reads as the one the host holds; Unity
		/// tells buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) { return mouseButton; }

		// A key is down in the frame it is pressed and up in the next.
		internal static void EndFrame() { up = down; down = new HashSet<KeyCode>(); }
	}

	// No scene files or browser here: what the game asked for is kept for the host to show.
	public static class Application
	{
		public static string loadedLevelName, openedURL;
		public static void LoadLevel(string name) { loadedLevelName = name; }
		public static void OpenURL(string url) { openedURL = url; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// A screen-space canvas: a screen point stands in a rect's own space by its position and scale.
	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// Unlike Unity, which uses cam for camera-space canvases, this stub ignores cam and
			// always reports success.
			localPoint = new Vector2((screenPoint.x - rect.position.x) / rect.localScale.x, (screenPoint.y - rect.position.y) / rect.localScale.y);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			Vector2 localPoint;
			ScreenPointToLocalPointInRectangle(rect, screenPoint, null, out localPoint);
			return rect.rect.Contains(localPoint);
		}
	}

	// The engine's part that the host calls: a new empty scene, and one frame of it.
	public static class Player
	{
		public static List<GameObject> objects = new List<GameObject>();

		public static void NewScene()
		{
			objects.Clear();
			AudioSource.played.Clear();
			Application.loadedLevelName = Application.openedURL = null;
			Input.mouseButton = false;
			// Two frame ends leave no key down or up.
			Input.EndFrame();
			Input.EndFrame();
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(s => !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			Send("Update");
			foreach (Animation animation in Active<Animation>()) animation.Advance();
			Send("LateUpdate");
			foreach (AudioSource source in Active<AudioSource>().Where(s => s.isPlaying)) source.time += deltaTime;
			Input.EndFrame();
		}

		static T[] Active<T>() where T : Component
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToArray();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour script in Active<MonoBehaviour>())
				if (script.started && script.gameObject.activeSelf) script.Call(message);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);

		// A fade of the drawn image, which the stand-in does not draw.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
	}
}
