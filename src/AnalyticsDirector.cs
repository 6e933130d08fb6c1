/*
 * Reports player actions to Unity Analytics as named custom events, with one public method per
 * action. Each method builds a fixed event name. Where the action has a value, it also builds a
 * one-entry dictionary keyed by a fixed parameter name. It then hands both to
 * Analytics.CustomEvent, and methods for plain clicks pass null in place of the dictionary. Other
 * code reaches these methods through the static Instance, which Awake fills, so no call can go
 * through Instance before this component has awoken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Analytics;

public class AnalyticsDirector : MonoBehaviour  
{
    /// <summary>
    /// Set only in Awake; when several AnalyticsDirector components awake, each overwrites it and
    /// the last one to awake stays.
    /// </summary>
    static public AnalyticsDirector Instance { get; private set; }

    /// <summary>
    /// The event name and dictionary key are the strings that analytics groups data by, so renaming
    /// either splits new data from data already recorded under the old name.
    /// </summary>
    public void CollectBonus(int bonusNum)
    {
        string eventName = "CollectBonus";

        IDictionary<string, object> eventData = new Dictionary<string, object> { { "bonusNum", bonusNum } };

        Analytics.CustomEvent(eventName, eventData);
    }

    public void PickCar(string carName)
    {
        string eventName = "PickCar";

        IDictionary<string, object> eventData = new Dictionary<string, object> { { "carName", carName } };

        Analytics.CustomEvent(eventName, eventData);
    }

    public void PickCarColor(string colorName)
    {
        string eventName = "PickCarColor";

        IDictionary<string, object> eventData = new Dictionary<string, object> { { "colorName", colorName } };

        Analytics.CustomEvent(eventName, eventData);
    }

    /// <summary>
    /// Events with no value pass null instead of a parameter dictionary.
    /// </summary>
    public void RepairCarClick()
    {
        string eventName = "RepairCarClick";

        Analytics.CustomEvent(eventName, null);
    }

    public void RespawnCarClick()
    {
        string eventName = "RespawnCarClick";

       Analytics.CustomEvent(eventName, null);
    }

    /// <summary>
    /// The value is sent exactly as given, so a call with 120 reports secondsOfGameplay as 120;
    /// this method does no timing of its own.
    /// </summary>
    public void GameplayTick(int secondsOfGameplay)
    {
        string eventName = "GameplayTick";

        IDictionary<string, object> eventData = new Dictionary<string, object> { { "secondsOfGameplay", secondsOfGameplay } };

        Analytics.CustomEvent(eventName, eventData);
    }

    public void AdsBlockSkip()
    {
        string eventName = "AdsBlockSkip";

        Analytics.CustomEvent(eventName, null);
    }

    public void AdsBlockClick()
    {
        string eventName = "AdsBlockClick";

        Analytics.CustomEvent(eventName, null);
    }

    public void WatchRewardedVideoButtonClickOnMenu()
    {
        string eventName = "WatchRewardedVideoButtonClickOnMenu";

        Analytics.CustomEvent(eventName, null);
    }

    public void WatchRewardedVideoButtonClickOnGame()
    {
        string eventName = "WatchRewardedVideoButtonClickOnGame";

        Analytics.CustomEvent(eventName, null);
    }

    public void CarPurchase(string carName)
    {
        string eventName = "CarPurchase";

        IDictionary<string, object> eventData = new Dictionary<string, object>() { { "carName", carName } };

        Analytics.CustomEvent(eventName, eventData);
    }

    public void ColorPurchase(string colorName)
    {
        string eventName = "ColorPurchase";

        IDictionary<string, object> eventData = new Dictionary<string, object>() { { "colorName", colorName } };
        Analytics.CustomEvent(eventName, eventData);
    }

    /// <summary>
    /// counter is sent unchanged under the key "counter", which LoadGameplayScene uses as well, so
    /// the two are told apart only by event name.
    /// </summary>
    public void LoadGarageScene(int counter)
    {
        string eventName = "LoadGarageScene";

        IDictionary<string, object> eventData = new Dictionary<string, object>() { { "counter", counter } };

        Analytics.CustomEvent(eventName, eventData);
    }

    public void LoadGameplayScene(int counter)
    {
        string eventName = "LoadGameplayScene";

        IDictionary<string, object> eventData = new Dictionary<string, object>() { { "counter", counter } };

        Analytics.CustomEvent(eventName, eventData);
    }

    public void ClickMoreGamesFromMainMenu()
    {
        string eventName = "ClickMoreGamesFromMainMenu";

        Analytics.CustomEvent(eventName, null);
    }

    public void ClickMoreGamesFromGarage()
    {
        string eventName = "ClickMoreGamesFromGarage";

        Analytics.CustomEvent(eventName, null);
    }

    public void ClickMoreGamesFromGameplayMenu()
    {
        string eventName = "ClickMoreGamesFromGameplayMenu";

        Analytics.CustomEvent(eventName, null);
    }

    public void ClickNegativeRateUs()
    {
        string eventName = "ClickNegativeRateUs";

        Analytics.CustomEvent(eventName, null);
    }

    public void ClickPositiveRateUs()
    {
        string eventName = "ClickPositiveRateUs";

        Analytics.CustomEvent(eventName, null);
    }

        /// <summary>
        /// Awake runs before Start on the scene's active objects, so other components can use
        /// Instance from their Start methods onward.
        /// </summary>
        void Awake()
    {
        Instance = this;
    }

}
