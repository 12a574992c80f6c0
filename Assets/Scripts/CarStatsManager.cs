/*
 * Shows the current car's Brake, Steer and Speed from VehicleManager as text and slider values.
 * They are filled once at Start and again whenever SetSliderSettings is called, as after an
 * upgrade purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarStatsManager : MonoBehaviour {
    public VehicleManager carManager;
    // Use this for initialization
    void Start () {
		SetSliderSettings();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void SetSliderSettings(){
		// Children are found by fixed names, and values are read at each call, so the display
		// matches the car chosen at the last call.
		transform.Find("FRENVAL").gameObject.GetComponent<Text>().text = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Brake.ToString();
		transform.Find("MANEVRAVAL").gameObject.GetComponent<Text>().text = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Steer.ToString();
		transform.Find("HIZIVMEVAL").gameObject.GetComponent<Text>().text = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Speed.ToString();
		transform.Find("FRENSLIDER").gameObject.GetComponent<Slider>().value = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Brake;
		transform.Find("MANEVRASLIDER").gameObject.GetComponent<Slider>().value = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Steer;
		transform.Find("HIZIVMESLIDER").gameObject.GetComponent<Slider>().value = carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Speed;
	}
}
