using UnityEngine;

/// <summary>
/// Scene helper for anchoring objects to the visible area of an orthographic camera.
/// </summary>
public class AnchorManager : MonoBehaviour
{
    public static AnchorManager instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The world area the camera shows, for the screen's aspect.
    /// </summary>
    public Bounds OrthographicBounds(Camera camera)
    {
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float worldscreenHeight = camera.orthographicSize * 2;
        return new Bounds(camera.transform.position, new Vector3(worldscreenHeight * screenAspect, worldscreenHeight, 0));
    }
}
