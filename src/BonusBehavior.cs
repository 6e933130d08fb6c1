/*
 * Spinning pickup that starts at a random yaw and turns 60 degrees per second; touching its
 * trigger hides it, rewards the player and reports its number to analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusBehavior : MonoBehaviour {

	public int thisBonusNum;

	private float rotationSpeed = 60f;
	
	void OnTriggerEnter () {
		gameObject.SetActive (false);
		GameplayDirector.Instance.RewardBonusCollecting ();
		AnalyticsDirector.Instance.CollectBonus (thisBonusNum);
	}

	void Start () {
		transform.Rotate (0, Random.Range (0, 180), 0);
	}
	
	void Update () {
		transform.Rotate (0, rotationSpeed * Time.deltaTime, 0);
	}

}
