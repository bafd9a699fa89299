// Stand-in for the MoPub ads plugin: there is no ad network here, so each call only logs
// what it would load or show, and no rewarded video ever loads.
using UnityEngine;

public enum MoPubAdPosition { TopCenter }

public static class MoPubAds
{
    public static string _bannerAdUnitId = "banner";
    public static string _interstitialOnStartId = "interstitial-on-start";
    public static string _interstitialOnGpEndId = "interstitial-on-gameplay-end";
    public static string _rewardedOnSkipLevel = "rewarded-on-skip-level";

    static void Log(string call, string adUnitId) => Debug.Log("MoPub " + call + " " + adUnitId);

    public static void initBanner(string adUnitId, MoPubAdPosition position) => Log("initBanner " + position, adUnitId);
    public static void showBanner(string adUnitId) => Log("showBanner", adUnitId);
    public static void loadAd(string adUnitId) => Log("loadAd", adUnitId);
    public static void showAd(string adUnitId) => Log("showAd", adUnitId);
    public static void initializeRewardVideo(string adUnitId) => Log("initializeRewardVideo", adUnitId);
    public static void requestRewardVideo(string adUnitId) => Log("requestRewardVideo", adUnitId);
    public static void showRewardVideo(string adUnitId) => Log("showRewardVideo", adUnitId);
}

// The plugin's script on the object tagged "reward".
public class VideoReward : MonoBehaviour
{
    public bool isVideoLoaded() => false;
}
