/*
 * Sets the main camera's orthographic size and enables one of two blur objects, chosen from the
 * camera's aspect ratio on wake.
 */
using UnityEngine;

public class BackroundBlurController : MonoBehaviour
{
    public float aspectSizeFullHD;
    public float aspectSize4to3;
    public GameObject blurFullHD;
    public GameObject blur4_3;

    private void Awake()
    {
        // The aspect is scaled by 100 and truncated, so 4:3 (1.333) gives 133 and 16:9 (1.777)
        // gives 177.
        int screenRatio = (int)(Camera.main.aspect * 100);
        // Ratios outside both 130–140 and 171–179 leave the camera size and both blur objects as
        // they were.
        if (screenRatio == 133 || (screenRatio <= 140 && screenRatio >= 130))
        {
            Camera.main.orthographicSize = aspectSize4to3; 
            blurFullHD.SetActive(false);
            blur4_3.SetActive(true);
        }
        if (screenRatio == 177 || (screenRatio < 180 && screenRatio > 170))
        {
            Camera.main.orthographicSize = aspectSizeFullHD;
            blurFullHD.SetActive(true);
            blur4_3.SetActive(false);
        }
    }
}
