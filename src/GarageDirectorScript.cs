/*
 * Drives the garage scene, where the player steps through the cars list with arrow buttons,
 * previews body colors, and buys locked cars or colors before playing. Ownership checks go through
 * PersistentPlayerData, and checkIfPickedCarOpened and checkIfPickedColorOpened switch the lock
 * panel, price text and Play button. A previewed color is kept only once it is owned:
 * lastOpenedColor holds the latest owned pick, and switching cars or closing the picker repaints
 * with it. Play writes the car index and that color to DontDestroySingleton and loads the gameplay
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GarageDirectorScript : MonoBehaviour {

	public GameObject loadingContainer;

	public static GarageDirectorScript Instance { get; private set; }


	public GameObject leftPickUIButton;
	public GameObject rightPickUIButton;

	public GameObject leftPickDisabled;
	public GameObject rightPickDisabled;

	public List<GameObject> cars;
	public List<MeshRenderer> carBodyMeshes;

	/// <summary>
	/// Index into cars of the car on show; it starts at 0, the car Start activates.
	/// </summary>
	private int currentPickedCar;

	private bool playButtonIsActive = true;
	public GameObject playButton;
	public GameObject playButtonDisabled;
	/// <summary>
	/// Setting it swaps between the live Play button and its disabled image, so exactly one of them
	/// is shown.
	/// </summary>
	public bool PlayButtonIsActive { 
		get { 
			return playButtonIsActive;
		} 
		set {
			playButtonIsActive = value;
			playButton.SetActive(playButtonIsActive);
			playButtonDisabled.SetActive(!playButtonIsActive);
		}
	}

	public GameObject blockedCarContainer;
	public Text blockedCarPriceText;
	public GameObject carColorsContainer;

	public GameObject carColorsPicker;
	public List<GameObject> colorLocks;
	private bool carColorPickerShow;
	/// <summary>
	/// Latest color the player both owns and picked, starting at index 0; the preview reverts to it
	/// and Play passes it on.
	/// </summary>
	private Color lastOpenedColor = ColorsData.GetColorByIndex(0);
	private int lastOpenedColorIndex;
	/// <summary>
	/// Color last pressed, owned or not; pressUnlockButton tries to buy this one.
	/// </summary>
	private int currentPickedCarColor;

	public Text cashIndicatorText;
	public GameObject inAppShopContainer;

	public void InAppShopShownTrigger () {
		bool newState = !inAppShopContainer.activeSelf;
		inAppShopContainer.SetActive (newState);
		if (newState) {
			AudioSourceObject.instance.PlayClickForwardSound();
		} else {
			AudioSourceObject.instance.PlayClickBackSound();
		}
	}

	public void showBlockedCar (int priceToUnlock) {
		carColorsContainer.SetActive(false);
	}

	public void showBlockedCarColor (int priceToUnlock) {
	}

	public void hideBlockedCar () {
		carColorsContainer.SetActive(true);
	}

	public void pressMoreGames () {
		AudioSourceObject.instance.PlayClickForwardSound();
	}

	public void PlayRewardedAd () {
		Debug.Log ("Trying to play rewarded video ad");
		SDK.Instance.ShowAds(AdsTypes.REWARDED_VIDEO);
	}

	public void pressPlay () {
		AudioSourceObject.instance.PlayClickForwardSound();
		// Passes lastOpenedColor rather than the current preview, so a locked color being
		// previewed never reaches gameplay.
		DontDestroySingleton.Instance.spawnCarIndex = currentPickedCar;
		DontDestroySingleton.Instance.spawnCarColor = lastOpenedColor;
		DontDestroySingleton.Instance.spawnCarColorIndex = lastOpenedColorIndex;
		loadingContainer.SetActive(true);
		SceneManager.LoadScene ("gameplayScene");
	}

	public void pressColorPickButton () {
		AudioSourceObject.instance.PlayClickForwardSound();
		carColorPickerShow = !carColorPickerShow;
		carColorsPicker.SetActive(carColorPickerShow);

		// Closing the picker drops any locked preview and reruns the car check, which turns Play
		// back on for an owned car.
		if (!carColorPickerShow) {
			dropToLastOpenedColor ();
			checkIfPickedCarOpened ();
		}

	}

	public void pressColorButton (int colorIndex) {
		AudioSourceObject.instance.PlayClickForwardSound();
		currentPickedCarColor = colorIndex;
		Color buttonColor = ColorsData.GetColorByIndex(colorIndex);
		// The preview is painted before ownership is checked, so players can see locked colors.
		foreach (MeshRenderer mesh in carBodyMeshes) {
			setPaint (mesh, buttonColor);
		}
		checkIfPickedColorOpened(colorIndex, buttonColor);
	}

	/// <summary>
	/// Renderer.materials returns per-renderer material instances whose names end in (Instance), so
	/// this matches the body paint material and sets its _BaseColor; other materials keep their
	/// color. Static so GameplayDirector can paint the spawned car.
	/// </summary>
	public static void setPaint (MeshRenderer carBodyMesh, Color paint) {
		foreach(Material mat in carBodyMesh.materials) { 
		   if(mat.name == "BodyMeshColor (Instance)") {
		       mat.SetColor("_BaseColor", paint);
		   }
		}
	}

	public void pressUnlockButton () {
		// A locked car is handled first, so a color can only be bought once the car is owned.
		if (!PersistentPlayerData.Instance.GetCarIsOpenedByIndex(currentPickedCar)) {
			if (PersistentPlayerData.Instance.buyCar(currentPickedCar)) {
				AnalyticsDirector.Instance.CarPurchase (PersistentPricesData.GetCarNameByIndex(currentPickedCar));
				checkIfPickedCarOpened();
				cashIndicatorText.text = PersistentPlayerData.Instance.GetPlayerCash.ToString();
				AudioSourceObject.instance.PlayPurchaseSound();
			} else {
				// A failed purchase opens the in-app shop instead.
				InAppShopShownTrigger();
			}
		} else if (!PersistentPlayerData.Instance.GetCarColorIsOpenedByIndex (currentPickedCarColor)) {
			if (PersistentPlayerData.Instance.buyColor(currentPickedCarColor)) {
				AnalyticsDirector.Instance.ColorPurchase (ColorsData.GetColorNameByIndex(currentPickedCarColor));
				checkIfPickedColorOpened(currentPickedCarColor, ColorsData.GetColorByIndex (currentPickedCarColor));
				cashIndicatorText.text = PersistentPlayerData.Instance.GetPlayerCash.ToString();
				// Lock entries may be null, so each is checked before hiding.
				if (colorLocks[currentPickedCarColor] != null) {
					colorLocks[currentPickedCarColor].SetActive(false);
				}
				AudioSourceObject.instance.PlayPurchaseSound();
			} else {
				InAppShopShownTrigger();
			}
		}
	}

	public void pressShopItem (int shopItemIndex) {
		AudioSourceObject.instance.PlayClickForwardSound();
		PersistentPlayerData.Instance.buyRealCash (shopItemIndex);
	}

	private void Rewarded (int howMuch) {
		AudioSourceObject.instance.PlayRewardSound();
		cashIndicatorText.text = PersistentPlayerData.Instance.GetPlayerCash.ToString();
	}

	public void pressLeftPickArrow () {
		AudioSourceObject.instance.PlayClickForwardSound();
		if (currentPickedCar > 0) {
			cars [currentPickedCar].SetActive(false);
			currentPickedCar--;
			cars [currentPickedCar].SetActive(true);
			dropToLastOpenedColor ();
		}
		// Button states are checked even when no move happened, so pressing left at index 0 keeps
		// the left arrow disabled.
		if (currentPickedCar == 0) {
			leftPickUIButton.SetActive(false);
			leftPickDisabled.SetActive(true);
		}

		// Stepping back from the last car lands on Count - 2 (for example, index 3 of 5 cars),
		// which is when the right arrow comes back.
		if (currentPickedCar == cars.Count - 2) {
			rightPickUIButton.SetActive(true);
			rightPickDisabled.SetActive(false);
		}
		checkIfPickedCarOpened();
	}

	public void pressRightPickArrow () {
		AudioSourceObject.instance.PlayClickForwardSound();
		if (currentPickedCar < cars.Count - 1) {
			cars [currentPickedCar].SetActive(false);
			currentPickedCar++;
			cars [currentPickedCar].SetActive(true);
			dropToLastOpenedColor ();
		}
		// Arriving at 1 means the car just left index 0, so the left arrow comes back.
		if (currentPickedCar == 1) {
			leftPickUIButton.SetActive(true);
			leftPickDisabled.SetActive(false);
		}

		if (currentPickedCar == cars.Count - 1) {
			rightPickUIButton.SetActive(false);
			rightPickDisabled.SetActive(true);
		}
		checkIfPickedCarOpened ();
	}

	/// <summary>
	/// A locked car shows the lock panel with its price, hides the color choices and disables Play;
	/// an owned car reverses this.
	/// </summary>
	private void checkIfPickedCarOpened () {
		if (PersistentPlayerData.Instance.GetCarIsOpenedByIndex(currentPickedCar)) {
			if (blockedCarContainer.activeSelf) {
				blockedCarContainer.SetActive(false);
				carColorsContainer.SetActive(true);
			}
			PlayButtonIsActive = true;
		} else {
			if (!blockedCarContainer.activeSelf) { 
				blockedCarContainer.SetActive(true);
			}
			if (carColorsContainer.activeSelf) {
				carColorsContainer.SetActive(false);
			}
			PlayButtonIsActive = false;
		}
		// The price text is refreshed whenever the lock panel ends up shown.
		if (blockedCarContainer.activeSelf) {
			blockedCarPriceText.text = PersistentPricesData.GetCarPriceByIndex(currentPickedCar).ToString();
		}
	}

	/// <summary>
	/// An owned color becomes the new lastOpenedColor; a locked one shows the lock panel with the
	/// fixed COLOR_PRICE and disables Play.
	/// </summary>
	private void checkIfPickedColorOpened (int colorIndex, Color color) {
		if (PersistentPlayerData.Instance.GetCarColorIsOpenedByIndex(colorIndex)) {
			lastOpenedColor = color;
			lastOpenedColorIndex = colorIndex;
			if (blockedCarContainer.activeSelf) {
				blockedCarContainer.SetActive(false);
			}
			PlayButtonIsActive = true;
		} else {
			if (!blockedCarContainer.activeSelf) { 
				blockedCarContainer.SetActive(true);
			}
			PlayButtonIsActive = false;
		}
		if (blockedCarContainer.activeSelf) {
			blockedCarPriceText.text = PersistentPricesData.COLOR_PRICE.ToString();
		}
	}

	private void dropToLastOpenedColor () {
		foreach (MeshRenderer mesh in carBodyMeshes) {
			setPaint (mesh, lastOpenedColor);
		}
	}

	/// <summary>
	/// Instance is assigned in Start rather than Awake, so other objects cannot rely on it during
	/// their own Awake.
	/// </summary>
	void Start () {
		Instance = this;
		StartCoroutine ("DelayedAnalyticsUpdate");
		IAPDirector.Rewarded += Rewarded;
		cars [0].SetActive(true);
		cashIndicatorText.text = PersistentPlayerData.Instance.GetPlayerCash.ToString();
		loadColorLocks ();
	}

	void OnDestroy () {
		IAPDirector.Rewarded -= Rewarded;
	}

	IEnumerator DelayedAnalyticsUpdate () {
		yield return new WaitForSeconds(1f);
		// Pre-increment makes the first garage visit report 1; the counter survives scene loads on
		// DontDestroySingleton.
		AnalyticsDirector.Instance.LoadGarageScene (++DontDestroySingleton.Instance.garageSceneLoadCounter);
	}

	/// <summary>
	/// Hides the lock icon of each owned color whose slot is set, pairing lock list indexes with
	/// color indexes.
	/// </summary>
	private void loadColorLocks () {
		for (int i = 0; i < colorLocks.Count; i++) {
			if (PersistentPlayerData.Instance.GetCarColorIsOpenedByIndex(i) && colorLocks[i] != null) {
				colorLocks[i].SetActive(false);
			}
		}
	}

}
