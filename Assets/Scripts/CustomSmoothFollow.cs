using UnityEngine;

/// <summary>
/// Keeps the camera's starting x offset from the target while y and z stay fixed.
/// </summary>
public class CustomSmoothFollow : MonoBehaviour {
    public Transform target;
    public float distance;
    // Use this for initialization
    void Start () {
		distance = target.position.x - transform.position.x;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position = new Vector3(target.position.x-distance, transform.position.y, transform.position.z);
	}
}
