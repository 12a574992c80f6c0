/*
 * Runs the car customization screen. At Start it wires each color, wheel and upgrade button to
 * setters that either apply an owned item or open the shared buy panel. Ownership lives in each
 * item's availableCarIds and is matched against the PlayerPrefs key currentCar; purchases save
 * that list with PlayerPrefsX under CarsForColor or CarsForWheel plus the item id. Buying deducts
 * totalMoney, refreshes the item, then CancelBuy closes the panel, while too little money turns
 * the same panel into an ad offer served by carPlaceManager. prevCol and prevTire hold the last
 * applied pick so its available flag can be cleared when another is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSettingsManager : MonoBehaviour {
    public GameObject tiresB, colorsB, upgradesB;
    public VehicleManager vehicleManager;
    public CarStatsManager carStatsManager;
    public CarPlaceManager carPlaceManager;
    public GameObject buyPanel, likePanel, winPanel;
    /// <summary>
    /// Last applied color; Start seeds it with the first entry of the colors panel before any pick
    /// is made.
    /// </summary>
    private ColorPick prevCol;
    private wheel prevTire;
    public Text totalMoney;

    void Awake() {
        // Runs in Awake so the money label is filled before any Start, and shows 0 when totalMoney
        // was never saved.
        RefreshTotalMoney ();
    }
    // Use this for initialization
    void Start () {
        prevCol = colorsB.transform.Find("ColorsPanel/Panel").GetChild(0).GetComponent<ColorPick>();
		prevTire = tiresB.transform.Find("WheelsPanel/Panel").GetChild(0).GetComponent<wheel>();
		// Textured cars take no paint, so the color panel is hidden, its tab button is disabled
		// and no color listeners are attached.
		if(vehicleManager.vehicles[PlayerPrefs.GetInt ("currentCar")].Textured){
			colorsB.transform.Find("ColorsPanel").gameObject.SetActive (false);
			colorsB.GetComponent<Button> ().interactable = false;
		}else{
			colorsB.transform.Find("ColorsPanel").gameObject.SetActive (true);
			colorsB.GetComponent<Button> ().interactable = true;
			foreach(Transform item in colorsB.transform.Find("ColorsPanel/Panel")){
				ColorPick col = item.gameObject.GetComponent<ColorPick>();
				// col is declared inside the loop, so each lambda captures its own entry rather
				// than the last one.
				item.GetComponent<Button>().onClick.AddListener(()=>SetCurrentVehicleColor(col));
				// Colors the current car does not own also wire their Blue price overlay to the
				// same setter, which routes the click to the buy prompt; this ownership check runs
				// once, at Start.
				if(System.Array.IndexOf(col.availableCarIds, PlayerPrefs.GetInt("currentCar")) == -1){
					item.Find("Blue").gameObject.GetComponent<Button>().onClick.AddListener(()=>SetCurrentVehicleColor(col));
				}
			}
		}
		foreach(Transform item in tiresB.transform.Find("WheelsPanel/Panel")){
			wheel tire = item.gameObject.GetComponent<wheel>();
			item.GetComponent<Button>().onClick.AddListener(()=>SetCurrentVehicleWheel(tire));
			if(System.Array.IndexOf(tire.availableCarIds, PlayerPrefs.GetInt("currentCar")) == -1){
				item.Find("Blue").gameObject.GetComponent<Button>().onClick.AddListener(()=>SetCurrentVehicleWheel(tire));
			}
		}
		// Upgrades wire both the entry and its Blue overlay without any check, since every upgrade
		// click leads to the buy prompt.
		foreach(Transform item in upgradesB.transform.Find("UpgradesPanel/Panel")){
			Upgrade upg = item.gameObject.GetComponent<Upgrade>();
			item.GetComponent<Button>().onClick.AddListener(()=>SetCurrentVehicleUpgrade(upg));
			item.Find("Blue").gameObject.GetComponent<Button>().onClick.AddListener(()=>SetCurrentVehicleUpgrade(upg));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void SetCurrentVehicleColor(ColorPick col){
		// Owned colors are applied and saved as CarNColor and CarNColorCode, N being the current
		// car index (e.g. Car3Color); unowned ones open the buy prompt instead.
		if(System.Array.IndexOf(col.availableCarIds, PlayerPrefs.GetInt("currentCar")) != -1){
			PlayerPrefs.SetInt("Car"+PlayerPrefs.GetInt("currentCar")+"Color", col.colorId);
			PlayerPrefsX.SetColor("Car"+PlayerPrefs.GetInt("currentCar")+"ColorCode", col.colorCode);
			prevCol.available = false;
			col.available = true;
			// A single object tagged ColorBorder marks the selection: it is moved under the chosen
			// entry, then found there by the name Border and centered, so its name must stay
			// Border.
			GameObject.FindGameObjectWithTag("ColorBorder").transform.parent = col.transform;
			col.transform.Find("Border").GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			// Colors is set on the vehicle entry before SetCarColor is called, and prevCol is
			// updated last so the next pick clears this one's flag.
			vehicleManager.vehicles[PlayerPrefs.GetInt("currentCar")].Colors = col;
			vehicleManager.SetCarColor ();
			prevCol = col;
		}else{
			PromptToBuyColor(col);
		}
	}
	private void SetCurrentVehicleWheel(wheel tire){
		// Same flow as the color setter, but only the wheel id is saved, under CarNWheel, and the
		// WheelBorder marker is moved.
		if(System.Array.IndexOf(tire.availableCarIds, PlayerPrefs.GetInt("currentCar")) != -1){
			PlayerPrefs.SetInt("Car"+PlayerPrefs.GetInt("currentCar")+"Wheel", tire.wheelId);
			prevTire.available = false;
			tire.available = true;
			GameObject.FindGameObjectWithTag("WheelBorder").transform.parent = tire.transform;
			tire.transform.Find("Border").GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			vehicleManager.vehicles[PlayerPrefs.GetInt("currentCar")].Wheels = tire;
			vehicleManager.SetCarWheel ();
			prevTire = tire;
		}else{
			PromptToBuyTire(tire);
		}
	}
	public void GoBack(){
		// DontDestroy removes any MusicBox that finds another one tagged the same, so destroying
		// this persistent one first keeps a MusicBox in the next scene from being treated as a
		// duplicate.
		Destroy (GameObject.FindGameObjectWithTag ("MusicBox"));
		Application.LoadLevel ("StartScene");
	}
	private void SetCurrentVehicleUpgrade(Upgrade up){
		// Upgrades keep no owned state here, so every click goes straight to the purchase prompt.
		PromptToBuyUpgrade(up);
	}
	private void RefreshTotalMoney(){
		totalMoney.text = PlayerPrefs.GetInt("totalMoney").ToString();
	}
	/// <summary>
	/// Each prompt adds its Yes and No listeners; CancelBuy clears both, so each prompt opens with
	/// just its own handlers.
	/// </summary>
	private void PromptToBuyColor(ColorPick col){
		buyPanel.SetActive (true);
		switch (PlayerPrefs.GetString ("lang")) {
		case "tr":
			buyPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = "BU RENGI " + col.price + " PARAYA AÇMAK İSTİYOR MUSUNUZ?";
			break;
		default:
			buyPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = "DO YOU WANT TO UNLOCK THIS COLOR FOR " + col.price+"?";
			break;
		}
		// The captured col ties the Yes click to this entry; BuyColor checks money at click time,
		// not when the prompt opens.
		buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(()=>BuyColor(col));
		buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.AddListener(()=>CancelBuy());
	}
	private void PromptToBuyTire(wheel tire){
		buyPanel.SetActive (true);
		switch (PlayerPrefs.GetString ("lang")) {
		case "tr":
			buyPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = "BU JANTI " + tire.price + " PARAYA AÇMAK İSTİYOR MUSUNUZ?";
			break;
		default:
			buyPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = "DO YOU WANT TO UNLOCK THIS TIRE FOR " + tire.price+"?";
			break;
		}
		buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(()=>BuyTire(tire));
		buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.AddListener(()=>CancelBuy());
	}
	private void PromptToBuyUpgrade(Upgrade up){
		buyPanel.SetActive (true);
		switch (PlayerPrefs.GetString ("lang")) {
		case "tr":
			buyPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = "BU YÜKSELTMEYİ " + up.price + " PARAYA AÇMAK İSTİYOR MUSUNUZ?";
			break;
		default:
			buyPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = "DO YOU WANT TO UNLOCK THIS UPGRADE FOR " + up.price+"?";
			break;
		}
		buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(()=>BuyUpgrade(up));
		buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.AddListener(()=>CancelBuy());
	}
	private void BuyColor(ColorPick col){
		// Equal money suffices: 100 money buys a color priced 100 and leaves 0.
		if(PlayerPrefs.GetInt("totalMoney") >= col.price){
			// The car id goes into the first -1 slot, e.g. [2, -1, -1, ...] with currentCar 5
			// becomes [2, 5, -1, ...]; the array is then saved under the same key ColorPick loads.
			for (int i = 0; i < col.availableCarIds.Length; i++) {
				if(col.availableCarIds[i] == -1){
					col.availableCarIds [i] = PlayerPrefs.GetInt ("currentCar");
					break;
				}
			}
			PlayerPrefsX.SetIntArray ("CarsForColor" + col.colorId, col.availableCarIds);
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") - col.price);
			// RefreshColor hides the Blue price overlay now that the current car is listed.
			col.RefreshColor();
			CancelBuy();
		}else{
			// With too little money the panel stays open and is reused as an ad offer.
			switch (PlayerPrefs.GetString ("lang")) {
			case "tr":
				PromptToAdClick("BU BOYAYI AÇTIRMAK İÇİN YETERLİ MİKTARDA PARA YOK. SPONSOR VİDEOYU İZLEYEREK 250 PARA KAZANMAK İSTER MİSİNİZ?");
				break;
			default:
				PromptToAdClick("YOU DO NOT HAVE ENOUGH MONEY TO UNLOCK THIS COLOR. WOULD YOU LIKE TO WATCH A SPONSORED VIDEO AND WIN 250 MONEY?");
				break;
			}
		}
	}
	private void PromptToAdClick(string text){
		// Only Yes is cleared here, which replaces the purchase action with the ad request.
		buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		buyPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = text;
		buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(()=>ShowVideoAds());
		buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.AddListener(()=>CancelBuy());
	}
	/// <summary>
	/// The video's reward is paid by CarPlaceManager, which the video SDK reports to.
	/// </summary>
	private void ShowVideoAds(){
		carPlaceManager.ShowVideoAds ();
	}
	private void BuyUpgrade(Upgrade up){
		if(up.price <= PlayerPrefs.GetInt("totalMoney")){
			// Each purchase adds 5 points to one stat, both on the in-memory vehicle and to a
			// running CarNBonusX key, e.g. Car2BonusSpeed 10 becomes 15.
			int val = 5;
			switch(up.type){
			case Upgrade.UpgradeType.Brake:
				vehicleManager.vehicles[PlayerPrefs.GetInt("currentCar")].Brake+=val;
				PlayerPrefs.SetInt("Car"+PlayerPrefs.GetInt("currentCar")+"BonusBrake", PlayerPrefs.GetInt("Car"+PlayerPrefs.GetInt("currentCar")+"BonusBrake")+val);
				break;
			case Upgrade.UpgradeType.Steer:
				vehicleManager.vehicles[PlayerPrefs.GetInt("currentCar")].Steer+=val;
				PlayerPrefs.SetInt("Car"+PlayerPrefs.GetInt("currentCar")+"BonusSteer", PlayerPrefs.GetInt("Car"+PlayerPrefs.GetInt("currentCar")+"BonusSteer")+val);
				break;
			case Upgrade.UpgradeType.Speed:
				vehicleManager.vehicles[PlayerPrefs.GetInt("currentCar")].Speed+=val;
				PlayerPrefs.SetInt("Car"+PlayerPrefs.GetInt("currentCar")+"BonusSpeed", PlayerPrefs.GetInt("Car"+PlayerPrefs.GetInt("currentCar")+"BonusSpeed")+val);
				break;
			}
			string priceKey = "Car" + PlayerPrefs.GetInt ("currentCar") + "PriceForUpgrade" + up.upgradeId + "And" + up.type.ToString ();
			// The stats labels and sliders are redrawn, and the new Speed, Brake and Steer values
			// are sent to the vehicle, only after the bonus has been applied.
			carStatsManager.SetSliderSettings ();
			vehicleManager.SetCarUpgrade (vehicleManager.vehicles [PlayerPrefs.GetInt ("currentCar")].Speed, vehicleManager.vehicles [PlayerPrefs.GetInt ("currentCar")].Brake, vehicleManager.vehicles [PlayerPrefs.GetInt ("currentCar")].Steer);
			// The value stored under priceKey doubles with each purchase, e.g. 200 becomes 400,
			// while this purchase is charged up.price.
			PlayerPrefs.SetInt (priceKey, PlayerPrefs.GetInt(priceKey)*2);
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") - up.price);
			up.RefreshUpgrades ();
			CancelBuy ();
		}else{
			switch (PlayerPrefs.GetString ("lang")) {
			case "tr":
				PromptToAdClick("BU YÜKSELTMEYİ AÇTIRMAK İÇİN YETERLİ MİKTARDA PARA YOK. SPONSOR VİDEOYU İZLEYEREK 250 PARA KAZANMAK İSTER MİSİNİZ?");
				break;
			default:
				PromptToAdClick("YOU DO NOT HAVE ENOUGH MONEY TO UNLOCK THIS UPGRADE. WOULD YOU LIKE TO WATCH A SPONSORED VIDEO AND WIN 250 MONEY?");
				break;
			}
		}
	}
	/// <summary>
	/// Closes the panel and reloads the money label. YesBtn and NoBtn listeners are cleared.
	/// </summary>
	private void CancelBuy(){
		RefreshTotalMoney ();
		buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		buyPanel.SetActive (false);
	}
	private void BuyTire(wheel tire){
		// Mirrors BuyColor, but saves the car list under CarsForWheel plus the wheel id.
		if(tire.price <= PlayerPrefs.GetInt("totalMoney")){
			for (int i = 0; i < tire.availableCarIds.Length; i++) {
				if(tire.availableCarIds[i] == -1){
					tire.availableCarIds [i] = PlayerPrefs.GetInt ("currentCar");
					break;
				}
			}
			PlayerPrefsX.SetIntArray ("CarsForWheel" + tire.wheelId, tire.availableCarIds);
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") - tire.price);
			tire.RefreshWheel();
			CancelBuy();
		}else{
			switch (PlayerPrefs.GetString ("lang")) {
			case "tr":
				PromptToAdClick("BU JANTI AÇTIRMAK İÇİN YETERLİ MİKTARDA PARA YOK. SPONSOR VİDEOYU İZLEYEREK 250 PARA KAZANMAK İSTER MİSİNİZ?");
				break;
			default:
				PromptToAdClick("YOU DO NOT HAVE ENOUGH MONEY TO UNLOCK THIS PART. WOULD YOU LIKE TO WATCH A SPONSORED VIDEO AND WIN 250 MONEY?");
				break;
			}
		}
	}
	private void SetCarInfo(){
		// Reapplies the vehicle's stored color and wheel through the setters, so an unowned item
		// opens the buy prompt instead of being applied.
		SetCurrentVehicleColor(vehicleManager.vehicles[PlayerPrefs.GetInt("currentCar")].Colors);
		SetCurrentVehicleWheel(vehicleManager.vehicles[PlayerPrefs.GetInt("currentCar")].Wheels);
	}
	/// <summary>
	/// Each call leaves YesBtn with one listener, which only hides the panel.
	/// </summary>
	private void ShowWinPanel(string text){
		winPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = text;
		winPanel.SetActive (true);
		winPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.RemoveAllListeners ();
		winPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.AddListener (()=>{
			winPanel.SetActive (false);
		});
	}
	public void GetMoneyClick(){
		// The panel is shown here first, because PromptToAdClick only sets its text and listeners.
		buyPanel.SetActive (true);
		switch (PlayerPrefs.GetString ("lang")) {
		case "tr":
			PromptToAdClick ("SPONSOR VİDEOYU İZLEYEREK 250 PARA KAZANMAK İÇİN LÜTFEN \"EVET\" SEÇENEĞİNE DOKUNUN.");
			break;
		default:
			PromptToAdClick ("TO WIN 250 MONEY BY WATCHING THE VIDEO, PLEASE TOUCH \"YES\".");
			break;
		}
	}
	public void FreebiesClick(){
		likePanel.SetActive (true);
	}
	public void CancelLike(){
		likePanel.SetActive (false);
	}
}
