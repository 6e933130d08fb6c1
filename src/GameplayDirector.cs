/*
 * Sets up and runs a gameplay session: it spawns the car chosen in the garage, paints it, and
 * forwards pause, respawn and repair requests to it as Unity messages. It counts collected bonuses
 * against a fixed total of 20 and rewards each pickup. It also sends periodic play-time ticks and
 * a scene-load count to analytics and keeps a guide arrow above the car. Menus and bonus pickups
 * reach it through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameplayDirector : MonoBehaviour {

	private static GameplayDirector instance;
	public static GameplayDirector Instance { get; private set; }

	/// <summary>
	/// Spawned in Awake; every message method and the arrow tracking in Update depend on it.
	/// </summary>
	private GameObject theCar;

	public Transform ramPrefab;
	public Transform jeepPrefab;
	public Transform chargerPrefab;
	public Transform supraPrefab;
	public Transform skylinePrefab;
	public Transform nissan350zPrefab;
	public Transform zr1Prefab;
	public Transform tankPrefab;

	public GameObject spawnPoint;
	public GameObject mainCameraAnchor;

	private int totalAmountOfBonuses = 20;
	public GameObject greenArrow;

	private int collectedBonuses;

	private int totalGameplaySeconds;
	private float analyticsTickEverySeconds = 30f;
	private float analyticsTickTimer;

	public void SetGameplayPause (bool pause) {
		Instance.theCar.SendMessage("PauseMessage", pause);
	}

	public void RespawnPlayerCar () {
		Instance.theCar.SendMessage ("RespawnMessage");
	}

	public void RepairPlayerCar () {
		Instance.theCar.SendMessage ("RepairMessage");
	}

	/// <summary>
	/// The pickup that brings the count to 20 gets the all-bonuses reward instead of the
	/// single-bonus one. The count starts at zero on each scene load because the component is
	/// recreated.
	/// </summary>
	public void RewardBonusCollecting () {
		collectedBonuses++;
		GameMenusDirectorScript.Instance.ShowMainQuestProgress (collectedBonuses, totalAmountOfBonuses);
		if (collectedBonuses == totalAmountOfBonuses) {
			PersistentPlayerData.Instance.RewardPlayerForCollectingAllBonuses ();
		} else {
			PersistentPlayerData.Instance.RewardPlayerForCollectingBonus ();
		}
		AudioSourceObject.instance.PlayPurchaseSound();
	}

	void Awake () {
		Instance = this;
		StartCoroutine ("DelayedAnalyticsUpdate");
		analyticsTickTimer = analyticsTickEverySeconds;
		// Without the carry-over object, as when the gameplay scene starts on its own, the default
		// car spawns unpainted and no car pick is reported.
		if (DontDestroySingleton.Instance == null) { 
			Instance.theCar = Instantiate (ramPrefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
		} else {
			// Indexes 0 to 7 each pick one prefab and report its name to analytics.
			switch (DontDestroySingleton.Instance.spawnCarIndex) {
			case 0:
				Instance.theCar = Instantiate (ramPrefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
				AnalyticsDirector.Instance.PickCar ("Ram");
				break;
			case 1:
				Instance.theCar = Instantiate (jeepPrefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
				AnalyticsDirector.Instance.PickCar ("Jeep");
				break;
			case 2:
				Instance.theCar = Instantiate (chargerPrefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
				AnalyticsDirector.Instance.PickCar ("Charger");
				break;
			case 3:
				Instance.theCar = Instantiate (supraPrefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
				AnalyticsDirector.Instance.PickCar ("Supra");
				break;
			case 4:
				Instance.theCar = Instantiate (skylinePrefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
				AnalyticsDirector.Instance.PickCar ("Skyline");
				break;
			case 5:
				Instance.theCar = Instantiate (nissan350zPrefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
				AnalyticsDirector.Instance.PickCar ("Nissan350Z");
				break;
			case 6:
				Instance.theCar = Instantiate (zr1Prefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
				AnalyticsDirector.Instance.PickCar ("ZR1");
				break;
			case 7:
				Instance.theCar = Instantiate (tankPrefab, spawnPoint.transform.position, Quaternion.identity).gameObject;
				AnalyticsDirector.Instance.PickCar ("Tank");
				break;
			}
			// setPaint only recolors the body-color material, so passing every renderer in the car
			// leaves other parts untouched.
			foreach (MeshRenderer mesh in Instance.theCar.GetComponentsInChildren<MeshRenderer> ()) {
				GarageDirectorScript.setPaint (mesh, DontDestroySingleton.Instance.spawnCarColor);
			}
		}
	}

	IEnumerator DelayedAnalyticsUpdate () {
		yield return new WaitForSeconds(1f);
		if (DontDestroySingleton.Instance != null) {
			// Pre-increment makes the first gameplay load report 1; the counter lives on the
			// object that survives scene loads, so it keeps growing across loads.
			AnalyticsDirector.Instance.LoadGameplayScene (++DontDestroySingleton.Instance.gameplaySceneLoadCounter);
		}
	}
	
	void Update () {
		analyticsTickTimer -= Time.deltaTime;
		if (analyticsTickTimer <= 0) {
			// Adds a literal 30 that matches the default interval, so after 90 seconds the
			// reported totals are 30, 60 and 90. Changing analyticsTickEverySeconds alone would
			// stop the total from matching elapsed time.
			totalGameplaySeconds += 30;
			analyticsTickTimer = analyticsTickEverySeconds;
			AnalyticsDirector.Instance.GameplayTick(totalGameplaySeconds);
		}
		if (greenArrow.activeSelf) {
			// While the arrow is shown, it is placed 2.5 units above the car's local position each
			// frame.
			greenArrow.transform.localPosition = new Vector3 (theCar.transform.localPosition.x, theCar.transform.localPosition.y + 2.5f, theCar.transform.localPosition.z);
		}
	}
}
