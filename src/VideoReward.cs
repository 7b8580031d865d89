using UnityEngine;

/// <summary>
/// On UIManager's object. Follows the reward video's events: isReviveVideoLoaded tells
/// UIManager.PlayeVideoQ whether it can be shown, and a video watched through revives the player
/// through UIManager.VideoComplete. The next video is requested at once.
/// </summary>
public class VideoReward : MonoBehaviour
{
    public bool isReviveVideoLoaded;

    void OnEnable()
    {
        MoPubAds.OnRewardedVideoLoadedEvent += OnRewardedVideoLoaded;
        MoPubAds.OnRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedReward;
    }

    void OnDisable()
    {
        MoPubAds.OnRewardedVideoLoadedEvent -= OnRewardedVideoLoaded;
        MoPubAds.OnRewardedVideoReceivedRewardEvent -= OnRewardedVideoReceivedReward;
    }

    void OnRewardedVideoLoaded(string adUnitId)
    {
        if (adUnitId == MoPubAds._rewardedOnSkipLevel)
        {
            isReviveVideoLoaded = true;
        }
    }

    void OnRewardedVideoReceivedReward(string adUnitId)
    {
        if (adUnitId == MoPubAds._rewardedOnSkipLevel)
        {
            isReviveVideoLoaded = false;
            GetComponent<UIManager>().VideoComplete();
            MoPubAds.requestRewardVideo(MoPubAds._rewardedOnSkipLevel);
        }
    }
}
