/*
 * Drives a cleaning stick that removes objects tagged "Mocu" on contact. In Easy mode a click
 * sends it to the controller's current target and Hit then runs every frame; in Medium mode
 * dragging moves and tilts it and Hit runs on each drag event. Each frame of contact fades the
 * target's alpha and tints the stick. The target is destroyed at half alpha, and the stick is sent
 * away and back once it is tinted enough. The isSoundStickOne flag keeps the looping stick sound
 * from restarting every frame.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;


public class Stick : MonoBehaviour
{
    public Transform nozzle;
    public Transform point;
    private Animator animStick;
    /// <summary>
    /// While true, dragging tilts the stick toward -130 degrees; Update clears it on reaching the
    /// tilted rotation and Back sets it again.
    /// </summary>
    private bool isClear = true;
    private float positionLerp = 0f;
    private float rotationLerp = 0f;
    private float backLerp = 0f;
    private bool isBack = false;
    /// <summary>
    /// Per-second drop of the stick's red and blue; from white, 0.5 is reached after 1.25 s of
    /// contact, which starts Back.
    /// </summary>
    private float speedDirtStick = 0.4f;
    /// <summary>
    /// Per-second alpha drop of the touched target; from alpha 1, the 0.5 removal threshold is
    /// reached after about 0.83 s.
    /// </summary>
    private float speedDirtMocu = 0.6f;
    private RaycastHit2D hit;
    private SpriteRenderer stick;
    private bool isHitActive;
    private bool isSoundOne;
    private bool isSoundStickOne;

    private void Start()
    {
        animStick = GetComponent<Animator>();
        isSoundOne = true;
        stick = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if(isBack)
        {
            backLerp = backLerp + Time.deltaTime / 0.6f;
            // While isBack holds, the stick is pinned to point with zero rotation each frame until
            // a click or drag clears the flag.
            gameObject.transform.position = new Vector2(point.position.x, point.position.y);
            gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }

        if(gameObject.transform.rotation == new Quaternion(0f, 0f, -0.9f, 0.5f))
        {
            isClear = false;
        }

        if(isHitActive)
        {
            Hit();
        }

        // Once the controller reports done, a move off to x = 10 is started on every frame.
        if (ControllerDripEye.instance.GetDone())
        {
            gameObject.transform.DOMoveX(10f, 1f);
        }
    }

    private void OnMouseDown()
    {
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
        {
            gameObject.transform.DOMove(new Vector2(ControllerDripEye.instance.GetMocusPos().x, ControllerDripEye.instance.GetMocusPos().y), 0.4f);

            // Clearing isBack stops Update from pinning the stick to point, and isHitActive makes
            // Update call Hit each frame from now on.
            isBack = false;
            isHitActive = true;
        }
    }

    private void OnMouseDrag()
    {
        if(DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            isBack = false;

            backLerp = 0f;

            // Both factors reach 1 after 0.6 s of drag frames; Mathf.Lerp clamps, so the offset
            // stops at 1 unit left of the pointer and the tilt at -130 degrees.
            positionLerp = positionLerp + Time.deltaTime / 0.6f;
            rotationLerp = rotationLerp + Time.deltaTime / 0.6f;

            gameObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 1, positionLerp), Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

            if (isClear == true)
            {
                gameObject.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, -130f, rotationLerp));
            }

            Hit();
        }
    }

    private void OnMouseUp()
    {
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
           // Reset so the next drag starts with no offset and no tilt.
           positionLerp = 0f;
           rotationLerp = 0f;        
           // Hit stops with the drag, so the stick sound is stopped here.
           AudioControllerBase.StopSound("stick");
           isSoundStickOne = false;
        }
    }

    private void Hit()
    {
        // A zero direction makes the raycast report only the collider under the nozzle point.
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100f);
        if (hit.collider != null)
        {
            if (hit.collider.tag == "Mocu")
            {
                if(!isSoundStickOne)
                {
                    AudioController.PlaySound("stick", StreamGroup.FX, 1f, true);
                    isSoundStickOne = true;
                }
                
                animStick.Play("Stick");
                // The fade is scaled by frame time, so its speed follows seconds rather than frame
                // count.
                hit.collider.gameObject.GetComponent<SpriteRenderer>().color -= new Color(0f, 0f, 0f, speedDirtMocu * Time.deltaTime);
                if (hit.collider.gameObject.GetComponent<SpriteRenderer>().color.a <= 0.5f)
                {
                    if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
                    {
                        // GetMocusPos is read after DeleteMocus, so the tween goes to whatever
                        // position the controller reports after the removal.
                        ControllerDripEye.instance.DeleteMocus();
                        gameObject.transform.DOMove(ControllerDripEye.instance.GetMocusPos(), 0.4f);
                    }

                    AudioControllerBase.StopSound("stick");
                    isSoundStickOne = false;
                    animStick.Play("None");
                    Destroy(hit.collider.gameObject);
                }
                stick.color -= new Color(speedDirtStick * Time.deltaTime, 0f, speedDirtStick * Time.deltaTime, 0f);
              
                if (stick.color.r <= 0.5f)
                {
                    if(stick.color.b <= 0.5f)
                    {
                        StartCoroutine(Back());
                        // isSoundOne is set true only in Start, so this voice plays once per
                        // component lifetime.
                        if (isSoundOne == true)
                        {
                            AudioControllerBase.PlayVoice("hp-32");
                            isSoundOne = false;
                        }
                    }
                    
                }
            }
            else
            {
                AudioControllerBase.StopSound("stick");
                isSoundStickOne = false;
            }
        }
        else
        {
            // Off every collider, the stick sound stops as it does off a non-target one.
            AudioControllerBase.StopSound("stick");
            isSoundStickOne = false;
        }
    }

    private IEnumerator Back()
    {
        yield return new WaitForSeconds(0f);
        AudioControllerBase.StopSound("stick");
        animStick.Play("None");
        // The stick slides off to x = 10 over 0.5 s; afterward isBack pins it at point and its
        // colour returns to white.
        gameObject.transform.DOMoveX(10f, 0.5f);
        yield return new WaitForSeconds(0.5f);


        isBack = true;
        isClear = true;
        stick.color = new Color(1f, 1f, 1f);
        isSoundStickOne = false;
    }
}
