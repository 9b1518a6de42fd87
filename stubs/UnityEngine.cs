// A plain stand-in for the Unity engine: only the members that the scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => (N.Vector3) a + (N.Vector3) b;
		public static Vector3 operator - (Vector3 a, Vector3 b) => (N.Vector3) a - (N.Vector3) b;
		public static Vector3 operator * (Vector3 a, float d) => (N.Vector3) a * d;
		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		internal N.Quaternion q;
		public static Quaternion identity => Euler (0, 0, 0);
		public static Quaternion Euler (float x, float y, float z) =>
			new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		public static Vector3 operator * (Quaternion r, Vector3 v) => N.Vector3.Transform (v, r.q);
	}

	public struct Ray {
		public Vector3 origin, direction;
		public override string ToString () => $"Origin: {origin}, Dir: {direction}";
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public void SendMessage (string methodName, object value = null) => gameObject.SendMessage (methodName, value);
	}

	public class MonoBehaviour : Component { }

	public class Collider : Component { }

	/// <summary>
	/// Velocity is a plain field here, and nothing moves the body or raises triggers, unlike
	/// Unity's physics, so the host must do both.
	/// </summary>
	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void LookAt (Transform target) {
			N.Vector3 d = N.Vector3.Normalize (target.position - position);
			rotation.q = N.Quaternion.CreateFromYawPitchRoll (MathF.Atan2 (d.X, d.Z), -MathF.Asin (d.Y), 0);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			N.Quaternion turn = N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis), angle * Mathf.Deg2Rad);
			position = (N.Vector3) point + N.Vector3.Transform (position - point, turn);
			rotation.q = turn * rotation.q;
		}
	}

	public class GameObject {
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		readonly List<Component> components = new ();

		public GameObject (string name) { this.name = name; transform = AddComponent<Transform> (); }

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) { activeSelf = value; }

		/// <summary>
		/// A method that no component has is skipped silently here, while Unity's default logs an
		/// error when nothing receives the message.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke (component, method.GetParameters ().Length == 0 ? null : new [] { value });
			}
		}
	}

	// Orthographic, 800 by 600 pixels, 60 a unit. The last one made is the main one.
	public class Camera : Component {
		public static Camera main;
		static readonly N.Vector3 scale = new N.Vector3 (60, 60, 1), center = new N.Vector3 (400, 300, 0);

		public Camera () { main = this; }

		public Vector3 WorldToScreenPoint (Vector3 position) =>
			N.Vector3.Transform (position - transform.position, N.Quaternion.Inverse (transform.rotation.q)) * scale + center;

		public Vector3 ScreenToWorldPoint (Vector3 position) =>
			transform.position + transform.rotation * (((N.Vector3) position - center) / scale);

		public Ray ScreenPointToRay (Vector3 position) =>
			new Ray { origin = ScreenToWorldPoint (position), direction = transform.rotation * new Vector3 (0, 0, 1) };
	}

	// Set by the host for one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static int mouseButtonDown = -1;
		public static string buttonDown;
		public static bool GetMouseButtonDown (int button) => button == mouseButtonDown;
		public static bool GetButtonDown (string buttonName) => buttonName == buttonDown;
	}

	public static class Time {
		public static float timeScale = 1, unscaledDeltaTime = 0.02f;
		public static float deltaTime => unscaledDeltaTime * timeScale;
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180;
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Application {
		public static bool isPlaying = true;
		public static void Quit () { isPlaying = false; }
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene { public string name; }

	public static class SceneManager {
		static Scene active;
		public static Scene GetActiveScene () => active;
		/// <summary>
		/// Only the name changes here. Unity's single-mode load replaces the scene's objects, which
		/// in this stub all stay alive.
		/// </summary>
		public static void LoadScene (string sceneName) { active.name = sceneName; }
	}
}
