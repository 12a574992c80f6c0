// Stand-in for the Unity engine's services (written here, not Unity's code): PlayerPrefs kept in
// memory, level loading through SceneManager, input set by the host as a device would, quality
// levels, and Application.OpenURL, which opens nothing and records the address.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue) {
			object value;
			return prefs.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Application {
		/// <summary>The last address OpenURL was given.</summary>
		public static string openedURL;

		public static void LoadLevel (string name) { SceneManager.LoadScene (name); }
		public static void LoadLevel (int index) { SceneManager.LoadScene (index); }
		public static AsyncOperation LoadLevelAsync (string name) { return SceneManager.LoadSceneAsync (name); }
		public static void OpenURL (string url) { openedURL = url; }
	}

	public class AsyncOperation {
		public bool allowSceneActivation = true;
		public bool isDone;
		internal string sceneName;
	}

	public static class Input {
		public static Vector3 acceleration;
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string axisName) {
			float value;
			return axes.TryGetValue (axisName, out value) ? value : 0;
		}
	}

	public static class QualitySettings {
		static int level;

		public static void SetQualityLevel (int index) { level = index; }
		public static int GetQualityLevel () { return level; }
	}
}

namespace UnityEngine.SceneManagement {

	/// <summary>
	/// The host adds each scene's building code in build order. A load happens at the start of
	/// the next frame, once its operation allows activation, and drops every root object that
	/// DontDestroyOnLoad does not keep.
	/// </summary>
	public static class SceneManager {
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static List<AsyncOperation> loading = new List<AsyncOperation> ();
		public static string loadedScene;

		public static void AddScene (string name, Action build) {
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		public static void LoadScene (string name) { LoadSceneAsync (name); }
		public static void LoadScene (int buildIndex) { LoadSceneAsync (scenes[buildIndex].Key); }

		public static AsyncOperation LoadSceneAsync (string name) {
			AsyncOperation operation = new AsyncOperation { sceneName = name };
			loading.Add (operation);
			return operation;
		}

		internal static void ActivateLoadedScene () {
			AsyncOperation operation = loading.FirstOrDefault (op => op.allowSceneActivation);
			if (operation == null) {
				return;
			}
			loading.Remove (operation);
			foreach (GameObject go in GameObject.scene.Where (go => go.transform.parent == null && !go.kept).ToList ()) {
				Object.Destroy (go);
			}
			loadedScene = operation.sceneName;
			scenes.First (scene => scene.Key == operation.sceneName).Value ();
			operation.isDone = true;
		}

		internal static void Clear () {
			loading.Clear ();
			loadedScene = null;
		}
	}
}
