/*
 * Start-menu controller that wires quality buttons and volume sliders to QualitySettings and
 * PlayerPrefs, and loads the CarSelect scene. AsyncLoad holds that scene back while the menu and
 * car animations play. Update releases it once the car animation stops, spinning the wheels until
 * then.
 */
using UnityEngine;
using System.Collections;
using StartApp;
using UnityEngine.UI;

public class StartSceneManager : MonoBehaviour
{
    public GameObject settingsPan;
    public GameObject car;
    public GameObject butPan;
    public GameObject wheel1;
    public GameObject wheel2;
    public GameObject wheel3;
    public GameObject wheel4;
	public GameObject animTextLoading;
    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;
    public Button btn5;
    public Slider musicSlider;
    public Slider soundSlider;
    AsyncOperation async;
    /// <summary>
    /// AsyncLoad sets this at the same moment it sets started to true, so Update never reads it
    /// unset.
    /// </summary>
    AsyncOperation carSelectLoad;
    public Slider slider;

    bool start = false;

    bool started = false;

    public GameObject loadingPan;
	// Use this for initialization
	void Start ()
    {
        StartAppWrapper.init();
        btn1.onClick.AddListener(() => {
            SetQuality(0);
        });
        btn2.onClick.AddListener(() => {
            SetQuality(1);
        });
        btn3.onClick.AddListener(() => {
            SetQuality(2);
        });
        btn4.onClick.AddListener(() => {
            SetQuality(3);
        });
        btn5.onClick.AddListener(() => {
            SetQuality(4);
        });
        // Missing keys read as 0, so on the first run both sliders start at zero.
        musicSlider.value = PlayerPrefs.GetFloat("musicVal");
        soundSlider.value = PlayerPrefs.GetFloat("soundVal");
    }

    void OnGUI()
    {
        StartAppWrapper.showSplash();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (started)
        {
            if (!car.GetComponent<Animation>().isPlaying)
            {
                // Once the car animation has finished, the preloaded scene is allowed to switch
                // in.
                carSelectLoad.allowSceneActivation = true;
            }
            else
            {
                // Each wheel turns 400 degrees per second about its local X axis, which at 60 fps
                // is about 6.7 degrees per frame.
                wheel1.transform.Rotate(Vector3.right * Time.deltaTime * 400);
                wheel2.transform.Rotate(Vector3.right * Time.deltaTime * 400);
                wheel3.transform.Rotate(Vector3.right * Time.deltaTime * 400);
                wheel4.transform.Rotate(Vector3.right * Time.deltaTime * 400);
            }
        }
	}

    public void AsyncLoad()
    {
        butPan.GetComponent<Animation>().Play();
        carSelectLoad = Application.LoadLevelAsync("CarSelect");
        // While this is false, the load stops short of activation until Update sets it to true.
        carSelectLoad.allowSceneActivation = false;

		animTextLoading.GetComponent<Animation> ().Play ();
        car.GetComponent<Animation>().Play();
        started = true;

    }

    public void StartBtnClick() {
        loadingPan.SetActive(true);
        LoadALevel("CarSelect");
        start = true;
    }

    public void SettingsBtnClick() {
        settingsPan.SetActive(true);
    }

    public void BackBtnClick() {
        settingsPan.SetActive(false);
    }

    public void OnMusicValChanged() {
        PlayerPrefs.SetFloat("musicVal", musicSlider.value);
    }

    public void OnSoundValChanged()
    {
        PlayerPrefs.SetFloat("soundVal", soundSlider.value);
    }

    private void LoadALevel(string levelName)
    {
        //start async operation
        async = Application.LoadLevelAsync(levelName);

        // The coroutine only waits on the operation, and the scene activates by itself when
        // loading ends.
        StartCoroutine(Load());

    }

    IEnumerator Load()
    {
        //return async operation
        yield return async;
    }

    /// <summary>
    /// The level is an index into the project's quality list, and the buttons pass 0 to 4.
    /// </summary>
    public void SetQuality(int level)
    {
        QualitySettings.SetQualityLevel(level);
    }
}
