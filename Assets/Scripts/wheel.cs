using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One wheel swatch, as ColorPick is one colour swatch. Ownership is the list of car ids in
/// availableCarIds.
/// </summary>
public class wheel : MonoBehaviour {
	public int wheelId;
	public int price;
	public bool available;
	public int[] availableCarIds;
	// Use this for initialization
	void Start () {
		// Wheel 0, every car's default, keeps the availableCarIds set on the component; higher ids
		// load theirs from prefs, or create nine free -1 slots on first run.
		if (wheelId > 0) {
			if (PlayerPrefsX.GetIntArray ("CarsForWheel" + wheelId, -1, 9) == null) {
				PlayerPrefsX.SetIntArray ("CarsForWheel" + wheelId, new int[]{ -1, -1, -1, -1, -1, -1, -1, -1, -1 });
				availableCarIds = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1 };
			} else {
				availableCarIds = PlayerPrefsX.GetIntArray ("CarsForWheel" + wheelId);
			}
		}
		RefreshWheel ();
	}

	/// <summary>
	/// Shows the "Blue" overlay with the price while the current car does not own the wheel.
	/// </summary>
	public void RefreshWheel(){
		if (System.Array.IndexOf (availableCarIds, PlayerPrefs.GetInt ("currentCar")) == -1) {
			transform.Find ("Blue").gameObject.SetActive (true);
			transform.Find ("Blue/Text").GetComponent <Text>().text = price.ToString ();
		} else {
			transform.Find ("Blue").gameObject.SetActive (false);
		}
	}
}
