using UnityEngine;

/// <summary>
/// One car model under "Cylinder": its stats, price, garage page and picked colour and wheel. A
/// saved "Car{n}Price" replaces the price set on the component, so a bought car stays bought.
/// </summary>
public class Vehicle : MonoBehaviour {

	public enum CarState { Selected }

	public enum CarPage { onColorPage, onWheelPage, onUpgradePage }

	public int CarId;
	public int Speed;
	public int Steer;
	public int Brake;
	public CarState CarSt;
	public int Price;
	public CarPage CarPg;
	public ColorPick Colors;
	public wheel Wheels;
	public bool Textured;

	void Awake () {
		if (PlayerPrefs.HasKey ("Car" + CarId + "Price")) {
			Price = PlayerPrefs.GetInt ("Car" + CarId + "Price");
		}
	}

	/// <summary>
	/// Keeps the pick and paints the body's material named "Color" with it, as CarControlScript
	/// paints the race car.
	/// </summary>
	public void SetCarColor (ColorPick col) {
		Colors = col;
		foreach (Material mat in GetComponent<Renderer> ().sharedMaterials) {
			if (mat.name == "Color") {
				mat.SetColor ("_Color", col.colorCode);
			}
		}
	}

	public void SetCarWheel (wheel tire) {
		Wheels = tire;
	}
}
