// Plain stand-in for the Unity engine: the scene, the frame loop, levels and 2D physics with circle
// colliders. Engine is not Unity's API: it is what the player calls to run frames and load levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Timer {
			public Behaviour owner;
			public double due;
			public string method;
			public IEnumerator routine;
		}
		public const float FrameTime = 1 / 60f;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		public static double time;
		public static string level;
		internal static string next;
		static bool building;

		// Something still to happen: a Start, a coroutine, an Invoke, a tween or a level load.
		public static bool Busy {
			get { return next != null || timers.Count > 0 || iTween.tweens.Count > 0 || Live ().Any (b => !b.started); }
		}

		public static void Reset(){
			foreach (var go in objects.ToList ()) {
				Object.Destroy (go);
			}
			behaviours.Clear ();
			timers.Clear ();
			iTween.tweens.Clear ();
			Physics2D.touching.Clear ();
			time = 0;
			next = level = null;
		}

		// Destroys the scene but what DontDestroyOnLoad keeps, builds the level, then awakes it.
		public static void Load(string name){
			next = null;
			foreach (var go in objects.Where (o => o.transform.parent == null && !o.kept).ToList ()) {
				Object.Destroy (go);
			}
			level = name;
			building = true;
			levels [name] ();
			building = false;
			foreach (var b in behaviours.ToList ()) {
				Awaken (b);
			}
		}

		// Takes a GameObject the player built out of the scene: an asset, never awoken, updated or found.
		public static GameObject Prefab(GameObject go){
			go.inScene = false;
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				Prefab (child.gameObject);
			}
			return go;
		}

		public static void Frame(){
			time += FrameTime;
			behaviours.RemoveAll (b => b.destroyed);
			foreach (var b in Live ().Where (b => !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			Physics2D.Step ();
			foreach (var b in Live ().Where (b => b.started)) {
				if (!b.destroyed) {
					Send (b, "Update");
				}
			}
			foreach (var t in timers.Where (t => t.due <= time).ToList ()) {
				timers.Remove (t);
				if (t.owner.destroyed) {
				} else if (t.routine != null) {
					Resume (t.owner, t.routine);
				} else {
					Send (t.owner, t.method);
				}
			}
			iTween.Step (FrameTime);
			if (next != null) {
				Load (next);
			}
		}

		static List<Behaviour> Live(){
			return behaviours.Where (b => !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy).ToList ();
		}

		internal static void Awaken(Behaviour b){
			if (!building && b is MonoBehaviour && !b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy) {
				b.awoken = true;
				Send (b, "Awake");
			}
		}

		// Runs a coroutine up to its next yield.
		internal static void Resume(Behaviour owner, IEnumerator routine){
			if (routine.MoveNext ()) {
				var wait = routine.Current as WaitForSeconds;
				timers.Add (new Timer { owner = owner, routine = routine, due = time + (wait == null ? FrameTime / 2 : wait.seconds) });
			}
		}

		// Calls a message by name, public or private, as Unity does.
		internal static void Send(Behaviour b, string method, params object[] args){
			var m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			}
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit){
			return hit.collider != null;
		}
	}

	public static class Physics2D {
		internal static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)> ();

		static List<CircleCollider2D> Colliders(){
			return Engine.objects.Where (o => o.inScene && o.activeInHierarchy).Select (o => o.GetComponent<CircleCollider2D> ())
				.Where (c => c != null && c.enabled).ToList ();
		}
		static float Radius(CircleCollider2D c){
			return c.radius * Math.Abs (c.transform.lossyScale);
		}

		// The first collider whose circle the ray meets within distance; a ray starting inside a circle hits it at 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity){
			var hit = new RaycastHit2D ();
			float length = (float)Math.Sqrt (direction.x * direction.x + direction.y * direction.y);
			float dx = direction.x / length, dy = direction.y / length;
			foreach (var c in Colliders ()) {
				Vector3 p = c.transform.position;
				float r = Radius (c), ox = p.x - origin.x, oy = p.y - origin.y;
				float along = ox * dx + oy * dy, across = ox * dy - oy * dx, at;
				if (ox * ox + oy * oy <= r * r) {
					at = 0;
				} else if (along < 0 || across * across > r * r) {
					continue;
				} else {
					at = along - (float)Math.Sqrt (r * r - across * across);
				}
				if (at <= distance) {
					distance = at;
					hit.collider = c;
				}
			}
			return hit;
		}

		// Sends OnTriggerEnter2D / OnTriggerExit2D for pairs, one of them a trigger, that start or stop overlapping.
		internal static void Step(){
			var all = Colliders ();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					if ((all [i].isTrigger || all [j].isTrigger)
					    && Vector3.Magnitude (all [i].transform.position - all [j].transform.position) < Radius (all [i]) + Radius (all [j])) {
						now.Add ((all [i], all [j]));
					}
				}
			}
			foreach (var pair in touching.Except (now).ToList ()) {
				Tell (pair.Item1, pair.Item2, "OnTriggerExit2D");
				Tell (pair.Item2, pair.Item1, "OnTriggerExit2D");
			}
			foreach (var pair in now.Except (touching).ToList ()) {
				Tell (pair.Item1, pair.Item2, "OnTriggerEnter2D");
				Tell (pair.Item2, pair.Item1, "OnTriggerEnter2D");
			}
			touching = now;
		}
		static void Tell(Collider2D to, Collider2D other, string message){
			if (!to.destroyed && to.gameObject.activeInHierarchy) {
				foreach (var b in to.gameObject.components.OfType<MonoBehaviour> ().Where (b => b.enabled)) {
					Engine.Send (b, message, other);
				}
			}
		}
	}
}
