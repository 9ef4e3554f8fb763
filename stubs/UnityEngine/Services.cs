// Plain stand-in for the Unity engine: saved preferences, the application, screen and input, and
// the camera, sound, animation and sprite assets, printing what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// Kept in a plain text file, one "i|s <tab> key <tab> value" a line: PLAYER_PREFS, else playerprefs.txt.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints;
		static Dictionary<string, string> strings;
		static string loaded;

		static void Load(){
			string path = Environment.GetEnvironmentVariable ("PLAYER_PREFS") ?? "playerprefs.txt";
			if (path == loaded) {
				return;
			}
			loaded = path;
			ints = new Dictionary<string, int> ();
			strings = new Dictionary<string, string> ();
			if (File.Exists (path)) {
				foreach (var line in File.ReadAllLines (path).Select (l => l.Split ('\t')).Where (l => l.Length == 3)) {
					if (line [0] == "i") {
						ints [line [1]] = int.Parse (line [2]);
					} else {
						strings [line [1]] = line [2];
					}
				}
			}
		}
		static void Save(){
			File.WriteAllLines (loaded, ints.Select (p => "i\t" + p.Key + "\t" + p.Value).Concat (strings.Select (p => "s\t" + p.Key + "\t" + p.Value)));
		}
		public static int GetInt(string key, int defaultValue = 0){
			Load ();
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}
		public static string GetString(string key, string defaultValue = ""){
			Load ();
			return strings.TryGetValue (key, out string value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value){
			Load ();
			ints [key] = value;
			Save ();
		}
		public static void SetString(string key, string value){
			Load ();
			strings [key] = value;
			Save ();
		}
		public static bool HasKey(string key){
			Load ();
			return ints.ContainsKey (key) || strings.ContainsKey (key);
		}
		public static void DeleteAll(){
			Load ();
			ints.Clear ();
			strings.Clear ();
			Save ();
		}
	}

	public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional }

	public static class Application {
		public static int targetFrameRate;
		// From the current UI culture.
		public static SystemLanguage systemLanguage {
			get {
				string n = CultureInfo.CurrentUICulture.Name;
				if (n == "zh-CN" || n.StartsWith ("zh-Hans")) {
					return SystemLanguage.ChineseSimplified;
				}
				if (n == "zh-TW" || n == "zh-HK" || n.StartsWith ("zh-Hant")) {
					return SystemLanguage.ChineseTraditional;
				}
				return n == "zh" || n.StartsWith ("zh-") ? SystemLanguage.Chinese : SystemLanguage.English;
			}
		}
		// Loads at the end of the frame.
		[Obsolete ("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name){
			Engine.next = name;
		}
	}

	public static class Screen {
		public static int width = 750, height = 1334;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine (message);
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			// Unity's Camera.main returns the first enabled camera tagged MainCamera; this stub
			// ignores tags.
			get { return Engine.objects.Where (o => o.inScene && o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled); }
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>
		/// A plain field here that stays true until Stop, while Unity's isPlaying is read-only and
		/// turns false when the clip ends.
		/// </summary>
		public bool isPlaying;
		public void Play(){
			isPlaying = true;
			Debug.Log ("[sound] " + clip.name);
		}
		public void Stop(){
			isPlaying = false;
		}
	}

	public class Animator : Behaviour {
		public string state;
		public void Play(string stateName){
			state = stateName;
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}
}
