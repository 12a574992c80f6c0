// Stand-in for the AdColony rewarded-video SDK (written here from its callers, not its code):
// there is no video here, so ShowVideoAd reports the video as watched to the end at once.
using System;

public static class AdColony {
	public static Action<bool> OnVideoFinished;

	public static void ShowVideoAd (string zoneId) {
		if (OnVideoFinished != null) {
			OnVideoFinished (true);
		}
	}
}
