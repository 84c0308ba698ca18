/*
 * Drags an object with the mouse and keeps it left of the cursor. The gap grows over the first 0.6
 * s of a drag, up to a maximum chosen by the object's name. The shared statics report drag state:
 * while any MouseDrag object is held, isDrag is true and isCardio is false, and release reverses
 * both.
 */
using DG.Tweening;
using UnityEngine;

public class MouseDrag : MonoBehaviour
{
    public static bool isDrag;
    public static bool isCardio;
    float distance = 10f;
    float positionLerp;
    // Start is called before the first frame update
    void Start()
    {
        isCardio = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDrag()
    {
        isCardio = false;
        isDrag = true;
        Vector3 mousePosition = new Vector3 (Input.mousePosition.x,Input.mousePosition.y,distance);
        // positionLerp reaches 1 after 0.6 s, and Mathf.Lerp then holds the offset at its maximum;
        // for "Ice" at 0.3 s the offset is 90 pixels.
        positionLerp += Time.deltaTime/0.6f;

     if (gameObject.transform.name == "Ice")
            {
                // Offsets are in screen pixels and are subtracted before the conversion to world
                // space.
                transform.position = Camera.main.ScreenToWorldPoint(new Vector2(mousePosition.x - Mathf.Lerp(0,180, positionLerp), mousePosition.y));
            }

            else if (gameObject.transform.name == "Aerosol")
            {
                transform.position = Camera.main.ScreenToWorldPoint(new Vector2(mousePosition.x - Mathf.Lerp(0, 160, positionLerp), mousePosition.y));
            }

        else if (gameObject.transform.name == "Pincers")
            {
                transform.position = Camera.main.ScreenToWorldPoint(new Vector2(mousePosition.x - Mathf.Lerp(0,100, positionLerp), mousePosition.y));
            }
            else
            {
                // Names other than Ice, Aerosol and Pincers get a 130-pixel maximum.
                transform.position = Camera.main.ScreenToWorldPoint(new Vector2(mousePosition.x - Mathf.Lerp(0,130, positionLerp), mousePosition.y));
            }

    }

    private void OnMouseUp()
    {
        // Resetting here makes the next drag start with no offset.
        positionLerp = 0f;
        isDrag = false;
        isCardio = true;
    }
}
