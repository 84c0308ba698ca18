/*
 * Handles taking the dilator out. An easy-level tap, or a medium-level drag that brings the nozzle
 * over a Serviete-tagged collider, tweens the dilator to point and starts Done, once per load.
 * Done reverts the eye animation, shows the win panel and then switches scene. When
 * ControllerDripEye.countEyes is 2, it resets the count, sets the glass rim buffer to Empty and
 * loads the oculist cabinet; otherwise it loads the dilator scene again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using OBTAVEL;
using OBTAVEL.SceneManagement;

public class DilatorOpen : MonoBehaviour
{
    public Transform nozzle;
    public Transform point;

    private RaycastHit2D hit;

    /// <summary>
    /// Cleared when Done starts, so each path can start Done only once, and a later release no
    /// longer restores the size.
    /// </summary>
    private bool isOnePlay = true;
    // Start is called before the first frame update
    void Start()
    {
        isOnePlay = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        OBTAVEL.AudioController.PlaySound("knopka");
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy && isOnePlay)
        {
            gameObject.transform.DOScale(0.2f, 1);
            DilatorDeleteController.instance.isClose = true;
            gameObject.transform.DOMove(new Vector2(point.position.x, point.position.y), 1);
            StartCoroutine(Done());
            isOnePlay = false;
        }
    }

    private void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            DilatorDeleteController.instance.isClose = true;
            // Follows the cursor exactly, with no offset and z set to 0.
            gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                                                        Camera.main.ScreenToWorldPoint(Input.mousePosition).y,
                                                        0);

            gameObject.transform.DOScale(0.2f, 1);
            Hit();
        }
    }

    private void OnMouseUp()
    {
        if(DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            if (isOnePlay)
            {
                // A release before Done has started grows the dilator back to full size where it
                // was dropped.
                gameObject.transform.DOScale(1, 1);
            }
        }
    }

    void Hit()
    {
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100);
        if (hit.collider != null)
        {
            if (hit.transform.tag == "Serviete")
            {
                if (isOnePlay)
                {
					gameObject.transform.DOMove(new Vector2(point.position.x, point.position.y), 1);

                    Debug.Log("sdjgsdgsdsdsdg");
                    StartCoroutine(Done());
                    isOnePlay = false;
                }
            }
        }
    }

    IEnumerator Done()
    {
        DilatorDeleteController.instance.EyeAnimRevertPlay();
        // Each 1 s wait lets the previous animation or sound play before the next step.
        yield return new WaitForSeconds(1);
        ManagerWinLevel.instance.PanelShow();
        AudioController.PlaySound("Yspeshno vupolneno");
        yield return new WaitForSeconds(1);
        // Only a count of 2 leads out; e.g. with countEyes at 1 the dilator scene loads again, and
        // the count is not changed here.
        if(ControllerDripEye.countEyes == 2)
        {
            ControllerDripEye.countEyes = 0;
            BufferManager.SetVar(BufferManagerVars.GlassRim, GlassRimType.Empty);

            SceneLoader.SwitchToScene(OBTAVEL.Scenes.OculistCabinet);
        }

        else
        {
            SceneLoader.SwitchToScene(OBTAVEL.Scenes.EyesDilator);

        }
    }

}
