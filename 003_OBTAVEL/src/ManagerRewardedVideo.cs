/*
 * Singleton kept across scenes that forwards rewarded video requests to
 * ManagerGoogle.ShowRewardedVideoAd.
 */
using UnityEngine;

public class ManagerRewardedVideo : MonoBehaviour
{
    public static ManagerRewardedVideo instance;
    
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    
    public void PlayVideo() => 
        ManagerGoogle.ShowRewardedVideoAd(true, false);

    public void VideoPlayComplete() {}
}
