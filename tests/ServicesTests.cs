/*
 * Checks the analytics lines printed on scene loads and during play, and that cash, owned cars and
 * colours persist across a relaunch. It also checks the two failure messages from restoring
 * purchases.
 */
using UnityEngine;
using Xunit;

public class ServicesTests : Play {

	[Fact]
	public void SceneLoadsAreCountedASecondAfterEachLoadAndPlayIsTickedEveryThirtySeconds () {
		Launch ();
		// The garage load count is printed within 1.1 s of the load. Entering gameplay prints only
		// the car pick at once, and the gameplay load line appears within the next 60 s along with
		// ticks at 30 and 60 seconds.
		Assert.Contains ("Analytics LoadGarageScene counter=1", Acts ("MainmenuDirector.pressPlay", "wait 1.1"));
		string printed = Acts ("GarageDirectorScript.pressPlay");
		Assert.Contains ("Analytics PickCar carName=Ram", printed);
		Assert.DoesNotContain ("LoadGameplayScene", printed);
		printed = Acts ("wait 60");
		Assert.Contains ("Analytics LoadGameplayScene counter=1", printed);
		Assert.Contains ("Analytics GameplayTick secondsOfGameplay=30", printed);
		Assert.Contains ("Analytics GameplayTick secondsOfGameplay=60", printed);
		Assert.Contains ("Analytics LoadGarageScene counter=2", Acts ("GameMenusDirectorScript.ReturnToGarage", "wait 1.1"));
	}

	[Fact]
	public void CashCarsAndColoursSurviveARestart () {
		Launch (1000);
		Acts ("MainmenuDirector.pressPlay", "GarageDirectorScript.pressRightPickArrow", "GarageDirectorScript.pressUnlockButton",
			"GarageDirectorScript.pressColorPickButton", "GarageDirectorScript.pressColorButton 5", "GarageDirectorScript.pressUnlockButton");
		// 1000 minus 500 for the car and 350 for the colour leaves 150, which the relaunch must
		// read back from saved prefs.
		Launch ();
		Assert.Equal (150, Cash);
		Assert.True (PersistentPlayerData.Instance.GetCarIsOpenedByIndex (1));
		Acts ("MainmenuDirector.pressPlay");
		GarageDirectorScript garage = Find<GarageDirectorScript> ();
		Assert.False (garage.colorLocks[5].activeSelf);
		Assert.True (garage.colorLocks[6].activeSelf);
		Assert.Equal ("150", garage.cashIndicatorText.text);
	}

	[Fact]
	public void RestoringPurchasesNeedsTheStoreAndAnApplePlatform () {
		// The menu scene is loaded directly through Host. The same call is expected to fail first
		// as not initialized and then as unsupported on this platform.
		Game.Start ();
		Host.Restart ();
		Host.LoadScene ("mainMenuScene");
		Assert.Contains ("RestorePurchases FAIL. Not initialized.", Acts ("IAPDirector.RestorePurchases"));
		Assert.Contains ("RestorePurchases FAIL. Not supported on this platform.", Acts ("IAPDirector.RestorePurchases"));
	}
}
