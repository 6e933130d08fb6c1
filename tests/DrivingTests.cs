/*
 * Drives the spawned car through scripted acts and checks the input values its controller ends up
 * with. The checks cover steering that moves gradually to full lock and back, reverse acting as a
 * brake before it drives backwards, the handbrake and the reset key, and the Ctrl key that turns
 * reverse into backward throttle when continuous reverse is off. Each test starts through Car from
 * a fresh launch already in gameplay.
 */
using EVP;
using UnityEngine;
using Xunit;

public class DrivingTests : Play {

	VehicleController Car () {
		// The car is looked up by its clone name only after Drive has reached gameplay.
		Drive ();
		return Named ("Ram(Clone)").GetComponent<VehicleController> ();
	}

	[Fact]
	public void SteeringRampsInWhileHeldAndBackWhenLetGo () {
		VehicleController car = Car ();
		Acts ("DriveControllerScript.RightSteer true");
		// Right after the press, with no wait, the input is expected to be only partway toward 1,
		// which shows it ramps rather than jumping.
		Assert.InRange (car.steerInput, 0.01f, 0.5f);
		Acts ("wait 0.5");
		Assert.Equal (1, car.steerInput);
		// Switching sides in one act list checks that the value travels from +1 all the way to -1
		// within half a second.
		Acts ("DriveControllerScript.RightSteer false", "DriveControllerScript.LeftSteer true", "wait 0.5");
		Assert.Equal (-1, car.steerInput);
		Acts ("DriveControllerScript.LeftSteer false", "wait 0.5");
		Assert.Equal (0, car.steerInput);
	}

	[Fact]
	public void ReverseBrakesWhileMovingForwardThenDrivesBackwards () {
		VehicleController car = Car ();
		Acts ("DriveControllerScript.Throttle true", "wait 1");
		Assert.True (car.speed > 1);
		Acts ("DriveControllerScript.Throttle false", "DriveControllerScript.Reverse true");
		// While the car still moves forward, reverse reads as full brake with zero throttle; only
		// after the 2 second wait does it read as -1 throttle with negative speed.
		Assert.Equal (0, car.throttleInput);
		Assert.Equal (1, car.brakeInput);
		Acts ("wait 2");
		Assert.Equal (-1, car.throttleInput);
		Assert.True (car.speed < 0);
	}

	[Fact]
	public void HandbrakeIsPassedOnAndTheResetKeyResetsTheCar () {
		VehicleController car = Car ();
		Acts ("DriveControllerScript.HandBreak true");
		Assert.Equal (1, car.handbrakeInput);
		Acts ("DriveControllerScript.HandBreak false", "DriveControllerScript.Throttle true", "wait 1");
		// Acts returns only what its own acts printed, so the reset message has to come from the
		// Return key press and not from earlier driving.
		Assert.Contains ("Vehicle reset: Ram(Clone)", Acts ("key Return", "wait 0.02"));
		Assert.True (car.speed < 1);
	}

	[Fact]
	public void WithoutContinuousReverseOnlyCtrlTurnsReverseIntoBackwardThrottle () {
		VehicleController car = Car ();
		// Turned off before any input so that the reverse press is read under this setting.
		car.GetComponent<VehicleButtonInput> ().continuousForwardAndReverse = false;
		Acts ("DriveControllerScript.Reverse true");
		Assert.Equal (0, car.throttleInput);
		Assert.Equal (1, car.brakeInput);
		Acts ("key LeftControl");
		Assert.Equal (-1, car.throttleInput);
		Assert.Equal (0, car.brakeInput);
	}
}
