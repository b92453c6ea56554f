// Stand-in for the Standard Assets CarController: a plain car with no physics that drives the
// object it is on.
using System;
using UnityEngine;

public class CarController : MonoBehaviour {
	public float TopSpeed = 20;
	public float Acceleration = 10;
	public float TurnRate = 3;
	public float CurrentSpeed;

	/// <summary>accel from -1 to 1 moves the speed toward that share of TopSpeed (braking, then
	/// reversing, when negative); steering turns in proportion to the speed.</summary>
	public void Move (float steering, float accel) {
		float target = accel * TopSpeed;
		float step = Acceleration * Time.deltaTime;
		CurrentSpeed = Math.Abs (target - CurrentSpeed) <= step ? target : CurrentSpeed + Math.Sign (target - CurrentSpeed) * step;
		transform.Rotate (Vector3.up * (steering * CurrentSpeed * TurnRate * Time.deltaTime));
		transform.Translate (Vector3.forward * (CurrentSpeed * Time.deltaTime));
	}
}
