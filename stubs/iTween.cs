// Replacement for the iTween tweening plug-in: linear moves and scales over game time, frame by
// frame, ending exactly on the target.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween {
	public enum EaseType { easeOutElastic }

	internal class Tween {
		public GameObject target;
		public bool scale;
		public Vector3[] path;
		public float time, delay, elapsed;
	}
	internal static readonly List<Tween> tweens = new List<Tween> ();

	public static Hashtable Hash(params object[] args){
		var table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			table [((string)args [i]).ToLower ()] = args [i + 1];
		}
		return table;
	}
	public static void MoveTo(GameObject target, Vector3 position, float time){
		Add (new Tween { target = target, path = new[] { position }, time = time });
	}
	// "path": the points passed through in turn, "time", and "delay" before it starts.
	public static void MoveTo(GameObject target, Hashtable args){
		Add (new Tween { target = target, path = (Vector3[])args ["path"], time = (float)args ["time"], delay = args.ContainsKey ("delay") ? (float)args ["delay"] : 0 });
	}
	public static void ScaleTo(GameObject target, Vector3 scale, float time){
		Add (new Tween { target = target, scale = true, path = new[] { scale }, time = time });
	}
	// Ends the object's tweens where they stand.
	public static void Stop(GameObject target){
		tweens.RemoveAll (t => t.target == target);
	}
	// A new tween replaces one of the same kind on the same object.
	static void Add(Tween tween){
		tweens.RemoveAll (t => t.target == tween.target && t.scale == tween.scale);
		tweens.Add (tween);
	}

	internal static void Step(float dt){
		tweens.RemoveAll (t => t.target == null);
		foreach (var t in tweens.ToList ()) {
			t.elapsed += dt;
			if (t.elapsed < t.delay) {
				continue;
			}
			if (t.path.Length == 1) {
				Transform tr = t.target.transform;
				t.path = new[] { t.scale ? tr.localScale : tr.position, t.path [0] };
			}
			float f = (t.time <= 0 ? 1 : System.Math.Min (1, (t.elapsed - t.delay) / t.time)) * (t.path.Length - 1);
			int i = System.Math.Min ((int)f, t.path.Length - 2);
			Vector3 at = t.path [i] + (t.path [i + 1] - t.path [i]) * (f - i);
			if (t.scale) {
				t.target.transform.localScale = at;
			} else {
				t.target.transform.position = at;
			}
			if (t.elapsed - t.delay >= t.time) {
				tweens.Remove (t);
			}
		}
	}
}
