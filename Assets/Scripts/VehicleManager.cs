/*
 * Builds the first vehicle's stats, chosen page, color and wheel from PlayerPrefs in Awake,
 * writing default keys on the first run. On demand it pushes the stored color or wheel, or new
 * stats, onto the Vehicle tagged Player.
 */
using UnityEngine;

public class VehicleManager : MonoBehaviour {

    public Vehicle[] vehicles;


    public Transform colorsB;
    public Transform wheelsB;

    

    void Awake()
    {
        // Car0-----------------------------------------------------//

        vehicles[0].CarId = 0;
        // Each stat is a base value plus a saved bonus, and a missing bonus key reads 0, so speed
        // comes to 15.
        vehicles[0].Speed = 15 + PlayerPrefs.GetInt("Car0BonusSpeed"); // Car0Speed //
        vehicles[0].Steer = 10 + PlayerPrefs.GetInt("Car0BonusSteer"); // Car0Steer //
        vehicles[0].Brake = 10 + PlayerPrefs.GetInt("Car0BonusBrake"); // Car0Brake //

        vehicles[0].CarSt = Vehicle.CarState.Selected;

        vehicles[0].Price = 0;

        if (PlayerPrefs.HasKey("Car0Page") == false)
        {

            PlayerPrefs.SetInt("Car0Page", 0);
        }

        // Values outside 0 to 2 leave CarPg unchanged.
        switch(PlayerPrefs.GetInt("Car0Page"))
        {
            case 0:
                vehicles[0].CarPg = Vehicle.CarPage.onColorPage;
                break;
            case 1:
                vehicles[0].CarPg = Vehicle.CarPage.onWheelPage;
                break;
            case 2:
                vehicles[0].CarPg = Vehicle.CarPage.onUpgradePage;
                break;
        }

        if (PlayerPrefs.HasKey("Car0Color") == false)
        {

            PlayerPrefs.SetInt("Car0Color", 0);
        }
            
            // The saved index picks a child of ColorsPanel/Panel, so it must be below that panel's
            // child count.
            vehicles[0].Colors = colorsB.transform.Find("ColorsPanel/Panel").GetChild(PlayerPrefs.GetInt("Car0Color")).GetComponent<ColorPick>();
		// On every Awake, this passes the picked swatch's colorCode under the key Car0ColorCode.
		PlayerPrefsX.SetColor ("Car0ColorCode", colorsB.transform.Find("ColorsPanel/Panel").GetChild(PlayerPrefs.GetInt("Car0Color")).GetComponent<ColorPick>().colorCode);


        if(PlayerPrefs.HasKey("Car0Wheel") == false)
        {
            PlayerPrefs.SetInt("Car0Wheel", 0);
        }

        vehicles[0].Wheels = wheelsB.transform.Find("WheelsPanel/Panel").GetChild(PlayerPrefs.GetInt("Car0Wheel")).GetComponent<wheel>();
    }
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
         
	}

    public void SetCarColor() 
    {
		print (PlayerPrefs.GetInt ("currentCar"));
        // currentCar indexes vehicles, and a missing key reads 0, the entry that Awake fills.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Vehicle>().SetCarColor(vehicles[PlayerPrefs.GetInt("currentCar")].Colors);
    }

    public void SetCarWheel() {
        
        GameObject.FindGameObjectWithTag("Player").GetComponent<Vehicle>().SetCarWheel(vehicles[PlayerPrefs.GetInt("currentCar")].Wheels);

    }
    /// <summary>
    /// This overwrites the Player vehicle's stats directly and changes neither the vehicles array
    /// nor PlayerPrefs.
    /// </summary>
    public void SetCarUpgrade(int speed, int brake, int steer) {
        Vehicle car = GameObject.FindGameObjectWithTag("Player").GetComponent<Vehicle>();
        car.Speed = speed;
        car.Brake = brake;
        car.Steer = steer;
    }

}
