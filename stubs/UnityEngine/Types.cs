// Stand-in for the engine's value types, services and built-in components that the scripts use:
// vectors, colours, time, input, application, screen, camera, textures, audio, 2D colliders and
// the Animator. Plain stand-ins: nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Vectors and quaternions here carry only the members the scripts use, with the engine's
	/// formulas. The services below give fixed values and log actions instead of performing them.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public void Normalize() { float m = magnitude; if (m > 1e-5f) { x /= m; y /= m; z /= m; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDelta || m == 0 ? target : current + d * (maxDelta / m);
		}
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double h = angle * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)Math.Cos(h) };
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public const float Rad2Deg = 57.29578f;
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }

		/// The engine's critically damped spring.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime) {
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTo - current > 0f == output > originalTo) {
				output = originalTo;
				currentVelocity = (output - originalTo) / deltaTime;
			}
			return output;
		}
	}

	public static class Random {
		static System.Random rng = new System.Random();
		/// An int from min to max, max left out.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Time {
		/// <summary>
		/// Unity measures each frame's real length; here every frame lasts exactly one thirtieth of
		/// a second. Time is a plain writable field rather than Unity's read-only clock.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// True in the frame after the player pressed the key.
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static void Press(KeyCode key) { keys.Add(key); }
	}

	public enum SystemLanguage { English }
	public enum RuntimePlatform { Android }

	public static class Application {
		public static bool quitRequested;
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isMobilePlatform = true;
		public static bool isWebPlayer;
		/// Ends the player after the current command.
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
		/// <summary>
		/// Unity opens the address in a browser; here it is only logged. ExternalCall likewise logs
		/// just the function name and drops its arguments.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void ExternalCall(string functionName, params object[] args) { Debug.Log("ExternalCall " + functionName); }
	}

	public static class Screen {
		/// <summary>
		/// These are fixed, writable values, while Unity reports the real screen size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Debug {
		public static void Log(object message) { Engine.output.WriteLine(message); }
	}

	public enum DeviceType { Handheld }

	public static class SystemInfo {
		public static string deviceUniqueIdentifier = "device-0001";
		public static string deviceModel = "Stand-in device";
		public static string operatingSystem = "Stand-in OS";
		public static DeviceType deviceType = DeviceType.Handheld;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public enum CursorMode { Auto }

	public static class Cursor {
		public static Texture2D current;
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { current = texture; }
	}

	public enum TextureFormat { RGB24, PVRTC_RGBA4, DXT1 }

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// This is empty, unlike Unity, which copies pixels from the active render target, so
		/// EncodeToPNG always yields a blank image.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// A valid blank PNG of the texture's size.
		public byte[] EncodeToPNG() { return Png.Blank(width, height); }
	}

	public class RenderTexture : Texture {
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Camera : Behaviour {
		public RenderTexture targetTexture;
		/// The first active camera.
		public static Camera main { get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }
		public void Render() { }
		/// <summary>
		/// Returns its argument unchanged, with no projection, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public void Play() { if (!mute && AudioListener.volume > 0) Debug.Log("AudioSource.Play " + name); }
	}

	/// 2D colliders: world place is the transform position plus the offset, sizes times the lossy
	/// scale, rotation ignored.
	public class Collider2D : Behaviour {
		public Vector2 offset;
		internal Vector2 Centre() {
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
		}

		internal static bool Overlap(Collider2D a, Collider2D b) {
			if (a is CircleCollider2D ca && b is CircleCollider2D cb) {
				Vector2 d = ca.Centre() - cb.Centre();
				float r = ca.WorldRadius() + cb.WorldRadius();
				return d.x * d.x + d.y * d.y <= r * r;
			}
			if (a is PolygonCollider2D && b is CircleCollider2D) return ((PolygonCollider2D)a).Touches((CircleCollider2D)b);
			if (b is PolygonCollider2D && a is CircleCollider2D) return ((PolygonCollider2D)b).Touches((CircleCollider2D)a);
			// Two polygons, or any pair other than circle with circle or polygon with circle,
			// never touch here, unlike Unity physics.
			return false;
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal float WorldRadius() {
			Vector3 s = transform.lossyScale;
			return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}
	}

	public class PolygonCollider2D : Collider2D {
		Vector2[] points = new Vector2[0];
		/// <summary>
		/// The index is ignored: each call replaces the single stored path, where Unity keeps one
		/// path per index.
		/// </summary>
		public void SetPath(int index, Vector2[] path) { points = path; }

		/// A circle touches the polygon when its centre is inside or an edge is within its radius.
		internal bool Touches(CircleCollider2D c) {
			if (points.Length == 0) return false;
			Vector3 s = transform.lossyScale;
			Vector2 o = Centre();
			Vector2[] w = points.Select(p => new Vector2(o.x + p.x * s.x, o.y + p.y * s.y)).ToArray();
			Vector2 q = c.Centre();
			float r = c.WorldRadius();
			bool inside = false;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++) {
				if ((w[i].y > q.y) != (w[j].y > q.y) && q.x < (w[j].x - w[i].x) * (q.y - w[i].y) / (w[j].y - w[i].y) + w[i].x) inside = !inside;
				if (SegmentDistance(q, w[j], w[i]) <= r) return true;
			}
			return inside;
		}

		static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b) {
			Vector2 ab = b - a, ap = p - a;
			float len = ab.x * ab.x + ab.y * ab.y;
			float t = len == 0 ? 0 : Mathf.Clamp((ap.x * ab.x + ap.y * ab.y) / len, 0, 1);
			float dx = a.x + ab.x * t - p.x, dy = a.y + ab.y * t - p.y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
	}

	/// Plays nothing; a prefab may give it an end event (eventMethod after eventTime seconds),
	/// sent to its object as a clip's animation event is.
	public class Animator : Behaviour {
		public string eventMethod;
		public float eventTime;
		float played;
		bool fired;
		internal void Tick() {
			if (!enabled || fired || string.IsNullOrEmpty(eventMethod)) return;
			played += Time.deltaTime;
			if (played + 0.0001f < eventTime) return;
			fired = true;
			gameObject.SendMessage(eventMethod);
		}
	}
}

namespace UnityEngine {
	/// A coroutine that yields it goes on in the next frame.
	public class WaitForEndOfFrame { }
}
