/*
 * Plays races from the Loading scene and drives the player car with simulated input, collisions
 * and timed frames. StartRace must run first, since it stores the player car that Drive, Pass,
 * Crash and Over all read. Pass and Crash deliver trigger and collision messages straight to the
 * car, so scores, payouts and modes can be checked without real physics contacts. The facts cover
 * the countdown, pedals, tilt, timers, scoring, crash payouts per game and spawn mode, engine
 * sound, traffic and cameras.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest {

	/// <summary>
	/// The player car's script, set by StartRace. It is null until StartRace has run.
	/// </summary>
	CarControlScript car;

	/// <summary>Through the loading scene, as the garage's play button goes.</summary>
	void StartRace () {
		Scenes.Open ("Loading");
		PlayerLoop.Frame ();
		car = GameObject.Find ("PlayerCar").GetComponent<CarControlScript> ();
	}

	/// <summary>
	/// Only the gas pedal's down event is sent and never released, so the car keeps accelerating
	/// for the whole Run and for any Run after it.
	/// </summary>
	void Drive (float seconds) {
		GameObject.Find ("Gas").GetComponent<GasScript> ().OnPointerDown ();
		Run (seconds);
	}

	/// <summary>
	/// Sends a trigger enter with the named AI car's collider, which counts as a close pass.
	/// </summary>
	void Pass (string aiCar) {
		car.gameObject.SendMessage ("OnTriggerEnter", GameObject.Find (aiCar).GetComponent<Collider> ());
	}

	/// <summary>
	/// The impact is set as relativeVelocity.x, with a single contact. An impact of 8 only sparks
	/// (Hit), while 8.5 and above explode.
	/// </summary>
	void Crash (string aiCar, float impact) {
		car.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = GameObject.Find (aiCar), relativeVelocity = new Vector3 (impact, 0, 0), contacts = new ContactPoint[1] });
	}

	/// <summary>
	/// Reads a Text under the car's over screen by relative path, for example "Panel/Distance".
	/// </summary>
	string Over (string path) {
		return car.overScreen.transform.Find (path).GetComponent<UnityEngine.UI.Text> ().text;
	}

	[Fact]
	public void LoadingSetsTheSkyFromNextLevelAndLoadsIt () {
		Scenes.Open ("Loading");
		Assert.Equal (new Color (0.4f, 0.6f, 0.9f), Camera.main.backgroundColor);
		PlayerLoop.Frame ();
		Assert.Equal ("Race", Scene);
		Assert.NotNull (GameObject.Find ("NextLevel"));
	}

	[Fact]
	public void CountdownRunsToStartThenMovesThePanelUnderCanvasAndFadesIn () {
		StartRace ();
		// Before the countdown, the fade overlay's blue channel lies between 0.85 and 0.9.
		Assert.InRange (Get ("Canvas/Fade").GetComponent<UnityEngine.UI.Image> ().color.b, 0.85f, 0.9f);
		List<string> shown = new List<string> { Text ("Canvas/CountdownText") };
		// startG stays 0 for the whole countdown. Each frame records the text only when it
		// changes, giving the sequence 3, 2, 1, START!.
		while (PlayerPrefs.GetInt ("startG") == 0) {
			PlayerLoop.Frame ();
			if (shown[shown.Count - 1] != Text ("Canvas/CountdownText")) {
				shown.Add (Text ("Canvas/CountdownText"));
			}
		}
		Assert.Equal (new[] { "3", "2", "1", "START!" }, shown);
		Assert.False (Shown ("Canvas/CountdownText"));
		// Once the race starts, MainPanel is moved to be Canvas's first child, and the overlay is
		// gone 2 seconds later.
		Assert.Equal ("MainPanel", GameObject.Find ("Canvas").transform.GetChild (0).gameObject.name);
		Run (2);
		Assert.False (Shown ("Canvas/Fade"));
	}

	[Fact]
	public void CountdownSaysBaslaInTurkish () {
		PlayerPrefs.SetString ("lang", "tr");
		StartRace ();
		Run (1.6f);
		Assert.Equal ("BAŞLA!", Text ("Canvas/CountdownText"));
	}

	[Fact]
	public void PedalsWorkAfterTheCountdownBetweenMinimumAndUpgradedTopSpeed () {
		// A speed bonus of 10 raises the top speed, so car.speed reaches about 26 within 12
		// seconds of gas.
		PlayerPrefs.SetInt ("Car0BonusSpeed", 10);
		StartRace ();
		Drive (1);
		Assert.Equal ("40", car.speedText.text);
		Run (11);
		Assert.InRange (car.speed, 25.9f, 26.1f);
		// The distance text is dist / 200 with two decimals; for example, dist 300 reads "1.50
		// KM".
		Assert.Equal ((car.dist / 200).ToString ("F") + " KM", car.distText.text);
		Assert.True (car.point > 0);
		GameObject.Find ("Gas").GetComponent<GasScript> ().OnPointerUp ();
		// Braking from about 26 brings the speed to 20–24 in 0.2 s. A second later the text is
		// back at the minimum of "40".
		GameObject.Find ("Brake").GetComponent<ReverseScript> ().OnPointerDown ();
		Run (0.2f);
		Assert.InRange (car.speed, 20, 24);
		Run (1);
		Assert.Equal ("40", car.speedText.text);
	}

	[Fact]
	public void TiltSteersAndRollsTheBodyNoFurtherThanFiveDegrees () {
		StartRace ();
		Run (2);
		// A sideways tilt of 0.5 moves the car toward negative z and rolls the body.
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		Run (1);
		Assert.True (car.GetComponent<Rigidbody> ().velocity.z < 0);
		Assert.Equal (9, car.body.localEulerAngles.z, 3);
		Input.acceleration = new Vector3 ();
		Run (1);
		// Adding 180 and taking % 360 maps a roll of either 359.99 or 0.01 to about 180, so a
		// level body passes however the angle wraps.
		Assert.InRange ((car.body.localEulerAngles.z + 180) % 360, 179.99f, 180.01f);
	}

	[Fact]
	public void HighSpeedTimerRunsOnlyNearTopSpeed () {
		StartRace ();
		Drive (4);
		// The high-speed panel is still off after 4 s of gas and on by 10 s, once the car is near
		// top speed.
		Assert.False (car.highSpeedPanel.activeSelf);
		Run (6);
		Assert.True (car.highSpeedPanel.activeSelf);
		Assert.NotEqual ("0.00 sn", car.highSpeedPanel.transform.Find ("SpText").GetComponent<UnityEngine.UI.Text> ().text);
	}

	[Fact]
	public void WrongWayTimerRunsInTheOncomingLaneInGameModeOne () {
		PlayerPrefs.SetInt ("GameMode", 1);
		StartRace ();
		Run (2);
		Drive (3);
		// The wrong-way timer needs a speed text above 95, reached by 3 s of gas after the
		// countdown.
		Assert.True (int.Parse (car.speedText.text) > 95);
		Collider lane = GameObject.Find ("OncomingLane").GetComponent<Collider> ();
		// Inside the oncoming lane the timer counts 1 s as "1.00 sn". Leaving the lane hides the
		// panel.
		car.gameObject.SendMessage ("OnTriggerEnter", lane);
		Run (1);
		Assert.Equal ("1.00 sn", car.wrongWayPanel.transform.Find ("SpText").GetComponent<UnityEngine.UI.Text> ().text);
		car.gameObject.SendMessage ("OnTriggerExit", lane);
		Assert.False (car.wrongWayPanel.activeSelf);
	}

	[Fact]
	public void ClosePassesAboveNinetyFiveScoreOnceEachAndChainWithinTwoAndAHalfSeconds () {
		StartRace ();
		Run (2);
		// This pass happens at countdown speed, below 95, so it scores nothing and no point text
		// appears.
		Pass ("AICar0");
		Assert.False (car.pointText.gameObject.activeSelf);
		Drive (4);
		int score = car.point;
		// Passing the same car twice scores only once, adding 100.
		Pass ("AICar0");
		Pass ("AICar0");
		Assert.Equal ("100", car.pointText.text);
		Assert.Equal (score + 100, car.point);
		Run (2);
		score = car.point;
		// A different car passed within 2.5 s makes a combo of 100 × 2, adding 200.
		Pass ("AICar1");
		Assert.Equal ("Combo! 100x2", car.pointText.text);
		Assert.Equal (score + 200, car.point);
		// After 2.6 s with no pass the chain ends, and the next pass scores a plain 100 again.
		Run (2.6f);
		Assert.False (car.pointText.gameObject.activeSelf);
		Pass ("AICar2");
		Assert.Equal ("100", car.pointText.text);
	}

	[Fact]
	public void CrashOverEightExplodesAndPaysTripleInSpawnModeZero () {
		StartRace ();
		Drive (5);
		Pass ("AICar0");
		// An impact of 8.5 explodes the car and starts the end of the run.
		Crash ("AICar1", 8.5f);
		Assert.NotNull (GameObject.Find ("Explosion(Clone)"));
		// A second hard hit before the over screen appears neither shows it again nor pays twice.
		Crash ("AICar0", 20);
		Run (0.4f);
		Assert.False (car.overScreen.activeSelf);
		// The over screen is off at 0.4 s and shown by 0.6 s.
		Run (0.2f);
		Assert.Equal ((car.dist / 200).ToString ("F"), Over ("Panel/Distance"));
		Assert.Equal ("1", Over ("Panel/Cut"));
		// Spawn mode 0 pays (dist / 20 + high-speed money + 3) × 3. For example, dist 400 with
		// high-speed money 5 pays (20 + 5 + 3) × 3 = 84. Cut reads 1 for the one pass made.
		int won = ((int)(car.dist / 20) + int.Parse (Over ("Panel/HSpeedMoney")) + 3) * 3;
		Assert.Equal (won.ToString (), Over ("Panel/TotalMoney"));
		Assert.Equal (won, PlayerPrefs.GetInt ("totalMoney"));
		Assert.True (car.overScreen.transform.Find ("Image 1").gameObject.activeSelf);
		Assert.Equal (car.point, PlayerPrefs.GetInt ("0Score"));
		Run (0.2f);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void HighScoreIsKeptPerGameModeAndOtherSpawnModesPayOnce () {
		PlayerPrefs.SetInt ("GameMode", 1);
		PlayerPrefs.SetInt ("SpawnMode", 1);
		PlayerPrefs.SetInt ("0Score", 1000000);
		PlayerPrefs.SetInt ("totalMoney", 50);
		StartRace ();
		Drive (10);
		Crash ("AICar0", 9);
		Run (1);
		// Spawn mode 1 pays dist / 20 plus high-speed money, without the + 3 or the tripling, on
		// top of the 50 already held.
		int won = (int)(car.dist / 20) + int.Parse (Over ("Panel/HSpeedMoney"));
		Assert.Equal (won.ToString (), Over ("Panel/TotalMoney"));
		Assert.Equal ((50 + won).ToString (), Over ("Image/TotalMoney"));
		Assert.False (car.overScreen.transform.Find ("Image 1").gameObject.activeSelf);
		Assert.True (car.overScreen.transform.Find ("HighScore").gameObject.activeSelf);
		Assert.Equal (car.point, PlayerPrefs.GetInt ("1Score"));
		// Scores are stored per game mode under "<mode>Score". Mode 1 writes 1Score and marks a
		// high score, while the million in 0Score is left untouched.
		Assert.Equal (1000000, PlayerPrefs.GetInt ("0Score"));
	}

	[Fact]
	public void SoftContactSparksAndGameModeTwoResetsTheCarInsteadOfEndingTheRun () {
		PlayerPrefs.SetInt ("GameMode", 2);
		StartRace ();
		Run (2);
		// An impact of exactly 8 leaves a Hit spark but no explosion.
		Crash ("AICar0", 8);
		Assert.NotNull (GameObject.Find ("Hit(Clone)"));
		float x = car.transform.position.x;
		// In game mode 2 a hard hit moves the car more than 9000 along x instead of exploding it.
		Crash ("AICar0", 20);
		Assert.Null (GameObject.Find ("Explosion(Clone)"));
		Assert.True (car.transform.position.x > x + 9000);
		Run (1);
		Assert.Equal ("5", car.speedText.text);
		Run (1.1f);
		// About 2 s after the reset the car is back at local z 1.2 and the speed text is at the
		// minimum "40". No over screen is shown.
		Assert.Equal (1.2f, car.transform.localPosition.z);
		Assert.Equal ("40", car.speedText.text);
		Assert.False (car.overScreen.activeSelf);
	}

	[Fact]
	public void EnginePitchRisesWithSpeedAndDropsBackLikeAGearShift () {
		StartRace ();
		Drive (2);
		AudioSource engine = car.GetComponent<AudioSource> ();
		float highest = 0;
		// The loop runs until the pitch first falls, so highest holds the peak reached before the
		// drop.
		while (engine.pitch >= highest) {
			highest = engine.pitch;
			PlayerLoop.Frame ();
		}
		Assert.InRange (highest, 2.7f, 2.8f);
		// The pitch rises to 2.7–2.8 and then falls to 1.9, like a gear change.
		Assert.Equal (1.9f, engine.pitch);
	}

	[Fact]
	public void ModesPickTrafficAndGroundAndTrafficIsPushed () {
		PlayerPrefs.SetInt ("GameMode", 1);
		PlayerPrefs.SetInt ("SpawnMode", 2);
		StartRace ();
		// Game mode 1 spawns two-way traffic, and spawn mode 2 spawns the sand ground.
		Assert.NotNull (GameObject.Find ("TwoWay(Clone)"));
		Assert.Null (GameObject.Find ("OneWay(Clone)"));
		Assert.NotNull (GameObject.Find ("GroundSand(Clone)"));
		Rigidbody traffic = GameObject.Find ("AICar0").GetComponent<Rigidbody> ();
		float before = traffic.velocity.x;
		Run (1);
		// The traffic car's x velocity grows by 0.5 over one second.
		Assert.Equal (before + 0.5f, traffic.velocity.x, 3);
	}

	[Fact]
	public void CameraButtonCyclesTheCamerasAndTheFollowCameraKeepsItsOffset () {
		StartRace ();
		GameObject[] cameras = GameObject.Find ("CameraManager").GetComponent<CameraManager> ().cameras;
		Assert.True (cameras[0].activeSelf && !cameras[1].activeSelf);
		Drive (3);
		// The follow camera stays 8 units behind the car along x.
		Assert.Equal (car.transform.position.x - 8, cameras[0].transform.position.x, 3);
		Tap ("Canvas/MainPanel/CameraBtn");
		Assert.True (!cameras[0].activeSelf && cameras[1].activeSelf);
		Tap ("Canvas/MainPanel/CameraBtn");
		Assert.True (cameras[0].activeSelf);
	}

	[Fact]
	public void UnseenTrafficCarIsRetaggedAndStillEndsTheRunAndUnseenRoadIsMarked () {
		StartRace ();
		GameObject traffic = GameObject.Find ("AICar0");
		// The invisibility message goes to the Mesh child, but the tag changes on the parent
		// traffic car. A crash with the retagged car still ends the run.
		traffic.transform.Find ("Mesh").gameObject.SendMessage ("OnBecameInvisible");
		Assert.Equal ("AICarInvis", traffic.tag);
		Crash ("AICar0", 20);
		Run (1);
		Assert.True (car.overScreen.activeSelf);
		GameObject piece = GameObject.Find ("Piece0");
		piece.SendMessage ("OnBecameInvisible");
		// A road piece clears isVisible when it becomes invisible.
		Assert.False (piece.GetComponent<PieceScript> ().isVisible);
	}
}
