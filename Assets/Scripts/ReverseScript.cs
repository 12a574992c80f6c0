using UnityEngine;

/// <summary>
/// The on-screen brake pedal: held like the gas pedal, pushing the car backwards.
/// </summary>
public class ReverseScript : GasScript {

	public override int GetMotor () {
		return -1;
	}
}
