using UnityEngine;

public class GameModeSpawner : MonoBehaviour {

	public GameObject oneWay;
	public GameObject twoWay;
	public GameObject groundRandom;
	public GameObject groundWater;
	public GameObject groundSand;

	/// <summary>
	/// Unset keys read as 0, giving oneWay traffic and groundRandom terrain. Values outside 0 to 3
	/// spawn nothing from that switch.
	/// </summary>
	void Awake () {

		switch (PlayerPrefs.GetInt ("GameMode")) {
		case 0:
			SpawnVehicles (oneWay);
			break;
		case 1:
			SpawnVehicles (twoWay);
			break;
		// Modes 2 and 3 reuse the one-way traffic prefab.
		case 2:
			SpawnVehicles (oneWay);
			break;
		case 3:
			SpawnVehicles (oneWay);
			break;
		}

		switch (PlayerPrefs.GetInt ("SpawnMode")) {
		case 0:
			SpawnVehicles (groundRandom);
			break;
		case 1:
			SpawnVehicles (groundWater);
			break;
		case 2:
			SpawnVehicles (groundSand);
			break;
		case 3:
			SpawnVehicles (groundRandom);
			break;
		}
				
	}


	// Use this for initialization
	void Start () {

	}
	void SpawnVehicles(GameObject MODE){
		Instantiate (MODE);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
