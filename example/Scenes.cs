// The example's scenes: what Unity's scene files would hold, built in code with the names, tags,
// child paths and inspector values the scripts look up. There is no art: objects carry only the
// components the scripts use.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Set by the first Register call, so later calls, including the one in every Open, never add
	/// scenes twice.
	/// </summary>
	static bool registered;
	/// <summary>
	/// Car ids of the three models built in CarSelect, so a swatch listing them fits every car.
	/// </summary>
	static readonly int[] AllCars = { 0, 1, 2 };

	/// <summary>Build indexes 0 and 1 are "StartScene" and "CarSelect", 2 to 6 the loading scene.</summary>
	public static void Register () {
		if (registered) {
			return;
		}
		registered = true;
		SceneManager.AddScene ("StartScene", StartScene);
		SceneManager.AddScene ("CarSelect", CarSelect);
		// Indexes 2 to 6 all build the same Loading scene, and Race is added after them.
		for (int i = 2; i <= 6; i++) {
			SceneManager.AddScene ("Loading", Loading);
		}
		SceneManager.AddScene ("Race", Race);
	}

	/// <summary>Starts afresh on the given scene and runs its first frame; PlayerPrefs stay.</summary>
	public static void Open (string scene) {
		// Register runs here so Open also works when nothing has registered the scenes yet.
		PlayerLoop.Clear ();
		Register ();
		Application.LoadLevel (scene);
		PlayerLoop.Frame ();
	}

	/// <summary>The object at a path whose first part is a shown root, e.g. "Canvas/BuyPanel".</summary>
	public static GameObject Get (string path) {
		// Only the first part goes through GameObject.Find, which skips inactive objects, so a
		// path must start at a shown root. The rest goes through Transform.Find, which also walks
		// hidden children. With no slash the root itself is returned, e.g. "MusicBox". A root or
		// child that is not there ends in a NullReferenceException.
		int slash = path.IndexOf ('/');
		Transform root = GameObject.Find (slash < 0 ? path : path.Substring (0, slash)).transform;
		return (slash < 0 ? root : root.Find (path.Substring (slash + 1))).gameObject;
	}

	/// <summary>
	/// Taps the button at a path such as "Canvas/BuyPanel/YesBtn" as the player would: only a
	/// shown, interactable button answers.
	/// </summary>
	public static void Tap (string path) {
		Button button = Get (path).GetComponent<Button> ();
		// A button on a hidden object, or one set non-interactable, is ignored without error.
		if (button.interactable && button.gameObject.activeInHierarchy) {
			button.onClick.Invoke ();
		}
	}

	/// <summary>The object at a path under root (a new root object where root is null), made where missing.</summary>
	static GameObject At (Transform root, string path, string tag = null) {
		// Walks the path one part at a time, making each missing part as a new object with a
		// RectTransform under the one before. With a null root the first part is always made anew,
		// even where a root of that name exists, so each scene builder calls At(null, "Canvas")
		// once and keeps the result.
		Transform at = root;
		foreach (string part in path.Split ('/')) {
			Transform next = at == null ? null : at.Find (part);
			if (next == null) {
				next = new GameObject (part, typeof (RectTransform)).transform;
				next.parent = at;
			}
			at = next;
		}
		// Only the last object on the path is tagged, and parts made on the way keep "Untagged".
		if (tag != null) {
			at.gameObject.tag = tag;
		}
		return at.gameObject;
	}

	/// <summary>
	/// Always adds a fresh component, even where the object already has one of that type; the
	/// object itself is reused when the path exists.
	/// </summary>
	static T Add<T> (Transform root, string path) where T : Component, new() {
		return At (root, path).AddComponent<T> ();
	}

	/// <summary>
	/// Hides and returns the same object, so a builder can hide it in the middle of an expression.
	/// </summary>
	static GameObject Hidden (GameObject go) {
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// The listener goes on a new Button at the path, so a later Tap on that path calls click.
	/// </summary>
	static void Wire (Transform root, string path, UnityAction click) {
		Add<Button> (root, path).onClick.AddListener (click);
	}

	/// <summary>A hidden dialog with "Image/Text", "YesBtn" and "NoBtn".</summary>
	static GameObject Dialog (Transform canvas, string name) {
		// The children are built before the dialog is hidden, and Scenes.Get still reaches them
		// through the shown Canvas.
		Transform dialog = At (canvas, name).transform;
		Add<Text> (dialog, "Image/Text");
		Add<Button> (dialog, "YesBtn");
		Add<Button> (dialog, "NoBtn");
		return Hidden (dialog.gameObject);
	}

	/// <summary>A swatch: a button with a "Blue" price overlay that is a button too.</summary>
	static T Swatch<T> (Transform panel, string name) where T : Component, new() {
		// The swatch's own Button comes first, then the Blue overlay and its Text, and only then
		// the script T on the swatch root.
		Transform swatch = Add<Button> (panel, name).transform;
		Add<Button> (swatch, "Blue");
		Add<Text> (swatch, "Blue/Text");
		return swatch.gameObject.AddComponent<T> ();
	}

	static Animation Animated (GameObject go, float length) {
		Animation animation = go.AddComponent<Animation> ();
		animation.length = length;
		return animation;
	}

	static void StartScene () {
		// MusicBox is both the name and the tag; Program looks it up by name for its AudioSource
		// volume.
		GameObject music = At (null, "MusicBox", "MusicBox");
		music.AddComponent<AudioSource> ();
		music.AddComponent<DontDestroy> ();

		Transform canvas = At (null, "Canvas").transform;
		// StartSceneManager's fields are filled by hand, as the inspector would fill them.
		StartSceneManager menu = At (null, "StartSceneManager").AddComponent<StartSceneManager> ();
		menu.butPan = Animated (At (canvas, "ButtonPanel"), 0.5f).gameObject;
		menu.car = Animated (At (null, "Car"), 1.5f).gameObject;
		menu.wheel1 = At (menu.car.transform, "Wheel1");
		menu.wheel2 = At (menu.car.transform, "Wheel2");
		menu.wheel3 = At (menu.car.transform, "Wheel3");
		menu.wheel4 = At (menu.car.transform, "Wheel4");
		menu.animTextLoading = Animated (At (canvas, "LoadingText"), 1.5f).gameObject;
		Transform settings = At (canvas, "SettingsPanel").transform;
		menu.settingsPan = settings.gameObject;
		menu.btn1 = Add<Button> (settings, "Quality1");
		menu.btn2 = Add<Button> (settings, "Quality2");
		menu.btn3 = Add<Button> (settings, "Quality3");
		menu.btn4 = Add<Button> (settings, "Quality4");
		menu.btn5 = Add<Button> (settings, "Quality5");
		menu.musicSlider = Add<Slider> (settings, "MusicSlider");
		menu.soundSlider = Add<Slider> (settings, "SoundSlider");
		// LoadingPanel starts hidden, and Program reads its activeSelf after the Start tap.
		menu.loadingPan = Hidden (At (canvas, "LoadingPanel"));
		menu.slider = Add<Slider> (menu.loadingPan.transform, "Slider");
		// Hidden only after its buttons and sliders exist; BackBtn is wired afterwards, which
		// works because At is handed the settings transform directly.
		Hidden (settings.gameObject);

		// These buttons land under the ButtonPanel made above, because At finds it by name.
		Wire (canvas, "ButtonPanel/StartBtn", menu.StartBtnClick);
		Wire (canvas, "ButtonPanel/GarageBtn", menu.AsyncLoad);
		Wire (canvas, "ButtonPanel/SettingsBtn", menu.SettingsBtnClick);
		Wire (settings, "BackBtn", menu.BackBtnClick);
	}

	static void CarSelect () {
		Transform canvas = At (null, "Canvas").transform;
		// The swatches come first, so their Start has run when the managers' Start reads them.
		Transform colorsB = At (canvas, "ColorsBtn").transform;
		Transform colors = At (colorsB, "ColorsPanel/Panel").transform;
		// Four swatches, Color0 to Color3, of which Color0 is white.
		Color[] codes = { Color.white, new Color (0.8f, 0, 0), new Color (0, 0.5f, 0), new Color (0, 0, 0.8f) };
		for (int i = 0; i < codes.Length; i++) {
			ColorPick pick = Swatch<ColorPick> (colors, "Color" + i);
			pick.colorId = i;
			pick.colorCode = codes[i];
			pick.price = 500;
			// Color0 to Color2 fit all three cars, and Color3 gets an empty list and fits none.
			pick.availableCarIds = i < 3 ? AllCars : new int[0];
		}
		// The ColorBorder-tagged marker starts under Color0.
		At (colors, "Color0/Border", "ColorBorder");

		Transform wheelsB = At (canvas, "WheelsBtn").transform;
		Transform wheels = At (wheelsB, "WheelsPanel/Panel").transform;
		for (int i = 0; i < 2; i++) {
			wheel tire = Swatch<wheel> (wheels, "Wheel" + i);
			tire.wheelId = i;
			tire.price = 400;
			// Wheel0 fits every car and Wheel1 fits none.
			tire.availableCarIds = i == 0 ? AllCars : new int[0];
		}
		At (wheels, "Wheel0/Border", "WheelBorder");

		Transform upgradesB = At (canvas, "UpgradesBtn").transform;
		Transform upgrades = At (upgradesB, "UpgradesPanel/Panel").transform;
		// Each name comes from the enum value's name, e.g. "BrakeUpgrade", and all three cost 100.
		foreach (Upgrade.UpgradeType type in new[] { Upgrade.UpgradeType.Brake, Upgrade.UpgradeType.Steer, Upgrade.UpgradeType.Speed }) {
			Upgrade upgrade = Swatch<Upgrade> (upgrades, type + "Upgrade");
			upgrade.type = type;
			upgrade.price = 100;
		}

		Transform cylinder = At (null, "Cylinder").transform;
		Vehicle[] cars = new Vehicle[3];
		for (int i = 0; i < cars.Length; i++) {
			// Three hidden models, Car0 to Car2, each tagged Player and each holding a Glass and
			// then a Color material.
			GameObject model = Hidden (At (cylinder, "Car" + i, "Player"));
			model.AddComponent<Renderer> ().sharedMaterials = new[] { new Material { name = "Glass" }, new Material { name = "Color" } };
			cars[i] = model.AddComponent<Vehicle> ();
			cars[i].CarId = i;
			// GetChild(0) is the first swatch added, Color0 and Wheel0, since children keep the
			// order in which they were parented.
			cars[i].Colors = colors.GetChild (0).GetComponent<ColorPick> ();
			cars[i].Wheels = wheels.GetChild (0).GetComponent<wheel> ();
		}
		// Car0 keeps Vehicle's field defaults. Only Car1 gets a price, and only Car2 is Textured.
		cars[1].Speed = 20;
		cars[1].Steer = 12;
		cars[1].Brake = 12;
		cars[1].Price = 3000;
		cars[2].Speed = 18;
		cars[2].Steer = 14;
		cars[2].Brake = 11;
		cars[2].Textured = true;

		// The models are handed over in CarId order, so index i holds the car with CarId i.
		VehicleManager vehicleManager = At (null, "VehicleManager").AddComponent<VehicleManager> ();
		vehicleManager.vehicles = cars;
		vehicleManager.colorsB = colorsB;
		vehicleManager.wheelsB = wheelsB;

		// Each stat gets a text ending in VAL and a slider ending in SLIDER, and Program reads the
		// three VAL texts.
		CarStatsManager stats = Add<CarStatsManager> (canvas, "Stats");
		stats.carManager = vehicleManager;
		foreach (string stat in new[] { "FREN", "MANEVRA", "HIZIVME" }) {
			Add<Text> (stats.transform, stat + "VAL");
			Add<Slider> (stats.transform, stat + "SLIDER");
		}

		// The same two dialog objects go to both CarPlaceManager and CarSettingsManager below.
		GameObject buyPanel = Dialog (canvas, "BuyPanel");
		GameObject winPanel = Dialog (canvas, "WinPanel");
		LikeManager likes = Add<LikeManager> (canvas, "LikePanel");
		likes.winPanel = winPanel;
		// The label objects exist first, and Wire then puts a Button on the same YesBtn objects,
		// found by name.
		Add<Text> (likes.transform, "Fb/YesBtn/Text");
		Add<Text> (likes.transform, "Tw/YesBtn/Text");
		Add<Text> (likes.transform, "Rate/YesBtn/Text");
		Wire (likes.transform, "Fb/YesBtn", likes.FaceBook);
		Wire (likes.transform, "Tw/YesBtn", likes.Twitter);
		Wire (likes.transform, "Rate/YesBtn", likes.Like);
		// The like panel is hidden only after its buttons are wired.
		Hidden (likes.gameObject);

		CarPlaceManager place = At (null, "CarPlaceManager").AddComponent<CarPlaceManager> ();
		place.carPricePanel = Hidden (At (canvas, "CarPricePanel"));
		place.buyPanel = buyPanel;
		place.winPanel = winPanel;
		place.left = At (canvas, "Left");
		place.right = At (canvas, "Right");
		place.colors = colors;
		place.wheels = wheels;
		place.upgrades = upgrades;
		place.carManager = vehicleManager;
		place.carStatsManager = stats;

		CarSettingsManager settings = At (null, "CarSettingsManager").AddComponent<CarSettingsManager> ();
		settings.colorsB = colorsB.gameObject;
		settings.tiresB = wheelsB.gameObject;
		settings.upgradesB = upgradesB.gameObject;
		settings.vehicleManager = vehicleManager;
		settings.carStatsManager = stats;
		settings.buyPanel = buyPanel;
		settings.likePanel = likes.gameObject;
		settings.winPanel = winPanel;
		settings.totalMoney = Add<Text> (canvas, "TotalMoney");
		settings.carPlaceManager = place;

		Wire (canvas, "Left", place.OnLeftClick);
		Wire (canvas, "Right", place.OnRightClick);
		Wire (canvas, "ColorsBtn", place.OnColorsClick);
		Wire (canvas, "WheelsBtn", place.OnTiresClick);
		Wire (canvas, "UpgradesBtn", place.OnUpgradesClick);
		// PlayBtn is made first so it carries the PlayBtn tag, and Wire then adds the Button to
		// that same object.
		At (canvas, "PlayBtn", "PlayBtn");
		Wire (canvas, "PlayBtn", place.OnStartClick);
		Wire (canvas, "BackBtn", settings.GoBack);
		Wire (canvas, "GetMoneyBtn", settings.GetMoneyClick);
		Wire (canvas, "FreebiesBtn", settings.FreebiesClick);
		Wire (likes.transform, "CancelBtn", settings.CancelLike);
	}

	static void Loading () {
		// The loading scene's only camera carries the MainCamera tag.
		At (null, "Main Camera", "MainCamera").AddComponent<Camera> ();
		CurrentLevel next = At (null, "NextLevel").AddComponent<CurrentLevel> ();
		// Every loading index leads on to Race with the same camBg.
		next.currentLevel = "Race";
		next.camBg = new Color (0.4f, 0.6f, 0.9f);
		At (null, "Loader").AddComponent<LoadingLevel> ();
	}

	static void Race () {
		Transform canvas = At (null, "Canvas").transform;
		// The driving panel joins the Canvas when the countdown ends.
		Transform hud = At (null, "MainPanel").transform;
		// The pedals sit under MainPanel, which starts as its own root rather than under Canvas;
		// Program finds "Gas" by name.
		At (hud, "Gas").AddComponent<GasScript> ();
		At (hud, "Brake").AddComponent<ReverseScript> ();
		CDManager countdown = At (null, "Countdown").AddComponent<CDManager> ();
		countdown.mainPanel = hud.gameObject;
		countdown.cd = Add<Text> (canvas, "CountdownText");
		countdown.img = Add<Image> (canvas, "Fade");

		GameObject player = At (null, "PlayerCar", "Player");
		player.AddComponent<Rigidbody> ();
		player.AddComponent<AudioSource> ();
		// Body is tagged BodyColor and holds one material named Color, and the wheels below are
		// its children.
		Transform body = At (player.transform, "Body", "BodyColor").transform;
		body.gameObject.AddComponent<Renderer> ().sharedMaterials = new[] { new Material { name = "Color" } };
		CarControlScript car = player.AddComponent<CarControlScript> ();
		car.defaultMaxSpeed = 24;
		car.defaultTorque = 4;
		car.body = body;
		// Wheels in the order WheelFL, WheelFR, WheelRL, WheelRR.
		car.wheels = new[] { At (body, "WheelFL").transform, At (body, "WheelFR").transform, At (body, "WheelRL").transform, At (body, "WheelRR").transform };
		// Explosion and Hit are taken out of the scene as prefabs, so no search finds them and
		// they run no scripts.
		car.explosion = new GameObject ("Explosion").AsPrefab ();
		car.hit = new GameObject ("Hit").AsPrefab ();
		car.pointText = Add<Text> (hud, "Point");
		// Point starts hidden; Program reads its text after the close pass.
		Hidden (car.pointText.gameObject);
		car.speedText = Add<Text> (hud, "Speed");
		car.distText = Add<Text> (hud, "Distance");
		car.scoreText = Add<Text> (hud, "Score");
		// The field gets the parent of SpText, i.e. HighSpeedPanel, which is shown from the start;
		// WrongWayPanel below has the same shape but starts hidden.
		car.highSpeedPanel = Add<Text> (hud, "HighSpeedPanel/SpText").transform.parent.gameObject;
		car.wrongWayPanel = Hidden (Add<Text> (hud, "WrongWayPanel/SpText").transform.parent.gameObject);
		Transform over = At (canvas, "OverScreen").transform;
		foreach (string text in new[] { "Score", "Panel/Distance", "Panel/HSpeed", "Panel/Cut", "Panel/WrongWay", "Panel/DistanceMoney",
			"Panel/HSpeedMoney", "Panel/CutMoney", "Panel/WrongwayMoney", "Panel/TotalMoney", "Image/TotalMoney" }) {
			Add<Text> (over, text);
		}
		Hidden (At (over, "Image 1"));
		Hidden (At (over, "HighScore"));
		// OverScreen is hidden last, after all its children exist.
		car.overScreen = Hidden (over.gameObject);

		GameModeSpawner spawner = At (null, "Spawner").AddComponent<GameModeSpawner> ();
		spawner.oneWay = Traffic ("OneWay", false);
		spawner.twoWay = Traffic ("TwoWay", true);
		spawner.groundRandom = Ground ("GroundRandom");
		spawner.groundWater = Ground ("GroundWater");
		spawner.groundSand = Ground ("GroundSand");

		// Both cameras carry the MainCamera tag. The follow camera starts 8 back along -x and 3
		// up, and it is first in the CameraManager list.
		GameObject follow = At (null, "FollowCamera", "MainCamera");
		follow.AddComponent<Camera> ();
		follow.AddComponent<CustomSmoothFollow> ().target = player.transform;
		follow.transform.localPosition = new Vector3 (-8, 3, 0);
		GameObject top = At (null, "TopCamera", "MainCamera");
		top.AddComponent<Camera> ();
		CameraManager cameras = At (null, "CameraManager").AddComponent<CameraManager> ();
		cameras.cameras = new[] { follow, top };
		Wire (hud, "CameraBtn", cameras.OnCameraClick);
	}

	/// <summary>A traffic prefab: cars ahead driven by AddConstantForce, and in two-way traffic an oncoming lane.</summary>
	static GameObject Traffic (string name, bool twoWay) {
		GameObject traffic = new GameObject (name);
		for (int i = 0; i < 3; i++) {
			GameObject ai = At (traffic.transform, "AICar" + i, "AICar");
			// Cars stand 30 apart from 40 ahead in alternating lanes: AICar0 at (40, 0, 1.2),
			// AICar1 at (70, 0, -1.2), AICar2 at (100, 0, 1.2).
			ai.transform.localPosition = new Vector3 (40 + 30 * i, 0, i % 2 == 0 ? 1.2f : -1.2f);
			// Each starts at 6 along x and gets a constant push of 0.5 along x.
			ai.AddComponent<Rigidbody> ().velocity = new Vector3 (6, 0, 0);
			ai.AddComponent<Collider> ();
			ai.AddComponent<AddConstantForce> ().force = new Vector3 (0.5f, 0, 0);
			// DestroyInvisible sits on the Mesh child, not on the car root.
			At (ai.transform, "Mesh").AddComponent<DestroyInvisible> ();
		}
		if (twoWay) {
			// Only the two-way prefab gets this trigger, tagged WrongWayTrigger.
			At (traffic.transform, "OncomingLane", "WrongWayTrigger").AddComponent<Collider> ();
		}
		// AsPrefab takes the whole tree out of the scene list, so its AICar tags are found only on
		// copies, which join the scene when made.
		return traffic.AsPrefab ();
	}

	static GameObject Ground (string name) {
		GameObject ground = new GameObject (name);
		for (int i = 0; i < 3; i++) {
			// Three pieces, each with its own PieceScript, returned as a prefab like the traffic.
			At (ground.transform, "Piece" + i).AddComponent<PieceScript> ();
		}
		return ground.AsPrefab ();
	}
}
