/*
 * Sends ad requests for each zone to TapsellManager and, when one is watched, grants that zone's
 * reward through the game's controllers. Awake publishes the instance, and Start registers
 * OnAdWatched as TapsellManager's callback, so a watched ad calls back into this component.
 */
using UnityEngine;

/// <summary>
/// Asks TapsellManager for an ad of each zone and gives the reward of a watched one.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;
    public const string INTERSTITIAL_ZONE = "interstitial";
    public const string NOS_ZONE = "rewardedNos";
    public const string SAVE_CAR_ZONE = "rewardedSaveCar";
    public const string MONDAY_ZONE = "rewardedMonday";
    public const string CARD_ZONE = "YOUR_TAPSELL_ZONE_ID";
    public const int MONDAY_REWARD = 1000;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // This overwrites any earlier listener. TapsellManager.instance must already be set, which
        // its Awake does on the shared Ads object.
        TapsellManager.instance.onAdWatched = OnAdWatched;
    }

    public void ShowInterstetial()
    {
        TapsellManager.instance.requestAd(INTERSTITIAL_ZONE, true, true);
    }

    public void ShowRewardedNos()
    {
        TapsellManager.instance.requestAd(NOS_ZONE, true, true);
    }

    public void ShowRewardToSaveCar()
    {
        TapsellManager.instance.requestAd(SAVE_CAR_ZONE, true, true);
    }

    public void ShowRewardedMonday()
    {
        TapsellManager.instance.requestAd(MONDAY_ZONE, true, true);
    }

    void OnAdWatched(string zoneId)
    {
        // Interstitial and any unlisted zone grant nothing. The Monday reward adds 1000 through
        // UpdateCarView's exhastflameColor key, which maps to PlayerAssets.Monday.
        switch (zoneId)
        {
            case NOS_ZONE:
                GameState.instanse.nos = GameState.instanse.maxNos;
                break;
            case SAVE_CAR_ZONE:
                GarageController.instance.selectedCar.Save();
                MenuController.instance.BackToSportiongMenu();
                break;
            case MONDAY_ZONE:
                UpdateCarView.ChangeUp("exhastflameColor", MONDAY_REWARD);
                break;
            case CARD_ZONE:
                RewardItem.adsInstance.PayGift();
                break;
        }
    }
}
