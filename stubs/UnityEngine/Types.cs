/*
 * Stand-in for the Unity engine (see Engine.cs): values, components and static services that the
 * game's scripts call, in their plainest working form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf {
		public static float PingPong(float t, float length) {
			float m = t % (length * 2);
			return length - Math.Abs(m - length);
		}
	}

	public static class Random {
		static readonly System.Random source = new System.Random();
		/// <summary>Leaves out max.</summary>
		public static int Range(int min, int max) { return source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Time {
		/// <summary>Scaled seconds since the start.</summary>
		internal static double now;
		public static float timeScale = 1;
		/// <summary>One frame at 60 frames a second, scaled.</summary>
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float time { get { return (float)now; } }
	}

	public static class Input {
		internal static bool clicked;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		/// <summary>
		/// Unity saves these values to disk between runs, while this stub keeps only int values and
		/// loses them when the process ends.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		/// <summary>Loads scene i of the build list at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.levelToLoad = index; }
		public static void Quit() { Host.quit = true; }
	}

	public static class Resources {
		/// <summary>
		/// An unknown path throws KeyNotFoundException here, while Unity returns null.
		/// </summary>
		public static Object Load(string path) { return Host.prefabs[path]; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public Color backgroundColor;
		/// <summary>
		/// The size is fixed at 600 by 1000 pixels here, while Unity reads it from the screen or
		/// render target.
		/// </summary>
		public int pixelWidth = 600, pixelHeight = 1000;
		/// <summary>The first active camera.</summary>
		public static Camera main { get { return Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
		float unitsPerPixel { get { return 2 * orthographicSize / pixelHeight; } }
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * unitsPerPixel, c.y + (p.y - pixelHeight / 2f) * unitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3((p.x - c.x) / unitsPerPixel + pixelWidth / 2f, (p.y - c.y) / unitsPerPixel + pixelHeight / 2f, p.z - c.z);
		}
	}

	public class BoxCollider2D : Behaviour {
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D {
		public Transform transform;
		public static implicit operator bool(RaycastHit2D hit) { return hit.transform != null; }
	}

	public static class Physics2D {
		/// <summary>With a zero direction: the active collider whose box holds the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			// The direction is ignored here, and boxes ignore rotation and offset, while Unity
			// casts a ray against colliders that turn with their object.
			foreach (var g in Host.objects.Where(g => g.activeInHierarchy)) {
				var box = g.GetComponent<BoxCollider2D>();
				var p = g.transform.position;
				var s = g.transform.localScale;
				if (box != null && box.enabled && Math.Abs(origin.x - p.x) <= box.size.x * s.x / 2 && Math.Abs(origin.y - p.y) <= box.size.y * s.y / 2) {
					return new RaycastHit2D { transform = g.transform };
				}
			}
			return new RaycastHit2D();
		}
	}

	public class Sprite : Object {}

	public class Material : Object {
		public Color color = Color.white;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors[name]; }
	}

	public class Renderer : Behaviour {
		public Material sharedMaterial;
		/// <summary>
		/// Unity's material getter gives the renderer its own copy of the shared material, while
		/// this stub returns the shared one itself.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool mute;
		public void Play() { Debug.Log("play " + name); }
	}

	public class Animator : Behaviour {}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class UnityException : Exception {}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {}
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {}
	}

	public class HideInInspector : Attribute {}
}
