/*
 * Reads the primary mouse button, which Unity also maps from a single touch, each unpaused frame
 * and turns vertical movement into swipes or taps. A swipe needs movement beyond 15% of the screen
 * height, for example 162 px on a 1080 px screen. A swipe sets the static SwipeState to Up or
 * Down. It returns to None on the next frame the button is held, or on release.
 */
using DG.Tweening;
using UnityEngine;

public class InputController : MonoBehaviour {

    private float dragDistance;  //minDistance for a swipe

    private float firstTouchPositionY;
    private float lastTouchPositionY;

    /// <summary>
    /// Allows only one swipe per press; cleared once a swipe registers.
    /// </summary>
    private bool canModifyState = false;

    private float YCoordinate;
    public static SwipeStates SwipeState;

    private void Awake()
    {
        dragDistance = Screen.height * 0.15f; //dragDistance is 15% height of the screen
        SwipeState = SwipeStates.None;
    }

    void Update()
    {
        if (!OBTAVEL.PauseManager.IsPaused())
        {
            if (Input.GetMouseButtonDown(0)) //check for the first touch
            {
                firstTouchPositionY = Input.mousePosition.y;
                lastTouchPositionY = Input.mousePosition.y;
                canModifyState = true;
            }

            if (Input.GetMouseButton(0)) //update the last position based on where they moved
            {
                if (canModifyState)
                {
                    lastTouchPositionY = Input.mousePosition.y;
                    if (Mathf.Abs(lastTouchPositionY - firstTouchPositionY) > dragDistance)
                    {
                        if (lastTouchPositionY - firstTouchPositionY > 0)
                        {
                            SwipeState = SwipeStates.Up;
                        }

                        else
                        {
                            SwipeState = SwipeStates.Down;
                        }
                        // The next held frame takes the else branch and resets SwipeState, so
                        // other scripts see the swipe for about one frame.
                        canModifyState = false;
                    }
                }
                else
                {
                    if (SwipeState != SwipeStates.None)
                    {
                        SwipeState = SwipeStates.None;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0)) //check if the finger is removed from the screen
            {
                // A release exactly at the threshold counts as neither a tap nor a swipe.
                if (Mathf.Abs(lastTouchPositionY - firstTouchPositionY) < dragDistance)
                {
                    TapDetect();
                }

                if (SwipeState != SwipeStates.None)
                {
                    SwipeState = SwipeStates.None;
                }

                //Reset touch positions
                firstTouchPositionY = 0f;
                lastTouchPositionY = 0f;
            }
        }
    }

    /// <summary>
    /// Taps count only below world y = 3 and more than 1 unit above or below the controller. A tap
    /// above calls LineControll(true); a tap below calls LineControll(false).
    /// </summary>
    void TapDetect()
    {
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < 3 && !OBTAVEL.PauseManager.IsPaused())
        {
            if (Mathf.Abs(Camera.main.ScreenToWorldPoint(Input.mousePosition).y - 
                          PeppasControllerCorridor.Instance.PositionController.position.y) > 1)
            {
                if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y > PeppasControllerCorridor.Instance.PositionController.position.y)
                {
                    Corridor.Instance.LineControll(true);
                }

                else if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < PeppasControllerCorridor.Instance.PositionController.position.y)
                {
                    Corridor.Instance.LineControll(false);
                }
            }
        }
    }
}
