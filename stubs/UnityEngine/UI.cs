// Plain stand-in for the Unity engine: the UI components and the EventTrigger the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public void SetNativeSize(){
		}
	}

	public class Text : MonoBehaviour {
		public string text = "";
	}

	public struct SpriteState {
		public Sprite pressedSprite;
	}

	public class Button : MonoBehaviour {
		public class ButtonClickedEvent {
			readonly List<Action> calls = new List<Action> ();
			public void AddListener(Action call){
				calls.Add (call);
			}
			public void Invoke(){
				foreach (var call in calls) {
					call ();
				}
			}
		}
		public bool interactable = true;
		public SpriteState spriteState;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}
}

namespace UnityEngine.EventSystems {
	public enum EventTriggerType { PointerDown, Drag, PointerUp }

	// Each event calls a method by name on a target, as Unity's persistent calls do, so that
	// Instantiate points a copy's trigger at the copy; nothing fires while it is disabled.
	public class EventTrigger : MonoBehaviour {
		public MonoBehaviour target;
		public string[] methods = new string[3];
		public void Fire(EventTriggerType type){
			if (enabled) {
				Engine.Send (target, methods [(int)type]);
			}
		}
	}
}
