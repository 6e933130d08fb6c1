/*
 * Plays through the gameplay scene and checks what the director scripts do there. The checks cover
 * which car and paint spawn from garage choices, pausing, the respawn limit with its
 * rewarded-video gate, repair, restarting, returning to the garage, bonus collection with its cash
 * and arrow, the timed ad prompt, shop packs and ad rewards. Menus calls Find on each access, so
 * it always reads the director of the scene loaded at that moment.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GameplayTests : Play {

	GameMenusDirectorScript Menus {
		get { return Find<GameMenusDirectorScript> (); }
	}

	[Fact]
	public void GameplaySpawnsTheCarChosenInTheGarageInItsLastOwnedColour () {
		// Both the second car and colour 5 are marked owned before launch, and colour 2 has no
		// owned flag set here. Pressing colour 2 after colour 5 is therefore expected to leave
		// colour 5 as the spawned paint.
		PlayerPrefs.SetInt ("isJeepOpened", 1);
		PlayerPrefs.SetInt ("isRedColorOpened", 1);
		PlayerPrefs.Save ();
		Launch ();
		Acts ("MainmenuDirector.pressPlay", "GarageDirectorScript.pressRightPickArrow", "GarageDirectorScript.pressColorPickButton",
			"GarageDirectorScript.pressColorButton 5", "GarageDirectorScript.pressColorButton 2", "GarageDirectorScript.pressPlay");
		// The default car must not be spawned once another car was picked.
		Assert.Null (Named ("Ram(Clone)"));
		Assert.Equal (ColorsData.GetColorByIndex (5), Paint (Named ("Jeep(Clone)")));
	}

	[Fact]
	public void GameplayOpenedDirectlySpawnsTheRamUnpainted () {
		// The gameplay scene is loaded directly, with no garage visit, and the paint is expected
		// to be the default Color.
		Game.Start ();
		Host.Restart ();
		Host.LoadScene ("gameplayScene");
		Assert.Equal (new Color (), Paint (Named ("Ram(Clone)")));
	}

	[Fact]
	public void PauseShowsTheMenuAndHoldsTheCarStillUntilResumed () {
		Drive ();
		EVP.VehicleController car = Named ("Ram(Clone)").GetComponent<EVP.VehicleController> ();
		// Throttle stays held during the pause, so zero speed after a second shows the pause holds
		// the car, and positive speed after resuming shows the held throttle acting again.
		Acts ("DriveControllerScript.Throttle true", "GameMenusDirectorScript.SetPauseMenuVisible true", "wait 1");
		Assert.True (Menus.pauseMenuContainer.activeSelf);
		Assert.True (Menus.cashContainer.activeSelf);
		Assert.True (Menus.socialButtonsContainer.activeSelf);
		Assert.Equal (0, car.speed);
		Acts ("GameMenusDirectorScript.SetPauseMenuVisible false", "wait 1");
		Assert.False (Menus.pauseMenuContainer.activeSelf);
		Assert.True (car.speed > 0);
	}

	[Fact]
	public void TenRespawnsAreFreeThenARewardedVideoIsAsked () {
		Drive ();
		// The loop checks nine resets. The tenth press is checked only for turning on the watch-ad
		// image, and the eleventh asks for a rewarded video and prints no reset.
		for (int i = 0; i < 9; i++) {
			Assert.Contains ("Vehicle reset: Ram(Clone)", Acts ("GameMenusDirectorScript.PressRespawnButton"));
		}
		Assert.False (Menus.respawnNeedToWatchAdImage.activeSelf);
		Acts ("GameMenusDirectorScript.PressRespawnButton");
		Assert.True (Menus.respawnNeedToWatchAdImage.activeSelf);
		string printed = Acts ("GameMenusDirectorScript.PressRespawnButton");
		Assert.Contains ("Ads: no ad shown for REWARDED_VIDEO", printed);
		Assert.DoesNotContain ("Vehicle reset", printed);
	}

	[Fact]
	public void RepairReachesTheCar () {
		Drive ();
		Assert.Contains ("Vehicle repaired: Ram(Clone)", Acts ("GameMenusDirectorScript.PressRepairButton"));
	}

	[Fact]
	public void RestartReloadsTheLevelAndGarageReturnsToIt () {
		Drive ();
		// Touching the bonus first hides it, so finding it active after the restart shows the
		// level was reloaded.
		Acts ("touch Bonus1", "GameMenusDirectorScript.RestartLevel");
		Assert.True (Named ("Bonus1").activeSelf);
		Acts ("GameMenusDirectorScript.ReturnToGarage");
		Assert.NotNull (Find<GarageDirectorScript> ());
		Assert.Null (Find<GameplayDirector> ());
		((StoreStandIn)IAPDirector.Instance.m_StoreController).Pays = true;
		// This purchase is paid only because Pays was set on the store controller just above, and
		// exactly one reward sound line is expected.
		Assert.Single (Regex.Matches (Acts ("GarageDirectorScript.pressShopItem 0"), "Sound rewardSound"));
	}

	[Fact]
	public void ABonusPaysAndIsCountedAndTheArrowTurnsToTheNext () {
		Drive ();
		string printed = Acts ("touch Bonus1");
		Assert.False (Named ("Bonus1").activeSelf);
		// From zero cash one bonus pays 150, and the quest counter reads 1 of 20.
		Assert.Equal (150, Cash);
		Assert.Equal ("1/20 Collected", Menus.mainQuestText.text);
		Assert.Contains ("Analytics CollectBonus bonusNum=1", printed);
		// The arrow's yaw is compared with a precision of three decimal places.
		Assert.Equal (36, Named ("GreenArrow").transform.eulerAngles.y, 3);
		// A second touch of the same bonus is reported as having nothing to touch, so it cannot
		// pay twice.
		Assert.Contains ("Nothing named Bonus1 to touch", Acts ("touch Bonus1"));
	}

	[Fact]
	public void TheTwentiethBonusPaysFiveHundredAndTheArrowHides () {
		Drive ();
		// Bonuses 1 to 19 pay 150 each, 2850 in all, and the twentieth adds 500 for 3350.
		for (int i = 1; i < 20; i++) {
			Acts ("touch Bonus" + i);
		}
		Assert.Equal (19 * 150, Cash);
		Acts ("touch Bonus20");
		Assert.Equal (19 * 150 + 500, Cash);
		Assert.False (Named ("GreenArrow").activeSelf);
	}

	[Fact]
	public void TheAdPromptComesAfterAMinuteThenEveryTwoMinutesOfUnpausedPlay () {
		Drive ();
		// The prompt is hidden at 59 s of play and shown at 60 s, then closed 2.1 s later with a
		// video requested.
		Acts ("wait 59");
		Assert.False (Menus.adNotifierContainer.activeSelf);
		Acts ("wait 1");
		Assert.True (Menus.adNotifierContainer.activeSelf);
		string printed = Acts ("wait 2.1");
		Assert.False (Menus.adNotifierContainer.activeSelf);
		Assert.Contains ("Ads: no ad shown for VIDEO", printed);
		// The 30 s pause is not expected to count as play. Unpaused play reaches 177.1 s with no
		// prompt and 180.1 s with one, about two minutes after the first prompt at 60 s.
		Acts ("GameMenusDirectorScript.SetPauseMenuVisible true", "wait 30", "GameMenusDirectorScript.SetPauseMenuVisible false", "wait 115");
		Assert.False (Menus.adNotifierContainer.activeSelf);
		Acts ("wait 3");
		Assert.True (Menus.adNotifierContainer.activeSelf);
		// Pressing the paid-ads button while the prompt is up asks for a rewarded video instead of
		// the plain one.
		printed = Acts ("GameMenusDirectorScript.PressPayedAds", "wait 3");
		Assert.False (Menus.adNotifierContainer.activeSelf);
		Assert.Contains ("Ads: no ad shown for REWARDED_VIDEO", printed);
		Assert.DoesNotContain ("for VIDEO", printed);
	}

	[Fact]
	public void ANoAdsPackBoughtInPlayEndsTheAdPromptAtOnce () {
		Drive ();
		((StoreStandIn)IAPDirector.Instance.m_StoreController).Pays = true;
		// Pack 1 pays 20000 from zero cash, and 61 s of play passes the one-minute prompt time,
		// yet the prompt stays hidden.
		Acts ("GameMenusDirectorScript.pressShopItem 1", "wait 61");
		Assert.Equal ("20000", Menus.cashIndicatorText.text);
		Assert.False (Menus.adNotifierContainer.activeSelf);
	}

	[Fact]
	public void TheUnskippableAdRewardPaysAndShowsTheCash () {
		Drive ();
		// From zero cash the reward is expected to add 150 and show it in the cash indicator at
		// once.
		Acts ("GameMenusDirectorScript.RewardPlayerWithUnskippableAd");
		Assert.Equal (150, Cash);
		Assert.Equal ("150", Menus.cashIndicatorText.text);
	}
}
