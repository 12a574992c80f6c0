/*
 * Drives the garage (CarSelect) scene through its buttons and checks what it shows and what it
 * saves to PlayerPrefs. The shared SceneTest helpers open scenes, tap buttons, advance frames and
 * read texts. Helpers here read button state, the car's paint colour and the three stat labels.
 * Each fact sets any starting money or bonus before opening the scene, because the scene reads
 * those values when it loads. Several facts reopen the scene to prove that choices survive a new
 * visit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : SceneTest {

	/// <summary>
	/// Path prefixes of the three tab pages, so item paths such as Colors + "Color1" name a swatch
	/// inside the colours page.
	/// </summary>
	const string Colors = "Canvas/ColorsBtn/ColorsPanel/Panel/";
	const string Wheels = "Canvas/WheelsBtn/WheelsPanel/Panel/";
	const string Upgrades = "Canvas/UpgradesBtn/UpgradesPanel/Panel/";

	/// <summary>
	/// Reads the Button's interactable flag. Checks for disabled arrows, the play button and greyed
	/// freebies all use it.
	/// </summary>
	static bool Interactable (string path) {
		return Get (path).GetComponent<Button> ().interactable;
	}

	/// <summary>
	/// The paint is checked on the second shared material (index 1) of the car under Cylinder. Its
	/// _Color entry is returned boxed so it can be compared with a Color directly.
	/// </summary>
	static object Paint (int car) {
		return Get ("Cylinder/Car" + car).GetComponent<Renderer> ().sharedMaterials[1].properties["_Color"];
	}

	/// <summary>
	/// The three values are returned in a fixed order: FRENVAL, MANEVRAVAL, HIZIVMEVAL. Expected
	/// arrays such as {"10","10","20"} follow that same order.
	/// </summary>
	static string[] Stats () {
		return new[] { Text ("Canvas/Stats/FRENVAL"), Text ("Canvas/Stats/MANEVRAVAL"), Text ("Canvas/Stats/HIZIVMEVAL") };
	}

	[Fact]
	public void ShowsTheSelectedCarWithItsColourMoneyAndStats () {
		// Both prefs must be set before Scenes.Open, since the garage reads money and bonuses when
		// it loads.
		PlayerPrefs.SetInt ("totalMoney", 700);
		PlayerPrefs.SetInt ("Car0BonusSpeed", 5);
		Scenes.Open ("CarSelect");
		Assert.True (Shown ("Cylinder/Car0"));
		Assert.False (Shown ("Cylinder/Car1"));
		// The colour border is found by tag, and its parent's name tells which swatch is selected.
		// With nothing saved, Color0 and white are expected.
		Assert.Equal ("Color0", GameObject.FindGameObjectWithTag ("ColorBorder").transform.parent.gameObject.name);
		Assert.Equal (Color.white, Paint (0));
		Assert.Equal ("700", Text ("Canvas/TotalMoney"));
		// The saved speed bonus of 5 does not change these labels, which still read 10, 10, 20.
		Assert.Equal (new[] { "10", "10", "20" }, Stats ());
		Assert.Equal (20f, Get ("Canvas/Stats/HIZIVMESLIDER").GetComponent<Slider> ().value);
	}

	[Fact]
	public void ArrowsBrowseTheCarsAndAreDisabledAtTheEnds () {
		Scenes.Open ("CarSelect");
		Assert.False (Interactable ("Canvas/Left"));
		// Car 1 becomes current only after a frame. Here, and wherever a frame follows a tap, the
		// scene is stepped before its state is checked.
		Tap ("Canvas/Right");
		PlayerLoop.Frame ();
		Assert.Equal (1, PlayerPrefs.GetInt ("currentCar"));
		Assert.False (Shown ("Cylinder/Car0"));
		Assert.True (Shown ("Cylinder/Car1"));
		Assert.Equal (new[] { "12", "12", "20" }, Stats ());
		// Two further Right taps stop at car 2, which is the last car since the currentCar pref
		// reads 2. Two Left taps inside one frame both take effect and bring the view back to car
		// 0.
		Tap ("Canvas/Right");
		PlayerLoop.Frame ();
		Tap ("Canvas/Right");
		Assert.Equal (2, PlayerPrefs.GetInt ("currentCar"));
		Tap ("Canvas/Left");
		Tap ("Canvas/Left");
		PlayerLoop.Frame ();
		Assert.True (Shown ("Cylinder/Car0"));
		Assert.False (Interactable ("Canvas/Left"));
	}

	[Fact]
	public void LockedCarIsOfferedForItsPriceAndNoLeavesThePricePanel () {
		Scenes.Open ("CarSelect");
		// Car 1 is locked, so simply arriving on it opens the purchase question. The tabs are
		// hidden and Play is disabled until the car is bought.
		Tap ("Canvas/Right");
		Assert.Equal ("DO YOU WANT TO UNLOCK THIS CAR FOR 3000?", Text ("Canvas/BuyPanel/Image/Text"));
		Assert.False (Shown ("Canvas/ColorsBtn") || Shown ("Canvas/WheelsBtn") || Shown ("Canvas/UpgradesBtn"));
		Assert.False (Interactable ("Canvas/PlayBtn"));
		// Declining hides only the question. The price panel stays up because the car is still
		// locked.
		Tap ("Canvas/BuyPanel/NoBtn");
		Assert.False (Shown ("Canvas/BuyPanel"));
		Assert.True (Shown ("Canvas/CarPricePanel"));
	}

	[Fact]
	public void BoughtCarIsStillOwnedOnTheNextVisit () {
		// With exactly the 3000 price, the purchase leaves 0 and unlocks the car's tabs and the
		// play button.
		PlayerPrefs.SetInt ("totalMoney", 3000);
		Scenes.Open ("CarSelect");
		Tap ("Canvas/Right");
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.Equal ("0", Text ("Canvas/TotalMoney"));
		Assert.Equal ("CONGRATULATIONS, YOU UNLOCKED THE CAR.", Text ("Canvas/WinPanel/Image/Text"));
		Assert.True (Shown ("Canvas/ColorsBtn") && Interactable ("Canvas/PlayBtn"));

		// Reopening shows car 1 straight away, so both the current car and its ownership were
		// saved. Leaving it and coming back no longer raises the buy question.
		Scenes.Open ("CarSelect");
		Assert.True (Shown ("Cylinder/Car1"));
		Tap ("Canvas/Left");
		Tap ("Canvas/Right");
		Assert.False (Shown ("Canvas/BuyPanel"));
		Assert.True (Shown ("Canvas/UpgradesBtn") && Interactable ("Canvas/PlayBtn"));
	}

	[Fact]
	public void TooLittleMoneyOffersTheVideoThatPays250 () {
		// With no money, the first Yes changes the question into a video offer. The second Yes
		// pays 250 only because the video flag is set.
		Scenes.Open ("CarSelect");
		Tap ("Canvas/Right");
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.Equal ("YOU DO NOT HAVE ENOUGH MONEY TO UNLOCK THIS CAR. WOULD YOU LIKE TO WATCH A SPONSORED VIDEO AND WIN 250 MONEY?", Text ("Canvas/BuyPanel/Image/Text"));
		// The video flag is what counts as a finished video. The next Yes pays 250 from it.
		AdColony.videoWatched = true;
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.Equal ("250", Text ("Canvas/TotalMoney"));
		Assert.False (Shown ("Canvas/BuyPanel"));
		Assert.Equal ("CONGRATULATIONS, YOU WON 250 MONEY.", Text ("Canvas/WinPanel/Image/Text"));
		Tap ("Canvas/WinPanel/YesBtn");
		Assert.True (Shown ("Canvas/CarPricePanel"));
	}

	[Fact]
	public void GetMoneyPaysForTheVideoWithoutAPricePanelOnAnOwnedCar () {
		Scenes.Open ("CarSelect");
		// The money button offers the video even on an owned car. A Yes without the video flag set
		// pays nothing and opens no win panel.
		Tap ("Canvas/GetMoneyBtn");
		Assert.Equal ("TO WIN 250 MONEY BY WATCHING THE VIDEO, PLEASE TOUCH \"YES\".", Text ("Canvas/BuyPanel/Image/Text"));
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.Equal (0, PlayerPrefs.GetInt ("totalMoney"));
		Assert.False (Shown ("Canvas/WinPanel"));
		AdColony.videoWatched = true;
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.Equal (250, PlayerPrefs.GetInt ("totalMoney"));
		// Closing the win message on an owned car returns straight to the garage, with no price
		// panel. This differs from the locked-car path in the fact above.
		Tap ("Canvas/WinPanel/YesBtn");
		Assert.False (Shown ("Canvas/WinPanel") || Shown ("Canvas/CarPricePanel"));
	}

	[Fact]
	public void TabsOpenTheirPagesSavedPerCar () {
		Scenes.Open ("CarSelect");
		// Each tab saves its page index per car under "Car0Page": colours 0, wheels 1, upgrades 2.
		// Only the tapped tab's panel is shown.
		Tap ("Canvas/WheelsBtn");
		Assert.True (Shown ("Canvas/WheelsBtn/WheelsPanel"));
		Assert.False (Shown ("Canvas/ColorsBtn/ColorsPanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Car0Page"));
		Tap ("Canvas/UpgradesBtn");
		Assert.Equal (2, PlayerPrefs.GetInt ("Car0Page"));
		Assert.Equal ("100", Text (Upgrades + "BrakeUpgrade/Blue/Text"));
		Tap ("Canvas/ColorsBtn");
		Assert.Equal (0, PlayerPrefs.GetInt ("Car0Page"));
		Assert.True (Shown ("Canvas/ColorsBtn/ColorsPanel"));
	}

	[Fact]
	public void TexturedCarHasNoColourPage () {
		Scenes.Open ("CarSelect");
		// Car 2 has no colours page. On arrival the upgrades page is shown, and after another tab
		// is tapped the colours button stays disabled.
		Tap ("Canvas/Right");
		Tap ("Canvas/Right");
		Assert.False (Shown ("Canvas/ColorsBtn/ColorsPanel"));
		Assert.True (Shown ("Canvas/UpgradesBtn/UpgradesPanel"));
		Tap ("Canvas/WheelsBtn");
		Assert.False (Interactable ("Canvas/ColorsBtn"));
	}

	[Fact]
	public void OwnedColourIsPickedSavedAndPainted () {
		Scenes.Open ("CarSelect");
		// Colour 1 is already owned, so one tap selects it. The tap saves the index and the RGB
		// colour, moves the border and repaints car 0 at (0.8, 0, 0).
		Tap (Colors + "Color1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Car0Color"));
		Assert.Equal (new Color (0.8f, 0, 0), PlayerPrefsX.GetColor ("Car0ColorCode"));
		Assert.Equal ("Color1", GameObject.FindGameObjectWithTag ("ColorBorder").transform.parent.gameObject.name);
		Assert.Equal (new Color (0.8f, 0, 0), Paint (0));
	}

	[Fact]
	public void LockedColourIsBoughtForTheShownCar () {
		// 600 covers the 500 price of colour 3, leaving 100 after the purchase.
		PlayerPrefs.SetInt ("totalMoney", 600);
		Scenes.Open ("CarSelect");
		Assert.Equal ("500", Text (Colors + "Color3/Blue/Text"));
		Tap (Colors + "Color3");
		Assert.Equal ("DO YOU WANT TO UNLOCK THIS COLOR FOR 500?", Text ("Canvas/BuyPanel/Image/Text"));
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.Equal ("100", Text ("Canvas/TotalMoney"));
		// Ownership is kept as a list of car indices per colour, and car 0 is now its first entry.
		// The Blue badge carrying the price is hidden once the colour is owned.
		Assert.Equal (0, PlayerPrefsX.GetIntArray ("CarsForColor3")[0]);
		Assert.False (Shown (Colors + "Color3/Blue"));
	}

	[Fact]
	public void LockedWheelShowsItsPriceUntilBoughtThenIsPickedAndKept () {
		PlayerPrefs.SetInt ("totalMoney", 400);
		Scenes.Open ("CarSelect");
		Tap ("Canvas/WheelsBtn");
		// Wheel 0 is owned from the start and shows no price badge. Wheel 1 costs 400, which is
		// exactly the money set.
		Assert.False (Shown (Wheels + "Wheel0/Blue"));
		Assert.Equal ("400", Text (Wheels + "Wheel1/Blue/Text"));
		Tap (Wheels + "Wheel1");
		Assert.Equal ("DO YOU WANT TO UNLOCK THIS TIRE FOR 400?", Text ("Canvas/BuyPanel/Image/Text"));
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.False (Shown (Wheels + "Wheel1/Blue"));
		// Buying a wheel does not select it. A second tap selects it and saves Car0Wheel = 1.
		Tap (Wheels + "Wheel1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Car0Wheel"));
		Assert.Equal ("Wheel1", GameObject.FindGameObjectWithTag ("WheelBorder").transform.parent.gameObject.name);

		Scenes.Open ("CarSelect");
		Tap ("Canvas/WheelsBtn");
		Assert.Equal ("Wheel1", GameObject.FindGameObjectWithTag ("WheelBorder").transform.parent.gameObject.name);
		Assert.False (Shown (Wheels + "Wheel1/Blue"));
		// Car 2 still shows wheel 1's price badge, so wheels are owned per car.
		Tap ("Canvas/Right");
		Tap ("Canvas/Right");
		Tap ("Canvas/WheelsBtn");
		Assert.True (Shown (Wheels + "Wheel1/Blue"));
	}

	[Fact]
	public void BoughtUpgradeAddsFiveToTheShownCarAndDoublesOnlyItsPrice () {
		PlayerPrefs.SetInt ("totalMoney", 1000);
		Scenes.Open ("CarSelect");
		Tap ("Canvas/UpgradesBtn");
		// The first speed upgrade costs 100. Buying it saves a bonus of 5 for car 0, while the
		// labels and Vehicle.Speed keep their values.
		Tap (Upgrades + "SpeedUpgrade");
		Assert.Equal ("DO YOU WANT TO UNLOCK THIS UPGRADE FOR 100?", Text ("Canvas/BuyPanel/Image/Text"));
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.Equal (new[] { "10", "10", "20" }, Stats ());
		Assert.Equal (20, GameObject.FindGameObjectWithTag ("Player").GetComponent<Vehicle> ().Speed);
		Assert.Equal (5, PlayerPrefs.GetInt ("Car0BonusSpeed"));
		Assert.Equal ("900", Text ("Canvas/TotalMoney"));
		// The upgrade's price doubles from 100 to 200 for car 0 only. Car 2 still offers it at
		// 100.
		Assert.Equal ("200", Text (Upgrades + "SpeedUpgrade/Blue/Text"));
		Tap ("Canvas/Right");
		Tap ("Canvas/Right");
		Assert.Equal ("100", Text (Upgrades + "SpeedUpgrade/Blue/Text"));
	}

	[Fact]
	public void FreebiesPayOnceAndStayGreyedOnTheNextVisit () {
		Scenes.Open ("CarSelect");
		// The first Facebook Yes opens the page link.
		Tap ("Canvas/FreebiesBtn");
		Tap ("Canvas/LikePanel/Fb/YesBtn");
		Assert.Equal ("https://www.facebook.com/example-studio", Application.openedURL);
		Tap ("Canvas/LikePanel/Fb/YesBtn");
		Tap ("Canvas/LikePanel/Tw/YesBtn");
		Tap ("Canvas/LikePanel/Rate/YesBtn");
		// After these four taps the total is 4000, and the last message names a 2000 win.
		Assert.Equal (4000, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("CONGRATULATIONS, YOU WON 2000 MONEY.", Text ("Canvas/WinPanel/Image/Text"));
		Tap ("Canvas/LikePanel/CancelBtn");
		Assert.False (Shown ("Canvas/LikePanel"));

		Scenes.Open ("CarSelect");
		Tap ("Canvas/FreebiesBtn");
		// One frame runs after opening the panel before the labels are read, because the done
		// texts and greyed buttons are set then.
		PlayerLoop.Frame ();
		Assert.Equal (new[] { "LIKED", "FOLLOWED", "RATED" }, new[] { Text ("Canvas/LikePanel/Fb/YesBtn/Text"), Text ("Canvas/LikePanel/Tw/YesBtn/Text"), Text ("Canvas/LikePanel/Rate/YesBtn/Text") });
		Assert.False (Interactable ("Canvas/LikePanel/Fb/YesBtn") || Interactable ("Canvas/LikePanel/Tw/YesBtn") || Interactable ("Canvas/LikePanel/Rate/YesBtn"));
	}

	[Fact]
	public void BackLeavesForTheStartMenuAndPlayForARaceLevel () {
		Scenes.Open ("StartScene");
		Tap ("Canvas/ButtonPanel/StartBtn");
		PlayerLoop.Frame ();
		Tap ("Canvas/BackBtn");
		PlayerLoop.Frame ();
		Assert.Equal ("StartScene", Scene);
		Tap ("Canvas/ButtonPanel/StartBtn");
		PlayerLoop.Frame ();
		Tap ("Canvas/PlayBtn");
		// Play removes the MusicBox at once, before the next frame loads the Loading scene.
		Assert.Empty (GameObject.FindGameObjectsWithTag ("MusicBox"));
		PlayerLoop.Frame ();
		Assert.Equal ("Loading", Scene);
	}

	[Fact]
	public void TextsAreTurkishWhereLangIsTr () {
		// With lang set to "tr", the same buy and video flow shows Turkish texts.
		PlayerPrefs.SetString ("lang", "tr");
		Scenes.Open ("CarSelect");
		Tap ("Canvas/Right");
		Assert.Equal ("BU ARACI 3000 PARAYA AÇMAK İSTİYOR MUSUNUZ?", Text ("Canvas/BuyPanel/Image/Text"));
		Tap ("Canvas/BuyPanel/YesBtn");
		AdColony.videoWatched = true;
		Tap ("Canvas/BuyPanel/YesBtn");
		Assert.Equal ("TEBRİKLER, 250 PARA KAZANDINIZ.", Text ("Canvas/WinPanel/Image/Text"));
	}
}
