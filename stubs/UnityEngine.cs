// A plain stand-in for the Unity engine: only what the game's scripts and Example/Program.cs use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public float magnitude => MathF.Sqrt (x * x + y * y);
		public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a) => new Vector2 (-a.x, -a.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Distance (Vector3 a, Vector3 b) { var d = a - b; return MathF.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z); }
	}
	public struct Quaternion { public static Quaternion identity; }
	public static class Time { public static float time, deltaTime; }
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Dictionary<string, float> axes = new ();
		public static string buttonDown;
		public static bool GetButtonDown (string buttonName) => buttonName == buttonDown;
		/// <summary>
		/// An axis that was never held gives 0 in this stub, unlike Unity, which throws for an axis
		/// that is not set up.
		/// </summary>
		public static float GetAxisRaw (string axisName) => axes.GetValueOrDefault (axisName);
	}
	public static class Random { public static int Range (int min, int max) => System.Random.Shared.Next (min, max); }
	public static class Application
	{
		public static int loadedLevel;
		public static Action<int> levelMaker;
		public static void LoadLevel (int index) { GameObject.scene.Clear (); loadedLevel = index; levelMaker (index); }
	}
	public class Object
	{
		public string name;
		/// <summary>
		/// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
		/// rotation.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var prefab = (GameObject)original;
			var copy = new GameObject (prefab.name + "(Clone)") { tag = prefab.tag, components = prefab.components.Select (c => (Component)c.MemberwiseClone ()).ToList () };
			copy.components.ForEach (c => c.gameObject = copy);
			copy.transform.position = position;
			return copy;
		}
		/// <summary>
		/// Only a GameObject is marked for removal in this stub; Unity's Destroy also removes a
		/// component passed to it.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) { if (obj is GameObject g) g.destroyAt = Time.time + t; }
	}
	public class GameObject : Object
	{
		// The loaded level's objects; prefabs are made before it is loaded.
		public static List<GameObject> scene = new ();
		public static IEnumerable<GameObject> live => scene.Where (g => g.destroyAt > Time.time);
		public string tag = "Untagged";
		public Transform transform = new ();
		public float destroyAt = float.MaxValue;
		public List<Component> components = new ();
		public GameObject (string name) { this.name = name; scene.Add (this); }
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component, new() { var c = new T { gameObject = this }; components.Add (c); return c; }
		/// <summary>
		/// In this stub a message that no component handles is dropped silently, while Unity by
		/// default logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var c in components.ToArray ())
				if (c is Behaviour { enabled: true })
					c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (c, value == null ? null : new[] { value });
		}
		public static GameObject Find (string name) => live.FirstOrDefault (g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag (string tag) => live.Where (g => g.tag == tag).ToArray ();
	}
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Transform : Component { public Vector3 position, localScale; }
	public class Camera : Behaviour
	{
		public static Camera main;
		// An 800 by 600 screen, 60 degrees high.
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float k = p.z * MathF.Tan (MathF.PI / 6) / 300;
			var c = transform.position;
			return new Vector3 (c.x + (p.x - 400) * k, c.y + (p.y - 300) * k, c.z + p.z);
		}
	}
	public enum ForceMode2D { Force, Impulse }
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		float rotation;
		public Vector2 position { get => transform.position; set => transform.position = value; }
		public void MoveRotation (float angle) => rotation = angle;
		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
		public void AddRelativeForce (Vector2 f)
		{
			float a = rotation * MathF.PI / 180, cos = MathF.Cos (a), sin = MathF.Sin (a);
			AddForce (new Vector2 (f.x * cos - f.y * sin, f.x * sin + f.y * cos));
		}
	}
	public class Collider2D : Component { }
	public class Collision2D { public GameObject gameObject; }
	/// <summary>
	/// SetBool does nothing in this stub, whereas Unity sets the animator parameter.
	/// </summary>
	public class Animator : Component { public void SetBool (string name, bool value) { } }
	public class AudioClip : Object { }
	public class AudioSource : Component { public void PlayOneShot (AudioClip clip) { } }
	public class SpriteRenderer : Behaviour { }
	public class CanvasGroup : Component { public float alpha = 1; }
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour { public float value; }
}
