// Stand-in for the Unity engine's player loop (written here, not Unity's code): the host calls
// Frame once per frame; it runs pending Awake and Start calls, FixedUpdate, a physics step that
// moves rigidbodies by their velocity, Update, coroutine steps and LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class PlayerLoop {

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public float until;
		}

		static List<Routine> routines = new List<Routine> ();

		/// <summary>Runs one frame of the given length; Time.deltaTime is that length times Time.timeScale.</summary>
		public static void Frame (float seconds = 0.02f) {
			SceneManager.ActivateLoadedScene ();
			List<Routine> running = routines.ToList ();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Wake ();
			Call ("FixedUpdate");
			foreach (Rigidbody body in Live<Rigidbody> ()) {
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			Call ("Update");
			foreach (Routine routine in running) {
				Step (routine);
			}
			Call ("LateUpdate");
		}

		/// <summary>Runs frames of 0.02 seconds for the given seconds of real time.</summary>
		public static void Run (float seconds) {
			for (int frame = 0; frame < Math.Round (seconds / 0.02f); frame++) {
				Frame ();
			}
		}

		/// <summary>Drops every object, kept ones too, every coroutine and pending load, and restarts time.</summary>
		public static void Clear () {
			foreach (GameObject go in GameObject.scene.Where (go => go.transform.parent == null).ToList ()) {
				Object.Destroy (go);
			}
			routines.Clear ();
			SceneManager.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
		}

		internal static List<T> Live<T> () {
			return GameObject.scene.Where (go => go.activeInHierarchy).SelectMany (go => go.components).OfType<T> ().ToList ();
		}

		static bool Alive (MonoBehaviour behaviour) {
			return behaviour && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Awaken () {
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour> ()) {
				if (!behaviour.awoken && Alive (behaviour)) {
					behaviour.awoken = true;
					Invoke (behaviour, "Awake");
				}
			}
		}

		static void Wake () {
			while (Live<MonoBehaviour> ().Any (b => !b.started)) {
				Awaken ();
				foreach (MonoBehaviour behaviour in Live<MonoBehaviour> ()) {
					if (behaviour.awoken && !behaviour.started && Alive (behaviour)) {
						behaviour.started = true;
						Invoke (behaviour, "Start");
					}
				}
			}
		}

		static void Call (string methodName) {
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour> ()) {
				if (behaviour.started && Alive (behaviour)) {
					Invoke (behaviour, methodName);
				}
			}
		}

		internal static object Invoke (MonoBehaviour behaviour, string methodName, params object[] args) {
			for (Type type = behaviour.GetType (); type != typeof (MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null) {
					return method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
				}
			}
			return null;
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body, string name) {
			Routine routine = new Routine { owner = owner, body = body, name = name };
			routines.Add (routine);
			Step (routine);
		}

		internal static void StopRoutine (MonoBehaviour owner, string name) {
			routines.RemoveAll (routine => routine.owner == owner && routine.name == name);
		}

		/// <summary>WaitForSeconds counts scaled time; an AsyncOperation waits until it is done.</summary>
		static void Step (Routine routine) {
			if (!routines.Contains (routine) || Time.time < routine.until
			    || routine.body.Current is AsyncOperation && !((AsyncOperation)routine.body.Current).isDone) {
				return;
			}
			if (!Alive (routine.owner) || !routine.body.MoveNext ()) {
				routines.Remove (routine);
			} else if (routine.body.Current is WaitForSeconds) {
				routine.until = Time.time + ((WaitForSeconds)routine.body.Current).seconds;
			}
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		/// <summary>Scaled seconds since the host started.</summary>
		public static float time;
	}
}
