/*
 * Drives the player car in a traffic-dodging run. Each physics step reads the touch pedals
 * (GasScript, ReverseScript) and device tilt, sets the rigidbody velocity, leans the body, updates
 * the distance, score and speed readouts, and bends the engine pitch. Traffic hits either end the
 * run with an explosion or, in GameMode 2 and 3, slow the car briefly. Fast passes through traffic
 * triggers score combos, and wrong-way time is counted in GameMode 1. A PlayerPrefs "startG" value
 * of 2 also ends the run; the end screen then totals the earnings, saves money and the per-mode
 * high score, and freezes time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent (typeof(Rigidbody))]
public class CarControlScript : MonoBehaviour {

	public float torque;
	public float turnTorque;
	public float brakeS;

	public float tempTorque;
	public float tempTurnTorque;

	public float maxSpeed;
	public float minSpeed = 8;
	public float tempMinSpeed = 8;

	public float defaultMaxSpeed;
	public float defaultTorque;
	public float defaultTurnTurque;

	public Transform[] wheels;
	public Transform body;

	public GameObject explosion;
	public GameObject hit;

	public GameObject overScreen;

	bool gameOver = false;
	bool combo = false;
	bool highScore = false;

	public float speed;

	private GasScript gas;
	private ReverseScript brake;

	public Text pointText;
	public Text speedText;
	public Text distText;
	public Text scoreText;

	public float dist;
	public int point;

	public int[] pitchVolumes;

	int gearShifts = 0;
	int cnt2 = 12;
	int comboPoint = 1;
	int cutCount = 0;


	float highSpeedTimer = 0;
	public GameObject highSpeedPanel;

	public GameObject wrongWayPanel;


	float timer = 2.5f;

	float localy;

	CDManager cdMan;


	bool wrongWay = false;
	bool slowCar = false;

	float wrongWayTimer = 0;

	/// <summary>
	/// Creates the ad counter key on first launch and restores timeScale, because the end-of-run
	/// coroutine leaves it at 0.
	/// </summary>
	void Awake() {

		if (!PlayerPrefs.HasKey ("adCounter")) {

			PlayerPrefs.SetInt ("adCounter", 0);
		}

		Time.timeScale = 1;
	}

	void Start() {

		cdMan = GameObject.Find ("Countdown").GetComponent<CDManager> ();


		// This replaces any values set in the inspector.
		pitchVolumes = new int[]{ 8, 9, 10, 14, 16 };

		int car = PlayerPrefs.GetInt ("selectedCar");

		// Cars below index 9 get their saved colour, painted onto the first BodyColor material
		// named "Color", checking slots 0, 4 and 1 in that order.
		if (car < 9) {
			if (GameObject.FindGameObjectWithTag ("BodyColor").GetComponent<Renderer> ().sharedMaterials [0].name == "Color") {
				GameObject.FindGameObjectWithTag ("BodyColor").GetComponent<Renderer> ().sharedMaterials [0].SetColor ("_Color", PlayerPrefsX.GetColor ("Car" + car + "ColorCode"));
			} else if (GameObject.FindGameObjectWithTag ("BodyColor").GetComponent<Renderer> ().sharedMaterials [4].name == "Color") {
				GameObject.FindGameObjectWithTag ("BodyColor").GetComponent<Renderer> ().sharedMaterials [4].SetColor ("_Color", PlayerPrefsX.GetColor ("Car" + car + "ColorCode"));
			} else if (GameObject.FindGameObjectWithTag ("BodyColor").GetComponent<Renderer> ().sharedMaterials [1].name == "Color") {
				GameObject.FindGameObjectWithTag ("BodyColor").GetComponent<Renderer> ().sharedMaterials [1].SetColor ("_Color", PlayerPrefsX.GetColor ("Car" + car + "ColorCode"));
			}
		}



		// Speed bonus adds a fifth of its value, e.g. BonusSpeed 10 raises maxSpeed by 2.
		maxSpeed = defaultMaxSpeed + PlayerPrefs.GetInt ("Car" + car + "BonusSpeed") / 5f;



		// Steering comes only from the bonus, e.g. BonusSteer 30 gives 3.
		turnTorque = PlayerPrefs.GetInt ("Car" + car + "BonusSteer") / 10f;
		torque = defaultTorque;

		// For example, torque 2 and BonusBrake 5 give a brake strength of 21.
		brakeS = (torque * 8) + PlayerPrefs.GetInt ("Car" + car + "BonusBrake");

		gas = GameObject.Find ("Gas").GetComponent<GasScript> ();
		brake = GameObject.Find ("Brake").GetComponent<ReverseScript> ();

		// Starts slightly above torque so acceleration is strongest early and then decays in
		// SetSpeed.
		tempTorque = torque + 0.3f;
		tempTurnTorque = turnTorque + 6;


		// Saved so ResetCar can put the car back at its starting height.
		localy = this.gameObject.transform.localPosition.y;
	}

	void FixedUpdate() {

		if (!gameOver) {

			GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundVal");

			if (wrongWay) {

				wrongWayTimer += Time.deltaTime;

				wrongWayPanel.transform.Find ("SpText").GetComponent<Text> ().text = wrongWayTimer.ToString ("F") + " sn";

			}
			


			// The distance shown is dist/200 km, so 400 units reads "2.00 KM".
			dist += speed * Time.deltaTime;

			distText.text = (dist / 200).ToString("F") + " KM";

			// Adds the whole number of 150-unit spans every step, so the gain grows with distance:
			// nothing below 150, 2 per step at 300.
			point += (int)(dist / 150);
			scoreText.text = point.ToString();


			if (PlayerPrefs.GetInt ("startG") == 2) {
				gameOver = true;

				StartCoroutine (ShowOverScreen ());
			}

			SetSpeed ();
			SetOthers ();
			SetCarPitch (speed);
		}
	}

	void SetSpeed() {

		if (!slowCar) {

			// While gas is held under maxSpeed, tempTorque shrinks by dt/2.5 per step and stops
			// shrinking once it is at or below 1.8.
			if (speed < maxSpeed && gas.touched) {

				if (tempTorque > 1.8f) {
					tempTorque -= (Time.deltaTime / 2.5f);
				}

				speed = GetComponent<Rigidbody> ().velocity.x + tempTorque * Time.deltaTime * gas.GetMotor ();

			} else {
			
				// Coasting resets the acceleration boost to torque + 0.5 and sheds
				// (tempTorque/10)·(dt/2) of speed per step.
				tempTorque = torque + 0.5f;
				speed = GetComponent<Rigidbody> ().velocity.x - (tempTorque / 10) * (Time.deltaTime / 2);
			}

			// Braking replaces the speed computed above, but only while faster than minSpeed.
			if ((GetComponent<Rigidbody>().velocity.x > minSpeed) && brake.touched) {
				speed = GetComponent<Rigidbody>().velocity.x + brakeS * Time.deltaTime * brake.GetMotor();
			}

			if (speed < minSpeed) {
				speed = minSpeed;
			}

		} else {
			// Holds the car at a crawl until ResetCar clears slowCar.
			speed = 1;
		}
			// Forward speed goes on x and vertical velocity is zeroed; a positive tilt moves the
			// car toward negative z, scaled by speed + turnTorque.
			GetComponent<Rigidbody> ().velocity = new Vector3 (speed, 0, GetComponent<Rigidbody> ().velocity.y + (speed + turnTorque) * Input.acceleration.x * (-1));
			
			foreach (Transform t in wheels) {
				t.Rotate (new Vector3 ((speed) / 1.6f, 0, 0));
			}
		
		// The speedometer shows speed × 5, e.g. 20 reads 100.
		speedText.text = "" + (int)(speed * 5);

		// The timer counts while within 0.5 of maxSpeed; the panel shows the value before this
		// step's increment.
		if (speed >= maxSpeed - 0.5f) {
			
			highSpeedPanel.transform.Find ("SpText").GetComponent<Text> ().text = highSpeedTimer.ToString ("F") + " sn";

			highSpeedPanel.SetActive (true);
			highSpeedTimer += Time.deltaTime;


		} else {
			highSpeedPanel.SetActive (false);
		}
	}


	/// <summary>
	/// Keyboard variant of SetSpeed: uses the Vertical and Horizontal axes with fixed torque, has
	/// no brake, and coasts off at torque/20.
	/// </summary>
	void SetSpeedUsingKeyboard() {

		if (speed < maxSpeed && Input.GetAxis("Vertical") > 0) {

			speed = GetComponent<Rigidbody> ().velocity.x + torque * Time.deltaTime * Input.GetAxis ("Vertical");

		} else {

			speed = GetComponent<Rigidbody> ().velocity.x - (torque / 20) * (Time.deltaTime / 2);
		}

		if (speed < minSpeed) {
			speed = minSpeed;
		}

		GetComponent<Rigidbody> ().velocity = new Vector3 (speed, 0, GetComponent<Rigidbody> ().velocity.y + (torque / 2.3f) * Input.GetAxis("Horizontal") * (-1));

		foreach (Transform t in wheels) {
			t.Rotate (new Vector3 ((speed) / 1.6f, 0, 0));
		}
	}

	void SetOthers() {

		// Tilt leans the body 9·x degrees per step, but only while its z angle is within 5 degrees
		// of upright, so the lean stops near ±5.
		float howMuch = 9f * Input.acceleration.x;

		if ((1.1f * Input.acceleration.x) > 0.05f || (1.1f * Input.acceleration.x) < -0.05f) {

			if (body.rotation.eulerAngles.z > 355 || body.rotation.eulerAngles.z < 5) {
			
				if (1.5f * Input.acceleration.x != 0) {

					body.Rotate (new Vector3 (0, 0, howMuch));

				} 
			}


		}

		// Near-zero tilt eases the lean back by a fifth of the gap each step, e.g. 350 rotates by
		// 2 to 352.
		if ((1.1f * Input.acceleration.x) < 0.01f && (1.1f * Input.acceleration.x) > -0.01f) {
		
			if (body.rotation.eulerAngles.z != 0 || body.rotation.eulerAngles.z != 360) {
				if (body.rotation.eulerAngles.z > 340) {

					body.Rotate (new Vector3 (0, 0, ((360 - body.rotation.eulerAngles.z) / 5f)));

				} else {

					body.Rotate (new Vector3 (0, 0, (-body.rotation.eulerAngles.z) / 5f));
				}



			}

		}

	}

	/// <summary>
	/// Same lean logic for the keyboard, with 4-degree steps, a 3-degree limit and faster easing
	/// back.
	/// </summary>
	void SetOthersUsingKeyboard() {

		float howMuch = 4f * Input.GetAxis("Horizontal") * (-1);



		if ((Input.GetAxis("Horizontal")) > 0.05f || (Input.GetAxis("Horizontal")) < -0.05f) {

			if (body.rotation.eulerAngles.z > 357 || body.rotation.eulerAngles.z < 3) {

				if (Input.GetAxis("Horizontal") != 0) {

					body.Rotate (new Vector3 (0, 0, howMuch));

				} 
			}


		}

		if ((Input.GetAxis("Horizontal")) < 0.01f && (Input.GetAxis("Horizontal")) > -0.01f) {

			if (body.rotation.eulerAngles.z != 0 || body.rotation.eulerAngles.z != 360) {
				if (body.rotation.eulerAngles.z > 340) {

					body.Rotate (new Vector3 (0, 0, ((360 - body.rotation.eulerAngles.z) / 3f)));

				} else {
					
					body.Rotate (new Vector3 (0, 0, (-body.rotation.eulerAngles.z) / 2f));
				}
			}

		}

	}

	/// <summary>
	/// After 2 s, ends the slowdown and restores the saved height with z at 1.2.
	/// </summary>
	IEnumerator ResetCar () {
	
		yield return new WaitForSeconds (2);

		slowCar = false;

		this.gameObject.transform.localPosition = new Vector3 (this.gameObject.transform.localPosition.x, localy, 1.2f);




	}

	void OnCollisionEnter(Collision col) {

		// Any collision clears the body's sideways lean.
		body.rotation = Quaternion.Euler (body.rotation.eulerAngles.x, body.rotation.eulerAngles.y, 0);

		// Once the run is over, further hits with traffic change nothing.
		if (!gameOver && (col.gameObject.tag == "AICar" || col.gameObject.tag == "AICarInvis")) {

			// A relative speed above 8 counts as a crash; anything softer only spawns the hit
			// effect.
			if (col.relativeVelocity.magnitude > 8) {
				
				// Outside modes 2 and 3 a crash ends the run, with the explosion placed at the
				// first contact and aligned to its normal.
				if (PlayerPrefs.GetInt ("GameMode") != 2 && PlayerPrefs.GetInt ("GameMode") != 3) {
					gameOver = true;

					speed = 0;
					ContactPoint contact = col.contacts [0];
					Quaternion rot = Quaternion.FromToRotation (Vector3.up, contact.normal);
					Vector3 pos = contact.point;
					Instantiate (explosion, pos, rot);

					StartCoroutine (ShowOverScreen ());
				}

				else {
					
						// In modes 2 and 3 the two cars are shifted 10000 units apart along their
						// local x axes and the player is slowed instead.
						slowCar = true;

						this.gameObject.transform.Translate (new Vector3 (10000, 0, 0));
						col.gameObject.transform.Translate (new Vector3 (-10000, 0, 0));

						speed = minSpeed;

						StartCoroutine (ResetCar ());
					
				}



			} else {

				ContactPoint contact = col.contacts [0];
				Quaternion rot = Quaternion.FromToRotation (Vector3.up, contact.normal);
				Vector3 pos = contact.point;
				Instantiate (hit, pos, rot);


			}

		}


	}

	/// <summary>
	/// Waits half a second so the crash plays out before the summary appears.
	/// </summary>
	IEnumerator ShowOverScreen () {
		yield return new WaitForSeconds (0.5f);
		InternalShowOverScreen ();
	}

	void InternalShowOverScreen() {

		GetComponent<AudioSource>().volume = 0;
		overScreen.transform.Find ("Score").GetComponent<Text> ().text = scoreText.text;
		overScreen.transform.Find ("Panel/Distance").GetComponent<Text> ().text = (dist / 200).ToString ("F");
		overScreen.transform.Find ("Panel/HSpeed").GetComponent<Text> ().text = highSpeedTimer.ToString ("F");
		overScreen.transform.Find ("Panel/Cut").GetComponent<Text> ().text = cutCount.ToString ();
		overScreen.transform.Find ("Panel/WrongWay").GetComponent<Text> ().text = wrongWayTimer.ToString ("F");

		overScreen.transform.Find ("Panel/DistanceMoney").GetComponent<Text> ().text = ((int)(dist / 20)).ToString ();
		overScreen.transform.Find ("Panel/HSpeedMoney").GetComponent<Text> ().text = ((int)(highSpeedTimer * 1.5f)).ToString ();
		overScreen.transform.Find ("Panel/CutMoney").GetComponent<Text> ().text = (cutCount * 3).ToString ();
		overScreen.transform.Find ("Panel/WrongwayMoney").GetComponent<Text> ().text = ((int)(wrongWayTimer * 3)).ToString ();

		// For example, dist 2000, 10 s at high speed, 4 passes and no wrong-way time give 100 + 15
		// + 12 + 0 = 127, tripled to 381 when SpawnMode is 0.
		int totalWonMoney = (int)(dist / 20) + (int)(highSpeedTimer * 1.5f) + (int)(wrongWayTimer * 3) + (cutCount * 3);

		if (PlayerPrefs.GetInt("SpawnMode") == 0)  {

			overScreen.transform.Find ("Image 1").gameObject.SetActive (true);
			totalWonMoney *= 3;
		} 

		overScreen.transform.Find ("Panel/TotalMoney").GetComponent<Text> ().text = totalWonMoney.ToString ();


		PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + totalWonMoney);
		overScreen.transform.Find ("Image/TotalMoney").GetComponent<Text> ().text = PlayerPrefs.GetInt ("totalMoney").ToString ();

		// The high score key is the mode number followed by "Score", e.g. "1Score".
		if (point > PlayerPrefs.GetInt(PlayerPrefs.GetInt("GameMode") + "Score")) {
			highScore = true;
			PlayerPrefs.SetInt ((PlayerPrefs.GetInt("GameMode")) + "Score", point);
			overScreen.transform.Find ("HighScore").gameObject.SetActive (true);
		} else {
			highScore = false;
			overScreen.transform.Find ("HighScore").gameObject.SetActive (highScore);
		}

		overScreen.SetActive (true);
		cdMan.HidePanel ();

		StartCoroutine (ShowStartAppAds ());
	}

	/// <summary>
	/// After 0.1 s, resets the ad counter and freezes the game; Awake sets timeScale back to 1 on
	/// the next load.
	/// </summary>
	IEnumerator ShowStartAppAds() {

		yield return new WaitForSeconds (0.1f);

		PlayerPrefs.SetInt ("adCounter", 0);
		Time.timeScale = 0;

	}

	void OnTriggerEnter (Collider col) {

		// A pass scores only past a traffic car (one with AddConstantForce) when the speedometer
		// shows more than 95, and each AI car can score only once.
		if ((int)(speed * 5) > 95 && col.gameObject.GetComponent<AddConstantForce>() != null && (!col.gameObject.GetComponent<AddConstantForce>().collided)) {

			// Flagging the car stops it from scoring again on later trigger entries.
			col.gameObject.GetComponent<AddConstantForce>().collided = true;

			pointText.gameObject.SetActive (true);

			// The first pass scores 100; each pass before HideText runs raises the multiplier, so
			// a three-pass chain gives 100 + 200 + 300.
			if (combo == false) {

				cutCount++;

				comboPoint = 1;

				pointText.text = "100";
				combo = true;

				point += 100;
				scoreText.text = point.ToString ();

			} else {

				cutCount++;

				// Stopping by name works because HideText is always started by name, and it
				// restarts the 2.5 s combo window.
				StopCoroutine ("HideText");

				comboPoint++;

				pointText.text = "Combo! 100x" + comboPoint;
				combo = true;

				point += 100 * comboPoint;
				scoreText.text = point.ToString ();

			}

			StartCoroutine ("HideText");

		} 

		// Wrong-way time counts only in GameMode 1, but leaving the trigger clears it in any mode.
		if (PlayerPrefs.GetInt ("GameMode") == 1 && (col.gameObject.tag == "WrongWayTrigger")) {

			wrongWay = true;

			wrongWayPanel.SetActive (true);
		}
	}

	void OnTriggerExit (Collider col) {

		if (col.gameObject.tag == "WrongWayTrigger") {

			wrongWay = false;

			wrongWayPanel.SetActive (false);

		}

	}

	/// <summary>
	/// Once timer (2.5 s) passes with no new pass, the combo ends and the popup hides.
	/// </summary>
	IEnumerator HideText() {
		yield return new WaitForSeconds (timer);
		combo = false;

		pointText.gameObject.SetActive (false);
	}

	/// <summary>
	/// Fades pointText between the two colours over about 0.42 s (1/2.4).
	/// </summary>
	IEnumerator LerpText(Color fromLerp, Color toLerp) {
		float tParam = 0f;
		float speed = 2.4f;
		while (tParam < 1) {

			tParam += Time.deltaTime * speed;
			pointText.color = Color.Lerp (fromLerp, toLerp, tParam);

			yield return null;

		}
	}



	/// <summary>
	/// Within the band (1.89, 2.75), pitch is 1.9 + (speed − tempMinSpeed)/6, e.g. 8 → 14 gives
	/// 2.9. Leaving the band resets the pitch to 1.9, rebases tempMinSpeed and counts a gear shift.
	/// </summary>
	void SetCarPitch (float mSpeed) {
		
		if (GetComponent<AudioSource>().pitch < 2.75f && GetComponent<AudioSource>().pitch > 1.89f) {
				
			GetComponent<AudioSource>().pitch = 1.9f + (mSpeed - tempMinSpeed) / (cnt2 - 6);

		} else {
			
			GetComponent<AudioSource>().pitch = 1.9f;

			tempMinSpeed = mSpeed;

			gearShifts++;
		}


	}
}
