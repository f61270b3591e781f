using UnityEngine;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Each call shows the interstitial at index AdsCount and advances the shared GameManager
    /// counter, so successive calls rotate through indices 0, 1, 2, then back to 0.
    /// </summary>
    public static void Ads()
    {
        // An AdsCount outside 0 to 2 matches no branch, so nothing is shown and the counter stays
        // put.
        if (GameManager.Instance.AdsCount == 0)
        {
            print("Admob");
            ConsoliAds.Instance.ShowInterstitial(0);
            ++GameManager.Instance.AdsCount;
        }
        else if (GameManager.Instance.AdsCount == 1)
        {
            print("Consoli");
            ConsoliAds.Instance.ShowInterstitial(1);
            ++GameManager.Instance.AdsCount;
        }
        else if (GameManager.Instance.AdsCount == 2)
        {
            print("Chartboost");
            ConsoliAds.Instance.ShowInterstitial(2);
            GameManager.Instance.AdsCount = 0;
        }
    }

    public static void VideoAds()
    {
    }

    public static void RewardedVideoAds()
    {
    }
}
