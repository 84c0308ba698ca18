using DG.Tweening;
using UnityEngine;

/// <summary>
/// Tapping the monitor starts a rewarded video.
/// </summary>
public class Monitor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        ManagerRewardedVideo.instance.PlayVideo();
    }


}
