/*
 * Holds the player's cash, the unlocked cars and colors, and the no-ads flag. It loads them from
 * PlayerPrefs once in Awake and writes each change back at once. Purchases check the unlock flag
 * and the balance, deduct a price from PersistentPricesData, set the flag and save both keys with
 * one Save. Cash also grows through fixed rewards and through IAPDirector's Rewarded event, whose
 * larger packs also turn ads off. Other scripts reach this object through Instance, the first
 * object whose Awake ran.
 */
using UnityEngine;

public class PersistentPlayerData : MonoBehaviour {

	/// <summary>
	/// Null until the first Awake has run.
	/// </summary>
	public static PersistentPlayerData Instance{
		get { 
			return instance;
		}
	}

	/// <summary>
	/// Index 0 starts unlocked and is never loaded from PlayerPrefs, so it is always available.
	/// </summary>
	private bool isRamOpened = true;
	private bool isJeepOpened;
	private bool isChargerOpened;
	private bool isSupraOpened;
	private bool isSkylineOpened;
	private bool isNissan350ZOpened;
	private bool isZR1Opened;
	private bool isTankOpened;

	/// <summary>
	/// Indices 0–7 follow the same order as PersistentPricesData.GetCarNameByIndex; any other index
	/// reads as locked.
	/// </summary>
	public bool GetCarIsOpenedByIndex(int index){
		switch(index){
		case 0:
			return isRamOpened;
		case 1:
			return isJeepOpened;
		case 2:
			return isChargerOpened;
		case 3:
			return isSupraOpened;
		case 4:
			return isSkylineOpened;
		case 5:
			return isNissan350ZOpened;
		case 6:
			return isZR1Opened;
		case 7:
			return isTankOpened;
		default:
			return false;
		}
	}

	/// <summary>
	/// White, at index 0, starts unlocked and is not loaded from storage, so like the first car it
	/// is always available.
	/// </summary>
	private bool isWhiteColorOpened = true;
	private bool isBlackColorOpened;
	private bool isPinkColorOpened;
	private bool isBlueColorOpened;
	private bool isGreenColorOpened;
	private bool isRedColorOpened;
	private bool isDarkBlueColorOpened;
	private bool isYellowColorOpened;
	private bool isOrangeColorOpened;

	/// <summary>
	/// Indices 0–8 map to the nine color flags in declaration order; any other index reads as
	/// locked.
	/// </summary>
	public bool GetCarColorIsOpenedByIndex(int index){
		switch(index){
		case 0:
			return isWhiteColorOpened;
		case 1:
			return isBlackColorOpened;
		case 2:
			return isPinkColorOpened;
		case 3:
			return isBlueColorOpened;
		case 4:
			return isGreenColorOpened;
		case 5:
			return isRedColorOpened;
		case 6:
			return isDarkBlueColorOpened;
		case 7:
			return isYellowColorOpened;
		case 8:
			return isOrangeColorOpened;
		default:
			return false;
		}
	}

	/// <summary>
	/// Changed only by the buy and reward methods below, and each of them saves the new value under
	/// the playerCash key.
	/// </summary>
	private int playerCash;
    public int GetPlayerCash{
        get{ 
            return playerCash; 
        }
    }
    /// <summary>
    /// Loaded from the noAds key; only RewardedForIAP sets it.
    /// </summary>
    private bool noAds;

    public bool GetNoAds{
        get{ 
            return Instance.noAds; 
        }
    }

	/// <summary>
	/// Returns true only when the car was locked and affordable; on false nothing changes. Example:
	/// with 700 cash, index 1 costs 500 and leaves 200, saved together with isJeepOpened=1.
	/// </summary>
	public bool buyCar(int carIndex){
		switch(carIndex){
		case 0:
			if (!isRamOpened && playerCash >= PersistentPricesData.RAM_PRICE) {
				playerCash -= PersistentPricesData.RAM_PRICE;
				isRamOpened = true;
				// Cash and the unlock flag are written before a single Save, so both are stored
				// together.
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isRamOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 1:
			if (!isJeepOpened && playerCash >= PersistentPricesData.JEEP_PRICE) {
				playerCash -= PersistentPricesData.JEEP_PRICE;
				isJeepOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isJeepOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 2:
			if (!isChargerOpened && playerCash >= PersistentPricesData.CHARGER_PRICE) {
				playerCash -= PersistentPricesData.CHARGER_PRICE;
				isChargerOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isChargerOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 3:
			if (!isSupraOpened && playerCash >= PersistentPricesData.SUPRA_PRICE) {
				playerCash -= PersistentPricesData.SUPRA_PRICE;
				isSupraOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isSupraOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 4:
			if (!isSkylineOpened && playerCash >= PersistentPricesData.SKYLINE_PRICE) {
				playerCash -= PersistentPricesData.SKYLINE_PRICE;
				isSkylineOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isSkylineOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 5:
			if (!isNissan350ZOpened && playerCash >= PersistentPricesData.NISSAN350Z_PRICE) {
				playerCash -= PersistentPricesData.NISSAN350Z_PRICE;
				isNissan350ZOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isNissan350ZOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 6:
			if (!isZR1Opened && playerCash >= PersistentPricesData.ZR1_PRICE) {
				playerCash -= PersistentPricesData.ZR1_PRICE;
				isZR1Opened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isZR1Opened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 7:
			if (!isTankOpened && playerCash >= PersistentPricesData.TANK_PRICE) {
				playerCash -= PersistentPricesData.TANK_PRICE;
				isTankOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isTankOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// Every color costs the same, so affordability is checked once before the switch. An
	/// already-unlocked or unknown index returns false without charging.
	/// </summary>
	public bool buyColor(int colorIndex){
		if (playerCash < PersistentPricesData.COLOR_PRICE) {
			return false;
		}
		switch(colorIndex){
		case 0:
			if (!isWhiteColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isWhiteColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isWhiteColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 1:
			if (!isBlackColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isBlackColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isBlackColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 2:
			if (!isPinkColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isPinkColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isPinkColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 3:
			if (!isBlueColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isBlueColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isBlueColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 4:
			if (!isGreenColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isGreenColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isGreenColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 5:
			if (!isRedColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isRedColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isRedColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 6:
			if (!isDarkBlueColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isDarkBlueColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isDarkBlueColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 7:
			if (!isYellowColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isYellowColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isYellowColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		case 8:
			if (!isOrangeColorOpened) {
				playerCash -= PersistentPricesData.COLOR_PRICE;
				isOrangeColorOpened = true;
				PlayerPrefs.SetInt ("playerCash", playerCash);
				PlayerPrefs.SetInt ("isOrangeColorOpened", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		default:
			return false;
		}
	}

    /// <summary>
    /// Only starts the store purchase; the cash arrives later through RewardedForIAP once the store
    /// reports the purchase.
    /// </summary>
    public void buyRealCash(int itemIndex)
    {
        IAPDirector.Instance.BuyConsumable(itemIndex);
    }

    /// <summary>
    /// The three reward methods add fixed amounts (150, 150 and 500) and save at once.
    /// </summary>
    public void RewardPlayerWithUnskippableAd()
    {
        playerCash += 150;
        PlayerPrefs.SetInt ("playerCash", playerCash);
        PlayerPrefs.Save ();
    }

    public void RewardPlayerForCollectingBonus()
    {
        playerCash += 150;
        PlayerPrefs.SetInt ("playerCash", playerCash);
        PlayerPrefs.Save ();
    }

    public void RewardPlayerForCollectingAllBonuses()
    {
        playerCash += 500;
        PlayerPrefs.SetInt ("playerCash", playerCash);
        PlayerPrefs.Save ();
    }

	void Awake()
	{
		// The first object to wake becomes the singleton and loads the saved data; a later copy
		// leaves Instance as it was.
		if (instance == null) {
			instance = this;
			instance.initPersistentData ();
		}
        // Subscribes to the static store event so that completed purchases credit cash here.
        IAPDirector.Rewarded += RewardedForIAP;
	}

	/// <summary>
	/// GetInt returns 0 for missing keys, so a fresh install starts with 0 cash and every flag
	/// false except the two set by default.
	/// </summary>
	private void initPersistentData()
	{
		playerCash = PlayerPrefs.GetInt("playerCash");
		isJeepOpened = (PlayerPrefs.GetInt("isJeepOpened") == 1)?true:false;
		isChargerOpened = (PlayerPrefs.GetInt("isChargerOpened") == 1)?true:false;
		isSupraOpened = (PlayerPrefs.GetInt("isSupraOpened") == 1)?true:false;
		isSkylineOpened = (PlayerPrefs.GetInt("isSkylineOpened") == 1)?true:false;
		isNissan350ZOpened = (PlayerPrefs.GetInt("isNissan350ZOpened") == 1)?true:false;
		isZR1Opened = (PlayerPrefs.GetInt("isZR1Opened") == 1)?true:false;
		isTankOpened = (PlayerPrefs.GetInt("isTankOpened") == 1)?true:false;
		isBlackColorOpened = (PlayerPrefs.GetInt("isBlackColorOpened") == 1)?true:false;
		isPinkColorOpened = (PlayerPrefs.GetInt("isPinkColorOpened") == 1)?true:false;
		isBlueColorOpened = (PlayerPrefs.GetInt("isBlueColorOpened") == 1)?true:false;
		isGreenColorOpened = (PlayerPrefs.GetInt("isGreenColorOpened") == 1)?true:false;
		isRedColorOpened = (PlayerPrefs.GetInt("isRedColorOpened") == 1)?true:false;
		isDarkBlueColorOpened = (PlayerPrefs.GetInt("isDarkBlueColorOpened") == 1)?true:false;
		isYellowColorOpened = (PlayerPrefs.GetInt("isYellowColorOpened") == 1)?true:false;
		isOrangeColorOpened = (PlayerPrefs.GetInt("isOrangeColorOpened") == 1)?true:false;
        noAds = (PlayerPrefs.GetInt("noAds") == 1)?true:false;
	}

    /// <summary>
    /// Adds the pack's cash and turns off ads for any pack worth at least SECOND_SHOP_ITEM_CASH.
    /// Example: the 2000 pack only adds cash, while the 20000 and 50000 packs also set noAds.
    /// </summary>
    private void RewardedForIAP(int howMuchCash)
    {
	    playerCash += howMuchCash;
	    PlayerPrefs.SetInt ("playerCash", playerCash);
        if (howMuchCash >= PersistentPricesData.SECOND_SHOP_ITEM_CASH)
        {
            noAds = true;
            PlayerPrefs.SetInt("noAds", 1);
        }
	    PlayerPrefs.Save ();
    }

	/// <summary>
	/// Backing field for Instance.
	/// </summary>
	static private PersistentPlayerData instance;
}
