using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One upgrade button. Its price is kept per car under "Car{n}PriceForUpgrade{id}And{type}".
/// </summary>
public class Upgrade : MonoBehaviour {

	public enum UpgradeType { Brake, Steer, Speed }

	public int upgradeId;
	public UpgradeType type;
	public int price;

	/// <summary>
	/// The price set on the component, the first price of every car.
	/// </summary>
	int startPrice = -1;

	/// <summary>
	/// Takes the current car's price, saving the starting price first when the car has none yet,
	/// and shows it on the "Blue" overlay.
	/// </summary>
	public void RefreshUpgrades () {
		if (startPrice == -1) {
			startPrice = price;
		}
		string key = "Car" + PlayerPrefs.GetInt ("currentCar") + "PriceForUpgrade" + upgradeId + "And" + type.ToString ();
		if (!PlayerPrefs.HasKey (key)) {
			PlayerPrefs.SetInt (key, startPrice);
		}
		price = PlayerPrefs.GetInt (key);
		transform.Find ("Blue/Text").GetComponent<Text> ().text = price.ToString ();
	}
}
