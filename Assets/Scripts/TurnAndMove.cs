/*
 * Spins its object every frame, each axis at its own rate in degrees per second.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TurnAndMove : MonoBehaviour
{
	public float angleX = 45f;
	public float angleY = 45f;
	public float angleZ = 45f;

	public void Update()
	{
		// Scaling by deltaTime keeps the spin speed independent of frame rate.
		transform.Rotate(new Vector3(angleX, angleY, angleZ) * Time.deltaTime);
	}
}
