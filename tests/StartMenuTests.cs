/*
 * Exercises the start menu, which is reopened before every fact: loading the garage directly or
 * asynchronously, settings that persist, the single music box and ad calls. The settings fact
 * calls the slider callbacks itself after setting the values. Persistence is checked by opening
 * the scene again.
 */
using StartApp;
using UnityEngine;
using Xunit;

public class StartMenuTests : SceneTest {

	/// <summary>
	/// xUnit builds a new instance for each fact, so every fact begins on a freshly opened
	/// StartScene.
	/// </summary>
	public StartMenuTests () {
		Scenes.Open ("StartScene");
	}

	[Fact]
	public void StartButtonShowsTheLoadingPanelAndLoadsTheGarage () {
		Tap ("Canvas/ButtonPanel/StartBtn");
		Assert.True (Shown ("Canvas/LoadingPanel"));
		PlayerLoop.Frame ();
		Assert.Equal ("CarSelect", Scene);
	}

	[Fact]
	public void AsyncLoadHoldsTheGarageUntilTheCarAnimationStops () {
		// The garage button starts the panel and loading-text animations. The load is held back,
		// so the scene is still StartScene after 1 s and CarSelect only after 2 s.
		Tap ("Canvas/ButtonPanel/GarageBtn");
		Assert.True (Get ("Canvas/ButtonPanel").GetComponent<Animation> ().isPlaying);
		Assert.True (Get ("Canvas/LoadingText").GetComponent<Animation> ().isPlaying);
		Run (1);
		Assert.Equal ("StartScene", Scene);
		// 400 degrees a second: one whole turn and 40 degrees.
		Assert.Equal (40, Get ("Car/Wheel1").transform.localEulerAngles.x, 2);
		Run (1);
		Assert.Equal ("CarSelect", Scene);
	}

	[Fact]
	public void SettingsPanelOpensClosesAndKeepsVolumesAndQuality () {
		Tap ("Canvas/ButtonPanel/SettingsBtn");
		Assert.True (Shown ("Canvas/SettingsPanel"));
		StartSceneManager menu = Get ("StartSceneManager").GetComponent<StartSceneManager> ();
		// Setting a slider's value here does not invoke its callback, so each change is followed
		// by a direct call to store it.
		menu.musicSlider.value = 0.25f;
		menu.OnMusicValChanged ();
		menu.soundSlider.value = 0.5f;
		menu.OnSoundValChanged ();
		// The Quality4 button sets quality level 3.
		Tap ("Canvas/SettingsPanel/Quality4");
		Assert.Equal (3, QualitySettings.GetQualityLevel ());
		Tap ("Canvas/SettingsPanel/BackBtn");
		Assert.False (Shown ("Canvas/SettingsPanel"));

		// Reopening the scene loads the saved volumes back into the sliders.
		Scenes.Open ("StartScene");
		menu = Get ("StartSceneManager").GetComponent<StartSceneManager> ();
		Assert.Equal (0.25f, menu.musicSlider.value);
		Assert.Equal (0.5f, menu.soundSlider.value);
	}

	[Fact]
	public void MusicBoxIsKeptOnceAndFollowsMusicVal () {
		// musicVal defaults to 1. The music box picks up a new value within one frame.
		Assert.Equal (1f, PlayerPrefs.GetFloat ("musicVal"));
		PlayerPrefs.SetFloat ("musicVal", 0.4f);
		PlayerLoop.Frame ();
		Assert.Equal (0.4f, GameObject.Find ("MusicBox").GetComponent<AudioSource> ().volume);

		GameObject box = GameObject.Find ("MusicBox");
		// Two reloads still leave only the original music box, so it is kept across loads and no
		// duplicate is made.
		Application.LoadLevel ("StartScene");
		PlayerLoop.Frame ();
		Application.LoadLevel ("StartScene");
		PlayerLoop.Frame ();
		Assert.Equal (new[] { box }, GameObject.FindGameObjectsWithTag ("MusicBox"));
	}

	[Fact]
	public void AdsStartAndAskForTheSplashOnEachGuiPass () {
		Assert.True (StartAppWrapper.initialized);
		int before = StartAppWrapper.splashRequests;
		// Each OnGUI pass asks the ad wrapper for one splash. The wrapper is already initialized
		// when the scene opens.
		Get ("StartSceneManager").SendMessage ("OnGUI");
		Assert.Equal (before + 1, StartAppWrapper.splashRequests);
	}
}
