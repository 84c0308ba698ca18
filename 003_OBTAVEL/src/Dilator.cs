/*
 * Handles the tool that opens the eye. On the easy level a tap runs EyeDilator at once. On the
 * medium level the tool follows the cursor with a growing offset, and EyeDilator runs the first
 * time the nozzle is over an Eye-tagged collider. Releasing on the medium level shrinks the tool
 * and glides it back to point. EyeDilator hides the tool, hands off to DilatorController and sets
 * its isDone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL;

public class Dilator : MonoBehaviour
{
    public Transform point;
    public Transform nozzle;

    private RaycastHit2D hit;

    private float positionLerp;
    private bool isBack;
    private float backLerp;
    private bool isOnePlay;
    // Start is called before the first frame update
    void Start()
    {
        // Armed so the drag path starts EyeDilator only once; the tap path doesn't check this
        // flag.
        isOnePlay = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isBack == true)
        {
            // Lerps from the current position with a factor that reaches 1 after 0.6 s, so the
            // tool eases in and then stays at point.
            backLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector3(Mathf.Lerp(transform.position.x, point.position.x, backLerp),
                                                        Mathf.Lerp(transform.position.y, point.position.y, backLerp),
                                                        0);
        }
    }

    private void OnMouseDown()
    {
        OBTAVEL.AudioController.PlaySound("knopka");
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
            StartCoroutine(EyeDilator());
    }

    private void OnMouseDrag()
    {
        if(DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            isBack = false;
            // Example: after 0.3 s positionLerp is 0.5, so the tool sits 0.5 left of and 0.5 above
            // the cursor; past 0.6 s the offset stays at 1.
            positionLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 1, positionLerp),
                                                                Camera.main.ScreenToWorldPoint(Input.mousePosition).y + Mathf.Lerp(0, 1, positionLerp),
                                                                0);
            gameObject.transform.DOScale(1, 1);

            Hit();
        }
    }

    private void OnMouseUp()
    {
       if(DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            gameObject.transform.DOScale(0.2f, 1);
            positionLerp = 0;
            backLerp = 0;
            isBack = true;
        }
    }

    void Hit()
    {
        // A zero direction turns the raycast into a point test at the nozzle.
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100);
        if (hit.collider != null)
        {
            if(hit.transform.tag == "Eye")
            {
                if (isOnePlay)
                {
                    StartCoroutine(EyeDilator());
                    isOnePlay = false;
                }
            }
        }
    }

    IEnumerator EyeDilator()
    {
        // Even a zero wait defers the rest of the coroutine to a later frame.
        yield return new WaitForSeconds(0);
        AudioController.PlaySound("Razkrivayt glaz");
        // Deactivating the object stops this coroutine only at its next yield, so the three calls
        // below still run.
        gameObject.SetActive(false);
        DilatorController.instance.EyeDilator();
        DilatorController.instance.panelDilatorHide();
        DilatorController.instance.isDone = true;
    }
}
