// Stand-in for the ad network's SDK: it shows no ad and pays no reward; it prints the kind of ad asked.
using System;
using UnityEngine;

public enum AdsTypes { VIDEO, REWARDED_VIDEO }

public class SDK : MonoBehaviour {

	public static SDK Instance { get; private set; }

	void Awake () {
		Instance = this;
	}

	public void ShowAds (AdsTypes type) {
		Console.WriteLine ("Ads: no ad shown for " + type);
	}
}
