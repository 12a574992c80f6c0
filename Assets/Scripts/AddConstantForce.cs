using UnityEngine;

/// <summary>
/// Drives a traffic car: pushes its Rigidbody with the same force every physics step.
/// </summary>
public class AddConstantForce : MonoBehaviour {

	public Vector3 force;
	/// <summary>
	/// Set once the player has passed this car, so it scores only once.
	/// </summary>
	public bool collided;

	void FixedUpdate () {
		GetComponent<Rigidbody> ().AddForce (force);
	}
}
