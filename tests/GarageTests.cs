/*
 * Exercises the garage screen. The tests browse the cars with arrows whose buttons change to
 * disabled forms at either end, and preview locked colours with their price. They also unlock cars
 * and colours for cash, with the shop opening when cash falls short, and buy cash packs through
 * the store. Enter launches with optional saved cash, presses play on the main menu and returns
 * the garage director, and results are checked both in saved prefs and in the texts and objects on
 * screen.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GarageTests : Play {

	/// <summary>
	/// With the default cash of 0 the saved cash is left untouched, because Launch only saves
	/// positive amounts.
	/// </summary>
	GarageDirectorScript Enter (int cash = 0) {
		Launch (cash);
		Acts ("MainmenuDirector.pressPlay");
		return Find<GarageDirectorScript> ();
	}

	[Fact]
	public void ArrowsBrowseTheCarsAndALockedCarShowsItsPriceWithPlayDisabled () {
		GarageDirectorScript garage = Enter ();
		// On the first car the left arrow is hidden, and moving right shows it.
		Assert.False (garage.leftPickUIButton.activeSelf);
		Acts ("GarageDirectorScript.pressRightPickArrow");
		Assert.False (garage.cars[0].activeSelf);
		Assert.True (garage.cars[1].activeSelf);
		Assert.True (garage.leftPickUIButton.activeSelf);
		Assert.Equal ("500", garage.blockedCarPriceText.text);
		Assert.False (garage.playButton.activeSelf);
		Assert.True (garage.playButtonDisabled.activeSelf);
		// Seven more presses reach index 7, where the right arrow gives way to its disabled form.
		// Seven left presses then return to index 0.
		for (int i = 0; i < 7; i++) {
			Acts ("GarageDirectorScript.pressRightPickArrow");
		}
		Assert.True (garage.cars[7].activeSelf);
		Assert.Equal ("50000", garage.blockedCarPriceText.text);
		Assert.False (garage.rightPickUIButton.activeSelf);
		Assert.True (garage.rightPickDisabled.activeSelf);
		for (int i = 0; i < 7; i++) {
			Acts ("GarageDirectorScript.pressLeftPickArrow");
		}
		Assert.True (garage.cars[0].activeSelf);
		Assert.False (garage.leftPickUIButton.activeSelf);
		Assert.True (garage.rightPickUIButton.activeSelf);
		// The first car shows no locked panel and has play enabled.
		Assert.False (garage.blockedCarContainer.activeSelf);
		Assert.True (garage.playButton.activeSelf);
	}

	[Fact]
	public void ALockedColourIsPreviewedAtItsPriceUntilThePickerClosesOrTheCarChanges () {
		GarageDirectorScript garage = Enter ();
		// Colour 3 is locked, so it is painted as a preview with its price shown and play
		// disabled. Closing the picker restores colour 0, and so does changing car while the
		// preview is on.
		Acts ("GarageDirectorScript.pressColorPickButton", "GarageDirectorScript.pressColorButton 3");
		Assert.Equal (ColorsData.GetColorByIndex (3), Paint (garage.cars[0]));
		Assert.Equal ("350", garage.blockedCarPriceText.text);
		Assert.False (garage.playButton.activeSelf);
		Acts ("GarageDirectorScript.pressColorPickButton");
		Assert.False (garage.carColorsPicker.activeSelf);
		Assert.Equal (ColorsData.GetColorByIndex (0), Paint (garage.cars[0]));
		Assert.False (garage.blockedCarContainer.activeSelf);
		Assert.True (garage.playButton.activeSelf);
		Acts ("GarageDirectorScript.pressColorPickButton", "GarageDirectorScript.pressColorButton 3", "GarageDirectorScript.pressRightPickArrow");
		Assert.Equal (ColorsData.GetColorByIndex (0), Paint (garage.cars[1]));
	}

	[Fact]
	public void UnlockBuysTheShownCarThenTheShownColourAndOpensTheShopWhenCashIsShort () {
		// Trace: 1000 minus 500 for the second car leaves 500, and colour 5 then costs 350,
		// leaving 150. Colour 6 is not bought with 150, so cash is unchanged and the shop
		// container opens instead.
		GarageDirectorScript garage = Enter (1000);
		Acts ("GarageDirectorScript.pressRightPickArrow", "GarageDirectorScript.pressUnlockButton");
		Assert.Equal (500, Cash);
		Assert.Equal ("500", garage.cashIndicatorText.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("isJeepOpened"));
		Assert.False (garage.blockedCarContainer.activeSelf);
		Assert.True (garage.playButton.activeSelf);
		Acts ("GarageDirectorScript.pressColorPickButton", "GarageDirectorScript.pressColorButton 5", "GarageDirectorScript.pressUnlockButton");
		Assert.Equal (150, Cash);
		Assert.Equal (1, PlayerPrefs.GetInt ("isRedColorOpened"));
		Assert.False (garage.colorLocks[5].activeSelf);
		Assert.True (garage.playButton.activeSelf);
		Acts ("GarageDirectorScript.pressColorButton 6", "GarageDirectorScript.pressUnlockButton");
		Assert.Equal (150, Cash);
		Assert.True (garage.inAppShopContainer.activeSelf);
	}

	[Fact]
	public void AShopPackIsUnpaidUnlessTheStorePaysAndTheLargerPacksEndAds () {
		GarageDirectorScript garage = Enter ();
		// While the store is not set to pay, the purchase fails and no cash is added.
		Assert.Contains ("OnPurchaseFailed", Acts ("GarageDirectorScript.pressShopItem 0"));
		Assert.Equal (0, Cash);
		((StoreStandIn)IAPDirector.Instance.m_StoreController).Pays = true;
		// Pack 0 adds 2000 without setting no-ads, and pack 1 adds 20000, for 22000 in all, and
		// sets it.
		Acts ("GarageDirectorScript.pressShopItem 0");
		Assert.Equal (2000, Cash);
		Assert.Equal ("2000", garage.cashIndicatorText.text);
		Assert.False (PersistentPlayerData.Instance.GetNoAds);
		Acts ("GarageDirectorScript.pressShopItem 1");
		Assert.Equal (22000, Cash);
		Assert.True (PersistentPlayerData.Instance.GetNoAds);
	}
}
