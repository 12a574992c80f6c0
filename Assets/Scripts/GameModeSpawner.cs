/*
 * Instantiates two prefabs on Awake: one chosen by the stored "GameMode" value and one by
 * "SpawnMode". A missing key reads as 0, which gives oneWay and groundRandom; a value outside 0 to
 * 3 spawns nothing for that switch.
 */
using UnityEngine;

public class GameModeSpawner : MonoBehaviour {

	public GameObject oneWay;
	public GameObject twoWay;
	public GameObject groundRandom;
	public GameObject groundWater;
	public GameObject groundSand;

	void Awake () {

		switch (PlayerPrefs.GetInt ("GameMode")) {
		case 0:
			Spawn (oneWay);
			break;
		case 1:
			Spawn (twoWay);
			break;
		case 2:
			Spawn (oneWay);
			break;
		case 3:
			Spawn (oneWay);
			break;
		}

		switch (PlayerPrefs.GetInt ("SpawnMode")) {
		case 0:
			Spawn (groundRandom);
			break;
		case 1:
			Spawn (groundWater);
			break;
		case 2:
			Spawn (groundSand);
			break;
		case 3:
			Spawn (groundRandom);
			break;
		}
				
	}


	// Use this for initialization
	void Start () {

	}
	void Spawn(GameObject prefab){
		Instantiate (prefab);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
