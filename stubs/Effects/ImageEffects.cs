// Stand-in for the camera image effects (Standard Assets' Blur and Pixelation, and the
// CameraFilterPack filters): components whose settings hold their values; they render nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour
    {
        public int iterations = 3;
        public float blurSpread = 0.6f;
    }

    public class Pixelation : MonoBehaviour
    {
        public int BlockCount = 128;
    }
}

public class CameraFilterPack_Blur_GaussianBlur : MonoBehaviour { }

public class CameraFilterPack_Blur_Steam : MonoBehaviour { }

public class CameraFilterPack_Color_RGB : MonoBehaviour
{
    public Color ColorRGB = Color.white;
}

public class CameraFilterPack_Distortion_Lens : MonoBehaviour { }

public class CameraFilterPack_Distortion_Water_Drop : MonoBehaviour { }

public class CameraFilterPack_Drawing_Manga_Color : MonoBehaviour { }

public class CameraFilterPack_Pixelisation_OilPaint : MonoBehaviour { }

public class CameraFilterPack_TV_Chromatical : MonoBehaviour { }

public class CameraFilterPack_TV_Videoflip : MonoBehaviour { }

public class CameraFilterPack_TV_Vintage : MonoBehaviour
{
    public float Distortion;
}
