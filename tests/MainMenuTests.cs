/*
 * Checks the main menu. Play requests a video unless the noAds pref is set, and the answers to the
 * rating prompt decide whether it comes back on the next launch. Social links pay cash once and
 * then keep their button hidden across launches.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : Play {

	[Fact]
	public void PlayShowsAVideoThenTheGarage () {
		Launch ();
		string printed = Acts ("MainmenuDirector.pressPlay");
		Assert.Contains ("Ads: no ad shown for VIDEO", printed);
		Assert.NotNull (Find<GarageDirectorScript> ());
	}

	[Fact]
	public void PlayAfterNoAdsWasBoughtShowsNoAd () {
		PlayerPrefs.SetInt ("noAds", 1);
		PlayerPrefs.Save ();
		Launch ();
		Assert.DoesNotContain ("Ads:", Acts ("MainmenuDirector.pressPlay"));
	}

	[Fact]
	public void PositiveRatingOpensTheStorePageAndIsRememberedNegativeOnlyCloses () {
		Launch ();
		// After a negative answer the prompt closes but shows again on the next launch, while a
		// positive answer keeps it hidden on later launches.
		Assert.DoesNotContain ("OpenURL", Acts ("MainmenuDirector.pressNegativeRate"));
		Assert.False (Named ("RateUs").activeSelf);
		Launch ();
		Assert.True (Named ("RateUs").activeSelf);
		Assert.Contains ("OpenURL market://details", Acts ("MainmenuDirector.pressPositiveRate"));
		Launch ();
		Assert.False (Named ("RateUs").activeSelf);
	}

	[Fact]
	public void ASocialLinkPaysOnItsFirstVisitOnlyAndItsButtonStaysHidden () {
		Launch ();
		string printed = Acts ("LinksDirector.pressFacebook", "LinksDirector.pressFacebook", "LinksDirector.pressMoreGames");
		// The link opens on both presses, counted by splitting the printed text on its line, yet
		// cash rises by 150 only once.
		Assert.Equal (2, printed.Split ("OpenURL https://links.example/facebook").Length - 1);
		Assert.Contains ("OpenURL market://search", printed);
		Assert.Equal (150, Cash);
		Assert.False (Named ("Facebook").activeSelf);
		Launch ();
		Assert.False (Named ("Facebook").activeSelf);
		Assert.True (Named ("Twitter").activeSelf);
		Assert.Equal (150, Cash);
	}
}
