// Stand-in for the UniRate rating plug-in (written here from its callers, not its code): it opens
// the store's rating page and records in PlayerPrefs that the player rated, so later loads see it.
using UnityEngine;

public class UniRate {
	static UniRate instance;

	public static UniRate Instance {
		get { return instance ?? (instance = new UniRate ()); }
	}

	public bool ratedAnyVersion {
		get { return PlayerPrefs.HasKey ("UniRateRated"); }
	}

	public void RateIfNetworkAvailable () {
		Application.OpenURL ("market://details?id=com.example.traffic");
		PlayerPrefs.SetInt ("UniRateRated", 1);
	}
}
