/*
 * Cycles through a fixed list of camera objects, keeping one active at a time. Start turns all of
 * them off and shows the first, and each OnCameraClick moves to the next index, wrapping to zero
 * after the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour {


	public GameObject[] cameras;
	int currentCam;

	void Start () {

		foreach (GameObject cam in cameras) {
		
			cam.SetActive (false);
		}

		SwitchToPos (cameras [currentCam]);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnCameraClick() {
		
		if (currentCam < (cameras.Length - 1)) {

			currentCam++;

		} else {

			currentCam = 0;
		}

		SwitchToPos (cameras [currentCam]);

	}

	void SwitchToPos(GameObject pos) {

		pos.SetActive (true);

		foreach (GameObject cam in cameras) {

			if (cam != pos) {
				cam.SetActive (false);
			}

		}


	}
}
