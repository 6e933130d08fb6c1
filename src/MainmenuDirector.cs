/*
 * Handles main-menu buttons. Play shows a video ad unless the player owns no-ads, then loads the
 * garage scene. The rate-us prompt stays hidden once a positive answer has been saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainmenuDirector : MonoBehaviour {


    public GameObject carObject;
    public GameObject carRotateAnchor;
    public GameObject loadingContainer;
    public GameObject rateUsContainer;

    private float carRotationSpeed = 11f;

    public void pressMoreGames()
    {
        AudioSourceObject.instance.PlayClickForwardSound();
    }

    public void pressPlay()
    {
        AudioSourceObject.instance.PlayClickForwardSound();
		if (!PersistentPlayerData.Instance.GetNoAds) {
			SDK.Instance.ShowAds (AdsTypes.VIDEO);
		}
        loadingContainer.SetActive(true);
        SceneManager.LoadScene("garageScene");
    }

    public void pressNegativeRate()
    {
        rateUsContainer.SetActive(false);
        AnalyticsDirector.Instance.ClickNegativeRateUs();
    }

    public void pressPositiveRate()
    {
        rateUsContainer.SetActive(false);
        AnalyticsDirector.Instance.ClickPositiveRateUs();
        LinksDirector.Instance.pressRateUs();
        // Awake reads this saved flag to keep the prompt hidden in later sessions.
        PlayerPrefs.SetInt("isRateUsPositivePressed", 1);
        PlayerPrefs.Save();
    }

	void Awake()
	{
        if(PlayerPrefs.GetInt("isRateUsPositivePressed") == 1){
            rateUsContainer.SetActive(false);
        }
        // Pays the player for first-time link visits through the persistent data singleton, so
        // that singleton must exist before any link is pressed.
        LinksDirector.onReward += () =>
        {
            AudioSourceObject.instance.PlayRewardSound();
            PersistentPlayerData.Instance.RewardPlayerWithUnskippableAd();
        };
	}

    void Update()
    {
    }
}
