// Stand-in for the vehicle physics package (EVP): no physics. The controller keeps the inputs that
// it is given and moves its speed by throttle and brakes each physics step; the damage component has
// no damage model.
using System;
using UnityEngine;

namespace EVP {

	[RequireComponent (typeof (Rigidbody))]
	public class VehicleController : MonoBehaviour {

		const float Acceleration = 10f;
		const float Deceleration = 20f;

		public float steerInput;
		public float throttleInput;
		public float brakeInput;
		public float handbrakeInput;
		public float speed;

		/// <summary>
		/// A kinematic body is held still.
		/// </summary>
		void FixedUpdate () {
			if (GetComponent<Rigidbody> ().isKinematic) {
				speed = 0;
				return;
			}
			speed += throttleInput * Acceleration * Time.deltaTime;
			float braking = Math.Max (brakeInput, handbrakeInput) * Deceleration * Time.deltaTime;
			speed = speed > 0 ? Math.Max (0, speed - braking) : Math.Min (0, speed + braking);
		}

		public void ResetVehicle () {
			speed = 0;
			Console.WriteLine ("Vehicle reset: " + name);
		}
	}

	public class VehicleDamage : MonoBehaviour {

		public void Repair () {
			Console.WriteLine ("Vehicle repaired: " + name);
		}
	}
}
