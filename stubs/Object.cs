// Stand-in for the Unity engine (written here, not Unity's code): objects, components, the
// transform hierarchy and the one scene they live in. Only the members the scripts call, and
// what the host needs to build scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Destruction happens at once here, whereas Unity defers it to the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject) {
				((GameObject)obj).Remove ();
			} else if (obj is Component && obj) {
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove ((Component)obj);
			}
		}

		/// <summary>Keeps the whole object of a component through scene loads.</summary>
		public static void DontDestroyOnLoad (Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		public static GameObject Instantiate (GameObject original) {
			return original.Clone (null);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.Clone (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		/// <summary>Every object in the loaded scene; prefabs taken out by the host are not.</summary>
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }

		/// <summary>As in Unity, typeof(RectTransform) among the types gives a UI transform.</summary>
		public GameObject (string name, params Type[] components) {
			this.name = name;
			activeSelf = true;
			transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			this.components.Add (transform);
			scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>An object that becomes active gets its pending Awake calls at once.</summary>
		public void SetActive (bool value) {
			activeSelf = value;
			if (value && activeInHierarchy) {
				PlayerLoop.Awaken ();
			}
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// No Awake is called here, unlike Unity, which calls it during AddComponent on an active
		/// object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) {
			// Matches whole names only, unlike Unity, whose Find also takes a path with slashes.
			return scene.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.FirstOrDefault (go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.Where (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}

		/// <summary>Calls the named method on every script of this object, as the host's events do.</summary>
		public void SendMessage (string methodName, params object[] args) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				PlayerLoop.Invoke (behaviour, methodName, args);
			}
		}

		/// <summary>The host's prefabs are kept out of the scene, so nothing finds or runs them.</summary>
		public GameObject AsPrefab () {
			scene.Remove (this);
			foreach (Transform child in transform) {
				child.gameObject.AsPrefab ();
			}
			return this;
		}

		internal void Remove () {
			destroyed = true;
			scene.Remove (this);
			foreach (Component component in components) {
				component.destroyed = true;
			}
			foreach (Transform child in transform) {
				child.gameObject.Remove ();
			}
			transform.parent = null;
		}

		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject (parent == null ? name + "(Clone)" : name, transform.GetType ());
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where (c => !(c is Transform))) {
				copy.components.Add (component.CopyTo (copy));
			}
			foreach (Transform child in transform) {
				child.gameObject.Clone (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component CopyTo (GameObject owner) {
			// References are copied as they are, so a field that pointed into the original's
			// hierarchy still points there; Unity's Instantiate remaps such references to the
			// copy.
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				// localPosition and localRotation are kept, so the world position changes; Unity's
				// parent setter keeps the world position instead.
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetAsFirstSibling () {
			parentTransform.children.Remove (this);
			parentTransform.children.Insert (0, this);
		}

		/// <summary>Finds a child by a path such as "Panel/Distance", inactive ones too.</summary>
		public Transform Find (string path) {
			Transform found = this;
			foreach (string part in path.Split ('/')) {
				found = found.children.FirstOrDefault (child => child.gameObject.name == part);
				if (found == null) {
					return null;
				}
			}
			return found;
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate (Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			Rotate (new Vector3 (xAngle, yAngle, zAngle));
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public IEnumerator GetEnumerator () {
			return children.ToList ().GetEnumerator ();
		}
	}

	public class RectTransform : Transform {
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public static void print (object message) {
			Console.Error.WriteLine (message);
		}

		public void StartCoroutine (IEnumerator routine) {
			PlayerLoop.StartRoutine (this, routine, null);
		}

		/// <summary>A coroutine started by name can be stopped by name.</summary>
		public void StartCoroutine (string methodName) {
			PlayerLoop.StartRoutine (this, (IEnumerator)PlayerLoop.Invoke (this, methodName), methodName);
		}

		public void StopCoroutine (string methodName) {
			PlayerLoop.StopRoutine (this, methodName);
		}

		internal override Component CopyTo (GameObject owner) {
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo (owner);
			copy.awoken = copy.started = false;
			return copy;
		}
	}
}
