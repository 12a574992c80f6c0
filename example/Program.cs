// The start: plays the engine's part for one session as a player would (taps, the pedal, a close
// pass and a crash sent as the host's events) and prints what the screen shows at each step.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Reads a label through Scenes.Get, so the first part of the path must be an active root,
	/// while later parts may lie under hidden objects.
	/// </summary>
	static string Text (string path) {
		return Scenes.Get (path).GetComponent<Text> ().text;
	}

	public static void Main () {
		Scenes.Register ();
		// Register has mapped each scene name to a builder, and the frame that follows runs the
		// new scene's first frame, as Scenes.Open does.
		Application.LoadLevel ("StartScene");
		PlayerLoop.Frame ();
		Console.WriteLine ("[" + SceneManager.loadedScene + "] music volume " + GameObject.Find ("MusicBox").GetComponent<AudioSource> ().volume);

		Console.WriteLine ("> tap Start");
		Scenes.Tap ("Canvas/ButtonPanel/StartBtn");
		// Read between the tap and the next frame, so it shows only what the tap itself changed.
		Console.WriteLine ("loading panel shown: " + Scenes.Get ("Canvas/LoadingPanel").activeSelf);
		PlayerLoop.Frame ();
		// The three Stats labels are the VAL texts that Scenes.CarSelect builds under
		// Canvas/Stats, and currentCar is read straight from PlayerPrefs.
		Console.WriteLine ("[" + SceneManager.loadedScene + "] money " + Text ("Canvas/TotalMoney") + ", car " + PlayerPrefs.GetInt ("currentCar")
			+ ": brake " + Text ("Canvas/Stats/FRENVAL") + ", steer " + Text ("Canvas/Stats/MANEVRAVAL") + ", speed " + Text ("Canvas/Stats/HIZIVMEVAL"));

		Console.WriteLine ("> tap Play");
		Scenes.Tap ("Canvas/PlayBtn");
		PlayerLoop.Frame ();
		// Scenes.Loading gives NextLevel the level name Race and camBg (0.4, 0.6, 0.9), and the
		// camera is read here after one frame of that scene.
		Console.WriteLine ("[" + SceneManager.loadedScene + "] sky colour " + Camera.main.backgroundColor.r + ", " + Camera.main.backgroundColor.g + ", " + Camera.main.backgroundColor.b
			+ " for level " + GameObject.Find ("NextLevel").GetComponent<CurrentLevel> ().currentLevel);
		PlayerLoop.Frame ();
		Console.Write ("[" + SceneManager.loadedScene + "] countdown:");
		string shown = null;
		// Steps one frame at a time until startG in PlayerPrefs is 1, and the loop has no other
		// exit. Only changes of the countdown text are printed, so each value appears once.
		while (PlayerPrefs.GetInt ("startG") != 1) {
			PlayerLoop.Frame ();
			if (Text ("Canvas/CountdownText") != shown) {
				shown = Text ("Canvas/CountdownText");
				Console.Write (" " + shown);
			}
		}
		Console.WriteLine ();

		Console.WriteLine ("> hold the gas pedal");
		// The pedal press is a direct call, and no OnPointerUp is sent later in this run.
		GameObject.Find ("Gas").GetComponent<GasScript> ().OnPointerDown ();
		for (int second = 1; second <= 5; second++) {
			// Run(1) advances one second of play, so the five passes print once a second.
			PlayerLoop.Run (1);
			Console.WriteLine (second + " s: speed " + Text ("MainPanel/Speed") + ", " + Text ("MainPanel/Distance") + ", score " + Text ("MainPanel/Score"));
		}

		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		// traffic[0] and traffic[1] need at least two active AICar objects, and each Traffic
		// prefab in Scenes holds three.
		GameObject[] traffic = GameObject.FindGameObjectsWithTag ("AICar");
		Console.WriteLine ("> pass close by a traffic car");
		// Plays the host's trigger event: the method is called on every script of the player, with
		// the first traffic car's Collider as argument.
		player.SendMessage ("OnTriggerEnter", traffic[0].GetComponent<Collider> ());
		Console.WriteLine ("shown " + Text ("MainPanel/Point") + ", score " + Text ("MainPanel/Score"));

		Console.WriteLine ("> crash into the next one");
		// A hand-built crash: relativeVelocity is the player's velocity minus the second car's,
		// with one contact at that car's position and a normal along -x.
		player.SendMessage ("OnCollisionEnter", new Collision {
			gameObject = traffic[1],
			relativeVelocity = player.GetComponent<Rigidbody> ().velocity - traffic[1].GetComponent<Rigidbody> ().velocity,
			contacts = new[] { new ContactPoint { point = traffic[1].transform.position, normal = new Vector3 (-1, 0, 0) } }
		});
		// A further second of frames before the game-over screen is read.
		PlayerLoop.Run (1);
		Console.WriteLine ("game over: score " + Text ("Canvas/OverScreen/Score") + ", distance " + Text ("Canvas/OverScreen/Panel/Distance")
			+ " km, high speed " + Text ("Canvas/OverScreen/Panel/HSpeed") + " s, close passes " + Text ("Canvas/OverScreen/Panel/Cut")
			+ ", wrong way " + Text ("Canvas/OverScreen/Panel/WrongWay") + " s");
		// HighScore is reached with Scenes.Get, which also walks hidden children, so activeSelf
		// can report either state.
		Console.WriteLine ("money won " + Text ("Canvas/OverScreen/Panel/TotalMoney") + ", totalMoney " + Text ("Canvas/OverScreen/Image/TotalMoney")
			+ (Scenes.Get ("Canvas/OverScreen/HighScore").activeSelf ? ", new high score" : ""));
	}
}
