// Plain stand-in for the Unity engine: objects, components and transforms, only as far as the
// game's scripts and the player use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b){
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}
		public static implicit operator bool(Object o){
			return o != null;
		}
		public override bool Equals(object o){
			return base.Equals (o);
		}
		public override int GetHashCode(){
			return base.GetHashCode ();
		}

		// Copies a GameObject with its children and components; fields pointing inside the copied tree
		// point at the copies.
		public static T Instantiate<T>(T original) where T : Object {
			var map = new Dictionary<Object, Object> ();
			Copy (((GameObject)(Object)original).transform, null, map);
			foreach (var pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					for (Type t = pair.Key.GetType (); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
						foreach (var f in t.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
							f.SetValue (pair.Value, Remap (f.GetValue (pair.Key), map));
						}
					}
					if (pair.Key is Behaviour) {
						((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
					}
				}
			}
			foreach (var c in map.Values.OfType<Behaviour> ().ToList ()) {
				Engine.Awaken (c);
			}
			return (T)map [original];
		}
		static void Copy(Transform original, Transform parent, Dictionary<Object, Object> map){
			var go = new GameObject (original.gameObject.name);
			go.activeSelfValue = original.gameObject.activeSelf;
			go.transform.SetParent (parent);
			map [original.gameObject] = go;
			map [original] = go.transform;
			go.transform.localPosition = original.localPosition;
			go.transform.localRotation = original.localRotation;
			go.transform.localScale = original.localScale;
			foreach (var c in original.gameObject.components.Skip (1)) {
				map [c] = go.Attach ((Component)Activator.CreateInstance (c.GetType ()));
			}
			foreach (var child in original.children) {
				Copy (child, go.transform, map);
			}
		}
		static object Remap(object value, Dictionary<Object, Object> map){
			if (value is Object && map.ContainsKey ((Object)value)) {
				return map [(Object)value];
			}
			var array = value as Object[];
			if (array != null) {
				var copy = (Object[])array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy [i] = (Object)Remap (copy [i], map);
				}
				return copy;
			}
			return value;
		}

		// Removes a GameObject and its children from the scene at once.
		public static void Destroy(Object obj){
			var go = (GameObject)obj;
			foreach (var child in go.transform.children.ToList ()) {
				Destroy (child.gameObject);
			}
			go.transform.SetParent (null);
			foreach (var c in go.components) {
				c.destroyed = true;
			}
			go.destroyed = true;
			Engine.objects.Remove (go);
		}
		public static void DontDestroyOnLoad(Object obj){
			((GameObject)obj).kept = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>(){
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine){
			Engine.Resume (this, routine);
		}
		public void Invoke(string methodName, float time){
			Engine.timers.Add (new Engine.Timer { owner = this, due = Engine.time + time, method = methodName });
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true, kept, inScene = true;
		public Transform transform;

		public GameObject(string name = "New Game Object"){
			this.name = name;
			transform = Attach (new RectTransform ());
			Engine.objects.Add (this);
		}
		internal T Attach<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add (c);
			if (c is Behaviour) {
				Engine.behaviours.Add (c as Behaviour);
			}
			return c;
		}
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is sent and no pending Awake runs, unlike
		/// Unity.
		/// </summary>
		public void SetActive(bool value){
			activeSelfValue = value;
		}
		public T GetComponent<T>(){
			return components.OfType<T> ().FirstOrDefault ();
		}
		public T AddComponent<T>() where T : Component, new(){
			var c = Attach (new T ());
			Engine.Awaken (c as Behaviour);
			return c;
		}
		// Active scene objects only.
		public static GameObject Find(string name){
			return Engine.objects.Find (o => o.name == name && o.inScene && o.activeInHierarchy);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = Vector3.one;
		Transform parentValue;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentValue; } }
		public Transform GetChild(int index){
			return children [index];
		}
		public void SetAsLastSibling(){
			if (parentValue != null) {
				parentValue.children.Remove (this);
				parentValue.children.Add (this);
			}
		}
		// Keeps the world position and rotation.
		public void SetParent(Transform p){
			Vector3 pos = position;
			Quaternion rot = rotation;
			if ((object)parentValue != null) {
				parentValue.children.Remove (this);
			}
			parentValue = p;
			if (p != null) {
				p.children.Add (this);
			}
			position = pos;
			rotation = rot;
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.TransformPoint (localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Euler (0, 0, value.z - parent.rotation.z); }
		}
		internal float lossyScale { get { return localScale.x * (parent == null ? 1 : parent.lossyScale); } }
		public Vector3 TransformPoint(Vector3 p){
			p = localRotation * new Vector3 (p.x * localScale.x, p.y * localScale.y, p.z * localScale.z) + localPosition;
			return parent == null ? p : parent.TransformPoint (p);
		}
		public Vector3 InverseTransformPoint(Vector3 p){
			p = Quaternion.Euler (0, 0, -localRotation.z) * ((parent == null ? p : parent.InverseTransformPoint (p)) - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 direction){
			return rotation * direction;
		}
	}

	public class RectTransform : Transform {
		public Vector2 offsetMin, offsetMax;
	}
}
