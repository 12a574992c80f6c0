using UnityEngine;

/// <summary>
/// The on-screen gas pedal. Its event trigger calls OnPointerDown and OnPointerUp; the pedal
/// counts as touched only while held once the countdown is over ("startG" 1).
/// </summary>
public class GasScript : MonoBehaviour {

	public bool touched;
	bool held;

	// Update is called once per frame
	void Update () {
		touched = held && PlayerPrefs.GetInt ("startG") == 1;
	}

	public void OnPointerDown () {
		held = true;
	}

	public void OnPointerUp () {
		held = false;
	}

	/// <summary>
	/// The direction the pedal pushes the car: forward.
	/// </summary>
	public virtual int GetMotor () {
		return 1;
	}
}
