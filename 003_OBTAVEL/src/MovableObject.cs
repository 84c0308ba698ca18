/*
 * Lets the object be dragged by the pointer through the EventSystem drag interfaces, keeping the
 * grab point under the cursor. OnBeginDrag stores the object's screen depth and its offset from
 * the cursor's world point. OnDrag reuses both, so it depends on OnBeginDrag having run first.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MovableObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static MovableObject dragInstanse;
    public Vector3 startPosition;
    public bool isDragging = false;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 cursorPoint;

    private Vector3 cursorPosition;
    private void Awake()
    {
        dragInstanse = this;
        startPosition = transform.position;
    }
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);

        // Keeping this offset stops the object's pivot jumping onto the cursor when a drag starts.
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
                                                              Input.mousePosition.y, screenPoint.z));
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Uses Input.mousePosition, not eventData.position, at the depth stored when the drag
        // began.
        cursorPoint.Set(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
        transform.position = cursorPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDragging = false;
    }
}
