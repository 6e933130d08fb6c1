/*
 * Spins this object about its own Y axis at ratationSpeed degrees per second, scaled by frame time
 * so the speed does not depend on frame rate.
 */
using UnityEngine;

public class MainCameraRotator : MonoBehaviour {

	public float ratationSpeed = 5f;
	private Transform owner;
	private Vector3 rotationDir = Vector3.zero;
	private float time;

	public void Start()
	{
		owner = transform;
	}

	public void Update()
	{
		autoRotate ();

	}
	private void autoRotate()
	{
		time = Time.deltaTime;
		rotationDir = new Vector3 (0f, time * ratationSpeed, 0f);
		owner.Rotate (rotationDir, Space.Self);
	}

}
