using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs and the scene are shared, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts with empty PlayerPrefs in the example's scenes.</summary>
public abstract class SceneTest {

	protected SceneTest () {
		PlayerPrefs.DeleteAll ();
		PlayerLoop.Clear ();
		Input.acceleration = new Vector3 ();
		Input.axes.Clear ();
		AdColony.videoWatched = false;
	}

	protected static GameObject Get (string path) {
		return Scenes.Get (path);
	}

	protected static string Text (string path) {
		return Get (path).GetComponent<Text> ().text;
	}

	protected static bool Shown (string path) {
		return Get (path).activeInHierarchy;
	}

	protected static void Tap (string path) {
		Scenes.Tap (path);
	}

	protected static void Run (float seconds) {
		PlayerLoop.Run (seconds);
	}

	protected static string Scene {
		get { return SceneManager.loadedScene; }
	}
}
