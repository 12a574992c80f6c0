using UnityEngine;

/// <summary>
/// Keeps one persistent music source and syncs its volume with "musicVal", which defaults to 1.
/// </summary>
public class DontDestroy : MonoBehaviour {
    void Awake(){
		if (!PlayerPrefs.HasKey ("musicVal")) {
			PlayerPrefs.SetFloat ("musicVal", 1f);

		}
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("musicVal", 1f);
		if (GameObject.FindGameObjectsWithTag("MusicBox").Length != 1) {
			// A duplicate removes its whole GameObject, so only the first music source plays.
			Destroy (gameObject);
		} else {
			DontDestroyOnLoad (this);
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Read every frame so volume changes saved elsewhere take effect at once.
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("musicVal", 1f);
	}
}
