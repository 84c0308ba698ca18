/*
 * Sets the main camera's orthographic size at Awake from its aspect ratio and leaves other ratios
 * unchanged.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour
{
    public float aspectSizeFullHD;
    public float aspectSize4to3;

    void Awake()
    {
        // This is the aspect times 100, truncated: 16:9 gives 177 and 4:3 gives 133.
        float aspect = (int)(Camera.main.aspect * 100);

        if (aspect == 133 || aspect <= 140 && aspect >= 130)
        {
            Camera.main.orthographicSize = aspectSize4to3;
        }

        if (aspect == 177 || aspect < 180 && aspect > 170)
        {
            Camera.main.orthographicSize = aspectSizeFullHD;
        }
    }
}
