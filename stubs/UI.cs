// Stand-in for Unity's UI and event types (written here, not Unity's code). The host taps a
// button by invoking its onClick and renders a graphic by handing its vertices to its effects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component {
		public Color color = Color.white;
	}

	public class Button : Component {
		public UnityEvent onClick = new UnityEvent ();
		public bool interactable = true;
	}

	public class Slider : Component {
		public float value;
	}

	public struct UIVertex {
		public Vector3 position;
		public Color32 color;
	}

	public abstract class BaseVertexEffect : MonoBehaviour {
		public abstract void ModifyVertices (List<UIVertex> verts);

		public bool IsActive () {
			return this && gameObject.activeInHierarchy;
		}
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) { calls.Add (call); }
		public void RemoveAllListeners () { calls.Clear (); }

		/// <summary>Calls the listeners there were when the event began.</summary>
		public void Invoke () {
			foreach (UnityAction call in calls.ToList ()) {
				call ();
			}
		}
	}
}
