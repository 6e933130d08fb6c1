/*
 * Tracks one-time rewards for visiting four social links and opens the store pages for rating and
 * more games. Each link's claimed flag is saved in PlayerPrefs, read back in Awake, and once set
 * hides that link's assigned object. Pressing a link for the first time sets and saves the flag,
 * hides the object and raises the static onReward event, which other scripts handle to pay the
 * player. The link itself opens on every press. Instance is set in Awake so other scripts can call
 * pressRateUs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinksDirector : MonoBehaviour {

    public delegate void RewardDelegate();
    /// <summary>
    /// Static event, so a handler added by any script stays attached no matter which instance
    /// raises it; each press method checks it for null before raising it.
    /// </summary>
    public static event RewardDelegate onReward;

    public GameObject facebookCanHide;
    public GameObject twitterCanHide;
    public GameObject youtubeCanHide;
    public GameObject vkCanHide;

    public static LinksDirector Instance{ get; private set; }

    private bool isFacebookRewarded;
    private bool isTwitterRewarded;
    private bool isYoutubeRewarded;
    private bool isVkRewarded;

    /// <summary>
    /// The flag is set and saved before onReward fires, so Awake reads it back in later sessions
    /// and a second reward is never given. The link opens whether or not a reward was paid.
    /// </summary>
    public void pressFacebook(){
        if (!isFacebookRewarded) {
            isFacebookRewarded = true;
            PlayerPrefs.SetInt("isFacebookRewarded", 1);
            PlayerPrefs.Save();
            facebookCanHide.SetActive(false);
            if(onReward != null)
            {
                onReward();
            }
        }
        Application.OpenURL("https://links.example/facebook");
    }

    public void pressTwitter(){
        if (!isTwitterRewarded) {
            isTwitterRewarded = true;
            PlayerPrefs.SetInt("isTwitterRewarded", 1);
            PlayerPrefs.Save();
            twitterCanHide.SetActive(false);
            if(onReward != null)
            {
                onReward();
            }
        }
        Application.OpenURL("https://links.example/twitter");
    }

    public void pressYoutube(){
        if (!isYoutubeRewarded) {
            isYoutubeRewarded = true;
            PlayerPrefs.SetInt("isYoutubeRewarded", 1);
            PlayerPrefs.Save();
            youtubeCanHide.SetActive(false);
            if(onReward != null)
            {
                onReward();
            }
        }
        Application.OpenURL("https://links.example/youtube");
    }

    public void pressVk(){
        if (!isVkRewarded) {
            isVkRewarded = true;
            PlayerPrefs.SetInt("isVkRewarded", 1);
            PlayerPrefs.Save();
            vkCanHide.SetActive(false);
            if(onReward != null)
            {
                onReward();
            }
        }
        Application.OpenURL("https://links.example/vk");
    }

    /// <summary>
    /// These two buttons pay no reward and only open store pages.
    /// </summary>
    public void pressMoreGames(){
        Application.OpenURL("market://search?q=pub:ValreLin");
    }

    public void pressRateUs(){
        Application.OpenURL("market://details?id=com.valrelin.grandstuntdriver");
    }

	void Awake()
	{
        Instance = this;
		// Flags are loaded only for hide objects that are assigned. PlayerPrefs.GetInt returns 0
		// for a missing key, so an unclaimed link reads as false.
		if (facebookCanHide != null) {
            isFacebookRewarded = (PlayerPrefs.GetInt("isFacebookRewarded") == 1)?true:false;
            if (isFacebookRewarded) {
                facebookCanHide.SetActive(false);
            }
        }
        if(twitterCanHide != null) {
            isTwitterRewarded = (PlayerPrefs.GetInt("isTwitterRewarded") == 1)?true:false;
            if (isTwitterRewarded) {
                twitterCanHide.SetActive(false);
            }
        }
        if (youtubeCanHide != null) {
            isYoutubeRewarded = (PlayerPrefs.GetInt("isYoutubeRewarded") == 1)?true:false;
            if (isYoutubeRewarded) {
                youtubeCanHide.SetActive(false);
            }
        }
        if (vkCanHide != null) {
            isVkRewarded = (PlayerPrefs.GetInt("isVkRewarded") == 1)?true:false;
            if (isVkRewarded) {
                vkCanHide.SetActive(false);
            }
        }
	}
}
