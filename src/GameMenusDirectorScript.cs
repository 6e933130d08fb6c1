/*
 * Runs the gameplay scene's menus: pause, in-app shop, cash display, the main-quest banner,
 * respawn and repair buttons, and a timed ad offer. Update runs a countdown that pops the ad
 * notifier. Its shrinking bar either ends in a plain video ad or is cut short when the player
 * picks a rewarded ad. Pausing here also pauses the car through GameplayDirector. Cash text is
 * reread from PersistentPlayerData after IAP and ad rewards, and respawns are free until a
 * per-scene allowance runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMenusDirectorScript : MonoBehaviour {

	private static GameMenusDirectorScript instance;
	public static GameMenusDirectorScript Instance { get; private set; }

	public Text cashIndicatorText;

	public GameObject loadingContainer;

	public GameObject pauseMenuContainer;
	public GameObject inappShopContainer;
	public GameObject cashContainer;

	public GameObject adNotifierContainer;
	public Image adNotifierIndicator;
	public Text adNotifierTitle;
	/// <summary>
	/// Size of the countdown bar, captured in Awake; each notifier run restores it before
	/// shrinking.
	/// </summary>
	private Vector2 adNotifierIndicatorOriginalSize;
	private float adNotifierIndicatorReduceSpeed = 80f;
	private float adsTimer;
	/// <summary>
	/// Seconds between ad offers after the first one, which Awake schedules at 60 seconds.
	/// </summary>
	private float adsEverySecs = 120f;

	public GameObject respawnNeedToWatchAdImage;
	public int freeRespawnsMax = 10;
	/// <summary>
	/// Set to freeRespawnsMax in Awake and lowered by one per free respawn; at zero, the respawn
	/// button shows a rewarded ad instead.
	/// </summary>
	public int freeRespawnsCount;

	public GameObject mainQuestContainer;
	public Text mainQuestText;
	/// <summary>
	/// Seconds the quest banner stays up; Update counts it down and hides the banner at zero.
	/// </summary>
	private float mainQuestContainerLifetime;
	private float mainQuestContainerMaxLifetime = 5f;

	public GameObject socialButtonsContainer;

	public void SetPauseMenuVisible (bool value) {
		pauseMenuContainer.SetActive(value);
		cashContainer.SetActive(value);
		socialButtonsContainer.SetActive (value);
		GameplayDirector.Instance.SetGameplayPause (value);
		if (value) {
			AudioSourceObject.instance.PlayClickForwardSound();
		} else {
			AudioSourceObject.instance.PlayClickBackSound();
		}
	}

	public void SetInAppShopVisible (bool value) {
		inappShopContainer.SetActive(value);
		if (value) {
			AudioSourceObject.instance.PlayClickForwardSound();
		} else {
			AudioSourceObject.instance.PlayClickBackSound();
		}
	}

	public void SetAdsNotifierVisible (bool value) {
		adNotifierContainer.SetActive(value);
		if (value) {
			StartCoroutine ("ReduceAdNotifierIndicator");
			AudioSourceObject.instance.PlayNotificationSound();
		}
	}

	public void PressPayedAds () {
		AudioSourceObject.instance.PlayClickForwardSound();
		// Stopping the countdown here means the bar never reaches its end, so the skip analytics
		// and the plain video ad are not triggered. The string form matches the name used to start
		// it.
		StopCoroutine("ReduceAdNotifierIndicator");
		SetAdsNotifierVisible(false);
		PlayRewardedAd ();
	}

	public void PlayRewardedAd () {
		Debug.Log ("Trying to play rewarded video ad");
		AnalyticsDirector.Instance.AdsBlockClick();
		SDK.Instance.ShowAds(AdsTypes.REWARDED_VIDEO);
	}

	public void PressRespawnButton () {
		AudioSourceObject.instance.PlayClickForwardSound();
		// With the default max of 10, ten presses respawn the car and the tenth also shows the ad
		// image; the eleventh press only shows a rewarded ad.
		if (freeRespawnsCount == 0) {
			SDK.Instance.ShowAds(AdsTypes.REWARDED_VIDEO);
		} else {
			GameplayDirector.Instance.RespawnPlayerCar ();
			if (--freeRespawnsCount == 0) {
				respawnNeedToWatchAdImage.SetActive(true);
			}
		}
	}

	public void PressRepairButton () {
		GameplayDirector.Instance.RepairPlayerCar ();
		AudioSourceObject.instance.PlayClickForwardSound();
	}

	public void RestartLevel () {
		AudioSourceObject.instance.PlayClickForwardSound();
		loadingContainer.SetActive(true);
		SceneManager.LoadScene ("gameplayScene");
	}

	public void ReturnToGarage () {
		AudioSourceObject.instance.PlayClickForwardSound();
		loadingContainer.SetActive(true);
		SceneManager.LoadScene ("garageScene");
	}

	public void pressShopItem (int shopItemIndex) {
		AudioSourceObject.instance.PlayClickForwardSound();
		PersistentPlayerData.Instance.buyRealCash (shopItemIndex);
	}

	/// <summary>
	/// The amount is not used; the cash text is reread from PersistentPlayerData instead.
	/// </summary>
	private void Rewarded (int howMuch) {
		AudioSourceObject.instance.PlayRewardSound();
		cashIndicatorText.text = PersistentPlayerData.Instance.GetPlayerCash.ToString();
	}

	public void ShowMainQuestProgress (int collectedBonuses, int totalBonuses) {
		mainQuestText.text = collectedBonuses + "/" + totalBonuses + " Collected";
		mainQuestContainer.SetActive(true);
		// Resetting the lifetime keeps the banner up for the full 5 seconds after each new bonus.
		mainQuestContainerLifetime = mainQuestContainerMaxLifetime;
	}

	void Awake () {
		Instance = this;
		// Subscribes on every scene load; OnDestroy unsubscribes.
		IAPDirector.Rewarded += Rewarded;
		cashIndicatorText.text = PersistentPlayerData.Instance.GetPlayerCash.ToString();
		adNotifierIndicatorOriginalSize = new Vector2 (adNotifierIndicator.rectTransform.rect.width, adNotifierIndicator.rectTransform.rect.height);
		adsTimer = 60f;
		freeRespawnsCount = freeRespawnsMax;
		StartCoroutine ("ShowMainQuest");
	}

	void OnDestroy () {
		IAPDirector.Rewarded -= Rewarded;
	}

	public void RewardPlayerWithUnskippableAd () {
		PersistentPlayerData.Instance.RewardPlayerWithUnskippableAd ();
		cashIndicatorText.text = PersistentPlayerData.Instance.GetPlayerCash.ToString();
		AudioSourceObject.instance.PlayRewardSound();
	}

	/// <summary>
	/// Shows the quest banner one second after the scene starts, with the full lifetime.
	/// </summary>
	IEnumerator ShowMainQuest () {
		yield return new WaitForSeconds(1f);
		mainQuestContainer.SetActive (true);
		mainQuestContainerLifetime = mainQuestContainerMaxLifetime;
		AudioSourceObject.instance.PlayNotificationSound();
	}
	
	void Update () {
		// The ad countdown pauses while the pause menu is open and never runs for players with the
		// no-ads flag.
		if (!pauseMenuContainer.activeSelf && !PersistentPlayerData.Instance.GetNoAds) {
			adsTimer -= Time.deltaTime;
			if (adsTimer <= 0) {
				adsTimer = adsEverySecs;
				SetAdsNotifierVisible (true);
			}
		}
		if (mainQuestContainer.activeSelf) {
			if (mainQuestContainerLifetime > 0) {
				mainQuestContainerLifetime -= Time.deltaTime;
			} else {
				mainQuestContainer.SetActive(false);
			}
		}
	}


	/// <summary>
	/// Shrinks the bar's width by 80 units per second of unpaused time, so a 240-wide bar empties
	/// in about 3 seconds; frames with the pause menu open leave it unchanged.
	/// </summary>
	IEnumerator ReduceAdNotifierIndicator () {
		adNotifierIndicator.rectTransform.sizeDelta = adNotifierIndicatorOriginalSize;
		float targetWidth = adNotifierIndicator.rectTransform.rect.width;
		while (targetWidth > 0) {
			if (!pauseMenuContainer.activeSelf) {
				targetWidth -= adNotifierIndicatorReduceSpeed * Time.deltaTime;
				adNotifierIndicator.rectTransform.sizeDelta = new Vector2 (targetWidth, adNotifierIndicator.rectTransform.rect.height);
			}
			
			yield return null;
		}
		// Reached only when the bar runs out, meaning the player let the offer lapse.
		SetAdsNotifierVisible(false);
		AnalyticsDirector.Instance.AdsBlockSkip();
		SDK.Instance.ShowAds(AdsTypes.VIDEO);
	}

}
