/*
 * Holds the player's steering, throttle, reverse and handbrake flags as one shared input state.
 * Every property reads and writes the fields of the static instance set by the latest Awake, not
 * the object it is called on, so all callers see a single set of flags.
 */
using UnityEngine;


public class DriveControllerScript : MonoBehaviour
{
	public static DriveControllerScript instance;

	void Awake () {
		instance = this;
	}

	private bool leftSteer;
	private bool rightSteer;
	private bool throttle;
	private bool theReverse;
	private bool handBreak;

	public bool LeftSteer
	{
		get
		{
			return instance.leftSteer;
		}
		set
		{
			instance.leftSteer = value;
		}
	}

	public bool RightSteer
	{
		get
		{
			return instance.rightSteer;
		}
		set
		{
			instance.rightSteer = value;
		}
	}

	public bool Throttle
	{
		get
		{
			return instance.throttle;
		}
		set
		{
			instance.throttle = value;
		}
	}

	public bool Reverse
	{
		get
		{
			return instance.theReverse;
		}
		set
		{
			instance.theReverse = value;
		}
	}

	public bool HandBreak
	{
		get
		{
			return instance.handBreak;
		}
		set
		{
			instance.handBreak = value;
		}
	}

}
