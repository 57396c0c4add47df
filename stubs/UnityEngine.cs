// A plain stand-in for the game engine: only the members that src/ calls, plus the small frame
// loop (Engine) that example/ drives. It draws nothing; GUI keeps what was drawn as text lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static Dictionary<string, Func<GameObject[]>> scenes = new(StringComparer.OrdinalIgnoreCase);
		public static List<GameObject> objects = new();
		public static string sceneName, pending;
		public static bool quit;
		static Dictionary<GameObject, float> doomed = new();
		static List<(IEnumerator routine, float wake)> coroutines = new();

		public static void Frame (float step, Vector3? tap = null, bool back = false) {
			if (pending != null) {
				sceneName = scenes.Keys.First(k => k.Equals(pending, StringComparison.OrdinalIgnoreCase));
				objects = scenes[pending]().ToList();
				coroutines.Clear();
				doomed.Clear();
				pending = null;
			}
			Time.deltaTime = step;
			Time.time += step;
			Input.tapped = tap != null;
			Input.back = back;
			Input.mousePosition = tap ?? Input.mousePosition;
			var components = objects.SelectMany(o => o.components).ToArray();
			foreach (var c in components.Where(c => !c.started)) {
				c.started = true;
				Call(c, "Start");
			}
			foreach (var c in components)
				Call(c, "Update");
			foreach (var c in coroutines.Where(c => c.wake <= Time.time).ToArray()) {
				coroutines.Remove(c);
				Resume(c.routine);
			}
			GUI.drawn.Clear();
			foreach (var c in components)
				Call(c, "OnGUI");
			objects.RemoveAll(o => doomed.TryGetValue(o, out float due) && due <= Time.time);
		}

		static void Call (Component c, string name) {
			c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext())
				coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Destroy (GameObject obj, float t) {
			doomed[obj] = Time.time + t;
		}
	}

	public class GameObject {
		public string name, tag = "Untagged";
		public Transform transform = new();
		public List<Component> components = new();

		public GameObject (string name, params Type[] types) {
			this.name = name;
			foreach (var type in types)
				Add((Component)Activator.CreateInstance(type));
		}

		internal void Add (Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find(c => c is T);
		}
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Component {
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => gameObject.GetComponent<Animation>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();

		public Component GetComponent (string type) {
			return gameObject.components.Find(c => c.GetType().Name == type);
		}

		internal Component Copy () {
			var copy = (Component)MemberwiseClone();
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume(routine);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in original.components)
				clone.Add(c.Copy());
			Engine.objects.Add(clone);
			return clone;
		}

		public static void Destroy (GameObject obj, float t = 0) {
			Engine.Destroy(obj, t);
		}
	}

	public class Collider : Component {
		public Vector3 size;
	}

	public class Camera : Component {
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).First(c => c != null);

		public Ray ScreenPointToRay (Vector3 point) {
			// The ray is only the screen point itself, whereas Unity's starts at the camera and
			// points through that point into the world.
			return new Ray { origin = point };
		}
	}

	public class Animation : Component {
		public WrapMode wrapMode;
		public bool isPlaying;

		public void Play () {
			// isPlaying stays true until Stop is called, whereas in Unity it turns false when the
			// clip ends.
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;

		public void Play () {
			Console.WriteLine("play: " + clip.name + (loop ? ", looping" : ""));
		}
	}

	public class AudioClip {
		public string name;
	}

	public class Texture {
		public string name;
	}

	public class Texture2D : Texture {
	}

	public class Font {
	}

	public class GUISkin {
		public GUIStyle[] customStyles;
	}

	public class GUIStyle {
		public string name;
		public int fontSize;
		public GUIStyleState normal = new();
		public TextAnchor alignment;
		public Font font;

		public GUIStyle () {
		}

		public GUIStyle (string name) {
			this.name = name;
		}
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public struct Color {
		public float r, g, b, a;
		public static Color black = new() { a = 1 };
	}

	public enum TextAnchor { UpperCenter }
	public enum WrapMode { Once }
	public enum KeyCode { Escape }
	public enum RuntimePlatform { Android }

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			(this.x, this.y, this.width, this.height) = (x, y, width, height);
		}

		public override string ToString () {
			return $"{x},{y},{width},{height}";
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			(this.x, this.y) = (x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new();

		public Vector3 (float x, float y, float z) {
			(this.x, this.y, this.z) = (x, y, z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity = new();
	}

	public struct Matrix4x4 {
		public Vector3 scale;

		// Position and rotation are left out: the game only scales its GUI.
		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale) {
			return new Matrix4x4 { scale = scale };
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics {
		// One world unit is one screen pixel: a collider is hit when its box holds the ray's point.
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			// maxDistance is ignored and the first object in list order wins, whereas Unity stops
			// at maxDistance and gives the closest hit.
			foreach (var o in Engine.objects) {
				var c = o.GetComponent<Collider>();
				var at = o.transform.position;
				if (c != null && Math.Abs(ray.origin.x - at.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - at.y) <= c.size.y / 2) {
					hit = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, at.z), collider = c };
					return true;
				}
			}
			hit = new RaycastHit();
			return false;
		}
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		public static List<string> drawn = new();

		public static void DrawTexture (Rect rect, Texture image) {
			drawn.Add(image.name + " " + rect);
		}

		public static void Label (Rect rect, Texture image) {
			DrawTexture(rect, image);
		}

		public static void Label (Rect rect, string text, GUIStyle style) {
			// The style is ignored here and the text is printed as given.
			drawn.Add($"\"{text}\" {rect}");
		}

		public static bool Button (Rect rect, string text, GUIStyle style) {
			drawn.Add($"[{style.name}] {rect}");
			float x = Input.mousePosition.x / matrix.scale.x;
			float y = (Screen.height - Input.mousePosition.y) / matrix.scale.y;
			// True on the tap frame itself, whereas Unity's button reports a click when the mouse
			// is released over it.
			return Input.tapped && x >= rect.x && x < rect.x + rect.width && y >= rect.y && y < rect.y + rect.height;
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed until assigned, unlike Unity, where they report the real screen and cannot be set.
		/// </summary>
		public static int width = 800, height = 1280;
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool tapped, back;

		public static bool GetMouseButtonDown (int button) {
			// The button argument is ignored: any tap counts.
			return tapped;
		}

		public static bool GetKeyDown (KeyCode key) {
			// The key is ignored: only the back command makes this true.
			return back;
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static float Round (float f) {
			return MathF.Round(f);
		}

		public static int CeilToInt (float f) {
			return (int)MathF.Ceiling(f);
		}
	}

	public static class Random {
		static System.Random random = new();

		public static int Range (int min, int max) {
			return random.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void LoadLevel (string name) {
			Engine.pending = name;
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}
}
