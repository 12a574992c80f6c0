// Stand-in for the AdColony rewarded-video SDK (written here from its callers, not its code):
// there is no video here, so ShowVideoAd reports that none was watched. Only a test sets
// videoWatched to report one watched to the end.
using System;

public static class AdColony {
	public static Action<bool> OnVideoFinished;
	public static bool videoWatched;

	public static void ShowVideoAd (string zoneId) {
		if (OnVideoFinished != null) {
			OnVideoFinished (videoWatched);
		}
	}
}
