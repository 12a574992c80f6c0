/*
 * Runs a reward panel that grants in-game money for following two social pages and for rating the
 * app. Completion is stored as PlayerPrefs keys, or as UniRate's rated flag, and Start reads these
 * to relabel and disable finished buttons. Each reward adds to "totalMoney" and shows winPanel
 * with a message localized by the "lang" key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LikeManager : MonoBehaviour {

	public GameObject winPanel;
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("fbLiked")) {
			transform.Find ("Fb/YesBtn/Text").GetComponent<Text> ().text = "LIKED";
			transform.Find ("Fb/YesBtn").GetComponent<Button>().interactable = false;
		}

		if (PlayerPrefs.HasKey ("twLiked")) {
			transform.Find ("Tw/YesBtn/Text").GetComponent<Text> ().text = "FOLLOWED";
			transform.Find ("Tw/YesBtn").GetComponent<Button>().interactable = false;
		}

		if (UniRate.Instance.ratedAnyVersion) {
			transform.Find ("Rate/YesBtn/Text").GetComponent<Text> ().text = "RATED";
			transform.Find ("Rate/YesBtn").GetComponent<Button>().interactable = false;
		}

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void FaceBook(){
		// Because of the HasKey guard, and because the flag is set before anything else, the 1000
		// reward is granted only once per stored preferences, even if the button is pressed again.
		if (!PlayerPrefs.HasKey ("fbLiked")) {
			PlayerPrefs.SetInt ("fbLiked", 1);
			Application.OpenURL ("https://www.facebook.com/example-studio");
			transform.Find ("Fb/YesBtn/Text").GetComponent<Text> ().text = "LIKED";
			transform.Find ("Fb/YesBtn").GetComponent<Button>().interactable = false;
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 1000);
			// Only "tr" selects Turkish text; any other or missing language falls back to English.
			switch (PlayerPrefs.GetString ("lang")) {
			case "tr":
				ShowWinPanel ("TEBRİKLER, 1000 PARA KAZANDINIZ.");
				break;
			default:
				ShowWinPanel ("CONGRATULATIONS, YOU WON 1000 MONEY.");
				break;
			}
		}
	}
	public void Twitter(){
		if (!PlayerPrefs.HasKey ("twLiked")) {
			PlayerPrefs.SetInt ("twLiked", 1);
			Application.OpenURL ("https://twitter.com/example_game");
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 1000);

			transform.Find ("Tw/YesBtn/Text").GetComponent<Text> ().text = "FOLLOWED";
			transform.Find ("Tw/YesBtn").GetComponent<Button>().interactable = false;

			switch (PlayerPrefs.GetString ("lang")) {
			case "tr":
				ShowWinPanel ("TEBRİKLER, 1000 PARA KAZANDINIZ.");
				break;
			default:
				ShowWinPanel ("CONGRATULATIONS, YOU WON 1000 MONEY.");
				break;
			}
		}
	}
	public void Like(){
		// The rated flag is checked right after the rate request. The 2000 reward and the button
		// lock follow only when UniRate reports a rating for any version.
		UniRate.Instance.RateIfNetworkAvailable ();
		if (UniRate.Instance.ratedAnyVersion) {
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + 2000);

			transform.Find ("Rate/YesBtn/Text").GetComponent<Text> ().text = "RATED";
			transform.Find ("Rate/YesBtn").GetComponent<Button>().interactable = false;

			switch (PlayerPrefs.GetString ("lang")) {
			case "tr":
				ShowWinPanel ("TEBRİKLER, 2000 PARA KAZANDINIZ.");
				break;
			default:
				ShowWinPanel ("CONGRATULATIONS, YOU WON 2000 MONEY.");
				break;
			}
		}
	}
	void ShowWinPanel(string text){
		
		winPanel.transform.Find ("Image/Text").GetComponent<Text> ().text = text;
		winPanel.SetActive (true);
		// Clearing listeners before adding one keeps repeated ShowWinPanel calls from stacking
		// close handlers on the same button.
		winPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.RemoveAllListeners ();
		winPanel.transform.Find ("YesBtn").GetComponent<Button> ().onClick.AddListener (() => {
			winPanel.SetActive (false);
		});
	}
}
