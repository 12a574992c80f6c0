using UnityEngine;

public class LoadingLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs a "NextLevel" object with CurrentLevel in the scene. The colour is set before the
		// load starts.
		Camera.main.backgroundColor = GameObject.Find("NextLevel").GetComponent<CurrentLevel>().camBg;
		Application.LoadLevel(GameObject.Find("NextLevel").GetComponent<CurrentLevel>().currentLevel);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
