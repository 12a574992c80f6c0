/*
 * Holds one paint option's id, color, price and the list of car ids that own it. It loads that
 * list from PlayerPrefsX and shows a price overlay when the current car is not in it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPick : MonoBehaviour {
    public int colorId;
    public Color colorCode;
    public int price;
    public bool available;
    public int[] availableCarIds;
    // Use this for initialization
    void Start () {
		// Ids 0 to 2 skip saved data and keep the list set in the inspector.
		if (colorId > 2) {
			if (PlayerPrefsX.GetIntArray ("CarsForColor" + colorId, -1, 9) == null) {
				// A missing list is saved and used as nine -1 slots, each an empty place that
				// BuyColor can fill.
				PlayerPrefsX.SetIntArray ("CarsForColor" + colorId, new int[]{ -1, -1, -1, -1, -1, -1, -1, -1, -1 });
				availableCarIds = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1 };
			} else {
				availableCarIds = PlayerPrefsX.GetIntArray ("CarsForColor" + colorId);
			}
		}
		RefreshColor ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void RefreshColor(){
		// Only entries with a Blue/Text child get the price overlay.
		if (transform.Find ("Blue/Text")) {
			if (System.Array.IndexOf (availableCarIds, PlayerPrefs.GetInt ("currentCar")) == -1) {
				transform.Find ("Blue").gameObject.SetActive (true);
				transform.Find ("Blue/Text").GetComponent <Text>().text = price.ToString ();
			} else {
				transform.Find ("Blue").gameObject.SetActive (false);
			}
		}
	}
}
