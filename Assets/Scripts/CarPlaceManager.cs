/*
 * Drives a car-selection screen that shows one child model of the "Cylinder" object at a time,
 * lets the player step through them, and switches the shown car between colour, wheel and upgrade
 * pages. The shown index is kept both in currentCar and in the PlayerPrefs key "currentCar", and
 * most helpers read it back from PlayerPrefs, so it must be written there before they run. A car
 * counts as owned when its vehicle entry has Price 0. A locked car gets a buy prompt: Yes either
 * buys it out of "totalMoney" or, if money is short, offers a video whose reward arrives through
 * OnVideoFinished. The buy and win panels reuse their Yes and No buttons, so each prompt replaces
 * the listeners it needs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPlaceManager : MonoBehaviour {
    /// <summary>
    /// Parent whose children are the car models, indexed the same way as carManager.vehicles; it is
    /// found by name in Start.
    /// </summary>
    GameObject cars;
    public GameObject carPricePanel, buyPanel, winPanel;
    /// <summary>
    /// currentCar is the shown index, and prevCarId is the model that ShowCar hides next.
    /// </summary>
    int currentCar, prevCarId;
    public GameObject left, right;
    public float rotationSpeed = 2;
    public Transform colors;
    public Transform wheels;
    public Transform upgrades;
    /// <summary>
    /// Hold the colour and wheel entries last matched by SetDefaultColors and SetDefaultWheels,
    /// under which the selection borders are placed.
    /// </summary>
    Transform tempCol;
    Transform tempTire;

    public VehicleManager carManager;
    public CarStatsManager carStatsManager;

    /// <summary>
    /// True while the shown car is owned; CancelBuy and ActivatePricePanel use it to decide whether
    /// the price panel is shown.
    /// </summary>
    bool carBought;
    string zoneId = "YOUR_AD_ZONE_ID";
    /// <summary>
    /// On first run both keys start at 0. On every load the shown car resets to the selected one,
    /// so a locked car the player browsed to is not restored.
    /// </summary>
    void Awake() {

        if (!PlayerPrefs.HasKey("currentCar")) {
            PlayerPrefs.SetInt("currentCar", 0);
            PlayerPrefs.SetInt("selectedCar", 0);

        }

        prevCarId = PlayerPrefs.GetInt("selectedCar");

        currentCar = PlayerPrefs.GetInt("selectedCar");

        PlayerPrefs.SetInt("currentCar", currentCar);

        // The reward callback is hooked here, before any video can be requested.
        AdColony.OnVideoFinished = OnVideoFinished;
    }

    /// <summary>
    /// When ad_shown is false nothing changes and the prompt stays open.
    /// </summary>
    void OnVideoFinished(bool ad_shown) {
        if (ad_shown) {
            // For example, 100 money becomes 350. CancelBuy then refreshes the label and closes
            // the buy panel.
            PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney")+250);
            CancelBuy();
            switch (PlayerPrefs.GetString("lang")) {
                case "tr":
                    ShowWinPanel("TEBRİKLER, 250 PARA KAZANDINIZ.");
                    break;
                default:
                    ShowWinPanel("CONGRATULATIONS, YOU WON 250 MONEY.");
                    break;
            }
        }
    }
    // Use this for initialization
    void Start() {
        cars = GameObject.Find("Cylinder");

        // Only the selected child is activated here; the other models keep their state from the
        // scene.
        cars.transform.GetChild(PlayerPrefs.GetInt("selectedCar")).gameObject.SetActive(true);
        // The selected car is always one the player owns.
        carBought = true;

        OpenCarPages();
    }

    /// <summary>
    /// Opens the shown car's pages from the colours page and refreshes them and its stats.
    /// </summary>
    void OpenCarPages() {
        OpenColorsPage();

        // Textured cars have no colour choice, so their colours page is hidden, its tab is
        // disabled, and the upgrades page replaces the colours page opened just above.
        if (!carManager.vehicles[currentCar].Textured) {
            SetDefaultColors();
        }
        else {
            OpenUpgradesPage();
            colors.parent.gameObject.SetActive(false);
            colors.parent.parent.gameObject.GetComponent<Button>().interactable = false;

        }

        SetDefaultWheels();

        carStatsManager.SetSliderSettings();
        
    }

    // Update is called once per frame
    void Update() {
        // For example, with 5 cars, index 0 disables Left, index 4 disables Right, and indices 1
        // to 3 enable both.
        if (PlayerPrefs.GetInt("currentCar") == 0) {
            left.GetComponent<Button>().interactable = false;
        }
        else if (PlayerPrefs.GetInt("currentCar") == cars.transform.childCount - 1) {
            right.GetComponent<Button>().interactable = false;
        }
        else {
            left.GetComponent<Button>().interactable = true;
            right.GetComponent<Button>().interactable = true;
        }
    }

    public void OnRightClick() {
        // The index is not range-checked here; the ends are guarded by Update making the buttons
        // non-interactable.
        ShowCar(currentCar + 1);
    }

    public void OnLeftClick() {
        ShowCar(currentCar - 1);
    }

    /// <summary>
    /// Swaps the shown model under "Cylinder". An owned car gets its tabs, pages and stats as after
    /// BuyCar; a locked one hides the tabs, disables play and is offered for its price.
    /// </summary>
    void ShowCar(int carId) {
        // The old index is saved before currentCar is overwritten, so the previous model can be
        // hidden. PlayerPrefs is then updated before the helpers that read it run.
        prevCarId = currentCar;
        currentCar = carId;
        PlayerPrefs.SetInt("currentCar", currentCar);
        cars.transform.GetChild(prevCarId).gameObject.SetActive(false);
        cars.transform.GetChild(currentCar).gameObject.SetActive(true);

        // BuyCar sets Price to 0, so a bought car passes this test on later visits.
        carBought = carManager.vehicles[currentCar].Price == 0;
        colors.parent.parent.gameObject.SetActive(carBought);
        wheels.parent.parent.gameObject.SetActive(carBought);
        upgrades.parent.parent.gameObject.SetActive(carBought);
        GameObject.FindGameObjectWithTag("PlayBtn").GetComponent<Button>().interactable = carBought;

        if (carBought) {
            // carBought is already true here, so CancelBuy closes any open prompt and hides the
            // price panel.
            CancelBuy();
            SetDefaultUpgrades();
            OpenCarPages();
        }
        else {
            // A locked car shows only its stats; its pages stay closed.
            carStatsManager.SetSliderSettings();
            switch (PlayerPrefs.GetString("lang")) {
                case "tr":
                    // Only "tr" gets Turkish; any other or unset language falls back to English.
                    // For example, a price of 500 reads "DO YOU WANT TO UNLOCK THIS CAR FOR 500?".
                    PromptToBuyCar("BU ARACI " + carManager.vehicles[currentCar].Price + " PARAYA AÇMAK İSTİYOR MUSUNUZ?");
                    break;
                default:
                    PromptToBuyCar("DO YOU WANT TO UNLOCK THIS CAR FOR " + carManager.vehicles[currentCar].Price + "?");
                    break;
            }
        }
    }

    void PromptToBuyCar(string text) {
        carPricePanel.SetActive(false);

        buyPanel.SetActive(true);

        buyPanel.transform.Find("Image/Text").GetComponent<Text>().text = text;

        // These listeners stay attached until CancelBuy clears both buttons, or until
        // PromptToAdClick clears Yes.
        buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(delegate { BuyCar(); });

        buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.AddListener(delegate { CancelBuy(); });

    }

    void BuyCar() {
        // Equal amounts are enough: a price of 500 with 500 money leaves 0.
        if (carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price <= PlayerPrefs.GetInt("totalMoney") ) {
            // The stored per-car price and the in-memory Price are both set to 0, so ownership
            // persists and ShowCar treats the car as owned.
            PlayerPrefs.SetInt("Car" + PlayerPrefs.GetInt("currentCar") + "Price", 0);
            PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price);
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Price = 0;
            // The bought car becomes the selected one, so Awake shows it on the next load.
            PlayerPrefs.SetInt("selectedCar", currentCar);

            colors.parent.parent.gameObject.SetActive(true);
            wheels.parent.parent.gameObject.SetActive(true);
            upgrades.parent.parent.gameObject.SetActive(true);
            GameObject.FindGameObjectWithTag("PlayBtn").GetComponent<Button>().interactable = true;

            SetDefaultWheels();
            SetDefaultUpgrades();

            // The colours tab is re-enabled only for non-textured cars. For textured ones the page
            // is hidden, as in OpenCarPages.
            if (!carManager.vehicles[currentCar].Textured) {
                colors.parent.parent.gameObject.GetComponent<Button>().interactable = true;
                SetDefaultColors();
            }
            else {
                colors.parent.gameObject.SetActive(false);
                colors.parent.parent.gameObject.GetComponent<Button>().interactable = false;
            }

            // carBought is set before CancelBuy so that the price panel gets hidden.
            carBought = true;
            CancelBuy();

            switch (PlayerPrefs.GetString("lang")) {
                case "tr":
                    ShowWinPanel("TEBRİKLER, ARABAYI AÇTINIZ.");
                    break;
                default:
                    ShowWinPanel("CONGRATULATIONS, YOU UNLOCKED THE CAR.");
                    break;
            }
        }
        else {
            // The buy panel stays open. Yes is rewired to the video, while No keeps CancelBuy.
            switch (PlayerPrefs.GetString("lang")) {
                case "tr":
                    PromptToAdClick("BU ARACI AÇTIRMAK İÇİN YETERLİ MİKTARDA PARA YOK. SPONSOR VİDEOYU İZLEYEREK 250 PARA KAZANMAK İSTER MİSİNİZ?");
                    break;
                default:
                    PromptToAdClick("YOU DO NOT HAVE ENOUGH MONEY TO UNLOCK THIS CAR. WOULD YOU LIKE TO WATCH A SPONSORED VIDEO AND WIN 250 MONEY?");
                    break;
            }

        }
    }

    void PromptToAdClick(string text) {
        // Yes is cleared first so that pressing it again does not retry the purchase.
        buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.RemoveAllListeners();

        buyPanel.transform.Find("Image/Text").GetComponent<Text>().text = text;

        buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(delegate { ShowVideoAds(); });
    }

    public void ShowVideoAds() {
        // The outcome arrives through OnVideoFinished, which Awake hooked up.
        AdColony.ShowVideoAd(zoneId);
    }

    void CancelBuy() {
        // CancelBuy also runs after a purchase or a reward, so the money label is refreshed here.
        RefreshTotalMoney();

        // All Yes and No listeners are dropped, so the next prompt attaches its own actions without
        // the old ones.
        buyPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        buyPanel.transform.Find("NoBtn").GetComponent<Button>().onClick.RemoveAllListeners();

        buyPanel.SetActive(false);

        // The price panel is shown only while the shown car is locked.
        if (carBought == false) {
            carPricePanel.SetActive(true);
        }
        else {
            carPricePanel.SetActive(false);
        }
    }

    void ShowWinPanel(string text) {
        winPanel.transform.Find("Image/Text").GetComponent<Text>().text = text;

        winPanel.SetActive(true);

        // The Yes listener is replaced each time, so a single handler closes the panel.
        winPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        winPanel.transform.Find("YesBtn").GetComponent<Button>().onClick.AddListener(delegate { ActivatePricePanel(); });
    }
    void ActivatePricePanel() {
        // Closing the win panel restores the price panel when the shown car is still locked, for
        // example after a video reward.
        if (carBought == false) {
            carPricePanel.SetActive(true);
        }
        else {
            carPricePanel.SetActive(false);
        }
        winPanel.SetActive(false);
    }
    void RefreshTotalMoney() {
        GameObject.Find("TotalMoney").GetComponent<Text>().text = PlayerPrefs.GetInt("totalMoney").ToString();
    }
    public void SetDefaultColors() {
        // FindGameObjectWithTag returns only active objects, so nothing happens while the colour
        // border is inactive.
        if (GameObject.FindGameObjectWithTag("ColorBorder") != null) {

            // Finds the swatch whose colorId matches the car's stored colour.
            foreach (Transform it in colors) {
                if (it.gameObject.GetComponent<ColorPick>().colorId 
                    == carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Colors.colorId) {
                    
                    tempCol = it;
                    break;
                }
            }

            // Setting parent keeps the border's world position, so the child named Border is
            // zeroed afterwards to sit on the swatch.
            GameObject.FindGameObjectWithTag("ColorBorder").transform.parent = tempCol;
            tempCol.Find("Border").localPosition = new Vector3(0, 0, 0);

            // The matched swatch is stored and applied to the car, then each swatch refreshes its
            // own look.
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Colors = tempCol.GetComponent<ColorPick>();
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].SetCarColor(tempCol.GetComponent<ColorPick>());
            
            foreach (Transform it in colors) {
                it.gameObject.GetComponent<ColorPick>().RefreshColor();
            }
        }
    }
    void SetDefaultWheels() {
        // Follows the same steps as SetDefaultColors, using wheel entries and the "WheelBorder"
        // tag.
        if (GameObject.FindGameObjectWithTag("WheelBorder") != null) {

            foreach (Transform it in wheels) {
                if (it.gameObject.GetComponent<wheel>().wheelId 
                    == carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Wheels.wheelId) {
                    
                    tempTire = it;
                    break;
                }
            }

            GameObject.FindGameObjectWithTag("WheelBorder").transform.parent = tempTire;
            tempTire.Find("Border").localPosition = new Vector3(0, 0, 0);

            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].Wheels = tempTire.GetComponent<wheel>();
            carManager.vehicles[PlayerPrefs.GetInt("currentCar")].SetCarWheel(tempTire.GetComponent<wheel>());

            foreach (Transform it in wheels) {
                it.gameObject.GetComponent<wheel>().RefreshWheel();
            }


        }
    }
    void SetDefaultUpgrades() {
        // Upgrades have no selection border; each entry refreshes itself.
        foreach (Transform it in upgrades) {
            it.gameObject.GetComponent<Upgrade>().RefreshUpgrades();
        }
    }
    public void OnStartClick() {
        if (GameObject.FindGameObjectWithTag("MusicBox") != null) {
            // The music object is removed before leaving the scene.
            Destroy(GameObject.FindGameObjectWithTag("MusicBox"));
        }

        PlayerPrefs.SetInt("selectedCar", currentCar);

        // The int Random.Range excludes its upper bound, so this loads one of scene indices 2 to
        // 6.
        Application.LoadLevel(Random.Range(2,7));
    }

    public void OnTiresClick() {
        // The page is saved per car as 0 for colours, 1 for wheels and 2 for upgrades, and the
        // same page is mirrored in the vehicle's CarPg.
        PlayerPrefs.SetInt("Car" + PlayerPrefs.GetInt("currentCar") + "Page", 1); //wheel
        
        OpenTiresPage();

        carManager.vehicles[PlayerPrefs.GetInt("currentCar")].CarPg = Vehicle.CarPage.onWheelPage;
        
        SetDefaultWheels();
        carStatsManager.SetSliderSettings();
    }

    public void OnColorsClick() {
        PlayerPrefs.SetInt("Car" + PlayerPrefs.GetInt("currentCar") + "Page", 0); //colors

        OpenColorsPage();
        carManager.vehicles[PlayerPrefs.GetInt("currentCar")].CarPg = Vehicle.CarPage.onColorPage;
        SetDefaultColors();
        carStatsManager.SetSliderSettings();

    }

    public void OnUpgradesClick() {
        PlayerPrefs.SetInt("Car" + PlayerPrefs.GetInt("currentCar") + "Page", 2); //upgrades

        OpenUpgradesPage();

        carManager.vehicles[PlayerPrefs.GetInt("currentCar")].CarPg = Vehicle.CarPage.onUpgradePage;
        print("Current car is " + PlayerPrefs.GetInt("currentCar"));
        SetDefaultUpgrades();
        carStatsManager.SetSliderSettings();
    }

    void OpenTiresPage() {
        // Each page's parent is its panel and its grandparent is its tab button. The open page's
        // tab is made non-interactable.
        wheels.parent.gameObject.SetActive(true);
        colors.parent.gameObject.SetActive(false);
        upgrades.parent.gameObject.SetActive(false);
        wheels.parent.parent.GetComponent<Button>().interactable = false;
        // The colours tab is enabled only for non-textured cars, which keeps it disabled for
        // textured ones.
        if (!carManager.vehicles[currentCar].Textured) {
            colors.parent.parent.GetComponent<Button>().interactable = true;
        }
        upgrades.parent.parent.GetComponent<Button>().interactable = true;
    }
    void OpenColorsPage() {
        wheels.parent.gameObject.SetActive(false);
        colors.parent.gameObject.SetActive(true);
        upgrades.parent.gameObject.SetActive(false);
        wheels.parent.parent.GetComponent<Button>().interactable = true;
        colors.parent.parent.GetComponent<Button>().interactable = false;
        upgrades.parent.parent.GetComponent<Button>().interactable = true;
    }
    void OpenUpgradesPage() {
        wheels.parent.gameObject.SetActive(false);
        colors.parent.gameObject.SetActive(false);
        upgrades.parent.gameObject.SetActive(true);
        wheels.parent.parent.GetComponent<Button>().interactable = true;
        if (!carManager.vehicles[currentCar].Textured) {
            colors.parent.parent.GetComponent<Button>().interactable = true;
        }
        upgrades.parent.parent.GetComponent<Button>().interactable = false;
    }
}
