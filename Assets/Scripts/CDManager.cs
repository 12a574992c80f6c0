using UnityEngine;
using UnityEngine.UI;

public class CDManager : MonoBehaviour {

	public GameObject mainPanel;
	public float cdR = 3.5f;
	public Text cd;
	public float fadeSpeed = 1.5f;

	/// <summary>
	/// Stays true until the fade-in image is nearly transparent; Update keeps calling StartScene
	/// until then.
	/// </summary>
	private bool sceneStarting = true;
	public Image img;

	void Awake() {

		// The fade starts from the background colour of the "NextLevel" object's CurrentLevel, so
		// the scene opens in that colour and then clears.
		img.color = GameObject.Find("NextLevel").GetComponent<CurrentLevel>().camBg;

	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// cdR falls by 2 per second. From 3.5 the player sees "3" and "2" and then START at 1 or
		// below. The step at 0 pushes it below zero so this block runs only once.
		if (cdR >= 0) {

			// Other scripts treat startG 0 as "countdown running", so it is written on every
			// countdown frame.
			PlayerPrefs.SetInt ("startG", 0);

			if (cdR > 2) {
				cd.text = "" + (int)cdR;
			}

			cdR -= Time.deltaTime * 2;

			if (cdR <= 1) {
				
				switch (PlayerPrefs.GetString ("lang")) {

				case "tr":
					cd.text = "BAŞLA!";
					break;

				default:
					cd.text = "START!";
					break;

				}


			} else {
				cd.text = "" + (int)cdR;
			}

			if (cdR <= 0) {

				// Setting startG to 1 marks the race as started.
				PlayerPrefs.SetInt ("startG", 1);


				cd.gameObject.SetActive (false);
				// Moves the panel under "Canvas" as its first child. Its local position and scale
				// are then set again so the move does not leave it offset or scaled.
				mainPanel.transform.parent = GameObject.Find ("Canvas").transform;
				mainPanel.transform.SetAsFirstSibling ();

				mainPanel.transform.localPosition = new Vector3 (0, 0, 0);
				mainPanel.transform.localScale = new Vector3 (1, 1, 1);

				cdR--;
			}
		}


		if (sceneStarting)
			StartScene ();


	}

	void FadeToClear () {
	
		// Lerp the colour of the image between itself and transparent.
		img.color = Color.Lerp (img.color, Color.clear, fadeSpeed * Time.deltaTime);
	}

	void StartScene () {
	
		// Fade the texture to clear.
		FadeToClear ();

		// If the texture is almost clear...
		if(img.color.a <= 0.05f)
		{
			// ... set the colour to clear and disable the image.
			img.color = Color.clear;
			img.gameObject.SetActive (false);
			sceneStarting = false;
		}
	}

	/// <summary>
	/// Detaching the panel from its parent removes it from the Canvas when the run ends.
	/// </summary>
	public void HidePanel () {
		
		mainPanel.transform.parent = null;
	}


}
