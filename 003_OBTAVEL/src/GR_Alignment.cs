/*
 * Computes a position that pins this object to an edge or the center of the main camera's view,
 * plus offsets. StartPosition, saved in Awake or by ResetStartPos, supplies each axis left at none
 * and the z. GetAlignedPosition finds the edges from the camera position, orthographic size and
 * aspect. When the object has a SpriteRenderer and WithSprite is set, it insets by half the
 * sprite's bounds so the sprite stays inside the view. SetAlignment applies the result. SetOffsets
 * only stores values, so SetAlignment must run before they show.
 */
using UnityEngine;

public class GR_Alignment : MonoBehaviour
{
    public enum vAlignment
    {
        none,
        top,
        center,
        bottom
    };
    public enum hAlignment
    {
        none,
        left,
        center,
        right
    };

    public vAlignment vAlign;
    public hAlignment hAlign;
    public bool WithSprite = true;
    public float xOffset;
    public float yOffset;
    /// <summary>
    /// Serialized and public, so the inspector or other scripts can set it too.
    /// </summary>
    public Vector3 StartPosition;
    bool rendererIncluded;

    Vector2 camPosition;

    SpriteRenderer renderer;

    float rendererX;
    float rendererY;
    private void Awake()
    {
        StartPosition = transform.position;
    }

    public void ResetStartPos()
    {
        StartPosition = transform.position;
    }

    void Start()
    {
        
    }
    void GetRenderBounds()
    {
        // Extents are half the world-space bounds, so adding them moves the sprite's edge, not its
        // pivot, to the view edge.
        rendererX = renderer.bounds.extents.x;
        rendererY = renderer.bounds.extents.y;
    }
    /// <summary>
    /// Works only with an orthographic main camera, where half the visible height is
    /// orthographicSize and half the width is that times aspect. An axis set to none keeps the
    /// start coordinate, so its offset is not added again on each call.
    /// </summary>
    public Vector3 GetAlignedPosition()
    {
        // Looked up on every call, so a SpriteRenderer added or removed later is picked up.
        renderer = GetComponent<SpriteRenderer>();
        if (renderer && WithSprite)
        {
            rendererIncluded = true;
        }
        else
        {
            rendererIncluded = false;
        }

        camPosition = Camera.main.transform.position;
        Vector3 mypos = StartPosition;
        if (rendererIncluded)
        {
            GetRenderBounds();

            switch (hAlign)
            {
                case hAlignment.left:
                    // Example: size 5, aspect 1.6, camera x 0, extent 0.5 gives x = -8 + 0.5 =
                    // -7.5, and the sprite's left side touches the view's left edge.
                    mypos.x = camPosition.x - (Camera.main.orthographicSize * Camera.main.aspect) + rendererX;
                    break;
                case hAlignment.center:
                    mypos.x = camPosition.x;
                    break;
                case hAlignment.right:
                    mypos.x = (Camera.main.orthographicSize * Camera.main.aspect) + camPosition.x - rendererX;
                    break;
                default:
                    break;
            }
            switch (vAlign)
            {
                case vAlignment.top:
                    // Half the view height is orthographicSize, so top is camera y plus that,
                    // minus half the sprite height.
                    mypos.y = Camera.main.orthographicSize + camPosition.y - rendererY;
                    break;
                case vAlignment.center:
                    mypos.y = camPosition.y;
                    break;
                case vAlignment.bottom:
                    mypos.y = camPosition.y - Camera.main.orthographicSize + rendererY;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // With no sprite counted, the pivot itself goes to the edge.
            switch (hAlign)
            {
                case hAlignment.left:
                    mypos.x = camPosition.x - (Camera.main.orthographicSize * Camera.main.aspect);
                    break;
                case hAlignment.center:
                    mypos.x = camPosition.x;
                    break;
                case hAlignment.right:
                    mypos.x = (Camera.main.orthographicSize * Camera.main.aspect) + camPosition.x;
                    break;
                default:
                    break;
            }
            switch (vAlign)
            {
                case vAlignment.top:
                    mypos.y = Camera.main.orthographicSize + camPosition.y;
                    break;
                case vAlignment.center:
                    mypos.y = camPosition.y;
                    break;
                case vAlignment.bottom:
                    mypos.y = camPosition.y - Camera.main.orthographicSize;
                    break;
                default:
                    break;
            }
        }

        // Offsets are added on every axis, including those left at none.
        mypos += new Vector3(xOffset, yOffset);

        return mypos;
    }

    public void SetAlignment()
    {
        transform.position = GetAlignedPosition();
    }

    public void SetOffsets(float x, float y)
    {
        xOffset = x;
        yOffset = y;
    }
}
