using UnityEngine;

/// <summary>
/// Survives scene loads so the level name and camera background carry into the next scene.
/// </summary>
public class CurrentLevel : MonoBehaviour {
    public string currentLevel;
    public Color camBg = Color.white;
    void Awake(){
		DontDestroyOnLoad (this);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
