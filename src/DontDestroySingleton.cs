/*
 * Survives scene loads, carrying the garage's chosen car index and color into gameplay, along with
 * per-scene load counters sent to analytics.
 */
using UnityEngine;

public class DontDestroySingleton : MonoBehaviour {

	private static DontDestroySingleton instance;
	public static DontDestroySingleton Instance { get; private set; }

	public int spawnCarIndex;
	public Color spawnCarColor;
	public int spawnCarColorIndex;

	public int garageSceneLoadCounter;

	public int gameplaySceneLoadCounter;

	void Awake () {
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

}
