/*
 * Drives one aerosol can against the shared Blot. On the medium level the player drags the can,
 * and Hit runs on each drag frame. On the easy level a tap tweens the can to the blot and sets a
 * flag, and from then on Update calls Hit every frame. While the nozzle is over a Blot-tagged
 * collider, the can animates, emits particles and plays a looping sound. Only the can whose
 * aerosolNumber equals ControllerDripEye.rndAerosol fills circleBar, and a full bar marks the blot
 * dead once. Any other can makes the blot laugh and is sent back by BackAerosol.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using OBTAVEL;
using OBTAVEL.Audio;

public class Aerosol : MonoBehaviour
{
    /// <summary>
    /// Compared with ControllerDripEye.rndAerosol: the matching can fills and drains circleBar,
    /// while every other can starts BackAerosol on reaching the blot.
    /// </summary>
    public int aerosolNumber;
    public Image circleBar;
    public ParticleSystem aerosolParticle;
    public Transform nozzle;
    public Transform point;
    public GameObject tray;

    /// <summary>
    /// Drag ramp that grows by 1/0.6 per second while dragging, so the can's offset from the cursor
    /// goes from none to (-1, +1) world units over 0.6 s; it is reset to 0 on release.
    /// </summary>
    float positionLerp;
    /// <summary>
    /// Lerp factor for the glide back to point; reset on each drag frame so every return starts
    /// slowly again.
    /// </summary>
    private float backLerp;

    private bool isBack;


    /// <summary>
    /// Fill and drain rates per second: spraying with the right can fills the bar in 5 s, and away
    /// from the blot it drains twice as fast, e.g. 2 s of spraying (0.4) is lost after 1 s.
    /// </summary>
    private float speedIncrement = 0.2f;
    private float speedDecremend = 0.4f;
    /// <summary>
    /// Starts true and is cleared the first time the bar reaches 1, so the blot-dead step below
    /// runs only once.
    /// </summary>
    private bool isCircleBarFull = true;


    private RaycastHit2D hit;

    private bool isPlayParticle;
    /// <summary>
    /// True while the looping spray sound is not playing; it keeps Hit from restarting the sound or
    /// stopping it again on every frame.
    /// </summary>
    private bool isSoundPlay = true;

    private static bool isCanMove;

    private bool isHitActive;
    /// <summary>
    /// Set while BackAerosol runs, so a wrong can held on the blot starts that coroutine only once.
    /// </summary>
    private bool isOnePlay;
    void Start()
    {
        isCanMove = true;
    }

    void Update()
    {
        if (isBack == true)
        {
            // Lerp runs from the current position with a growing factor, so the can eases in;
            // after 0.6 s the factor reaches 1 and the can is held at point for as long as isBack
            // stays true.
            backLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector2(Mathf.Lerp(transform.position.x, point.position.x, backLerp)
                , Mathf.Lerp(transform.position.y, point.position.y, backLerp));

            if (ControllerDripEye.rndAerosol == aerosolNumber)
            {
                // Only the right can loses progress while it is away from the blot.
                circleBar.fillAmount -= Time.deltaTime * speedDecremend;
            }       
        }

        if (isCircleBarFull == true)
        {
            if (circleBar.fillAmount >= 1)
            {
                ControllerDripEye.isBlotDead = true;
                // A zero duration hides the bar at once.
                circleBar.DOFade(0, 0);
                isCircleBarFull = false;
                Blot.instance.anim.SetBool("isAngry", false);
                Blot.instance.anim.SetBool("isBurn", true);
            }
        }

        if (isHitActive == true)
        {
            // Set only by an easy-level tap, and nothing in this class clears it, so after such a
            // tap the spray check runs on every frame.
            Hit();
        }
    }
    private void OnMouseDown()
    {
        // On difficulty 1 a tap sends the can to the blot, and Update sprays from there.
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
        {
            gameObject.transform.DOMove(Blot.instance.GetPos(), 0.4f);
            isHitActive = true;
        }
    }

    private void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            isBack = false;
            this.backLerp = 0;
            // Example: after 0.3 s of dragging positionLerp is 0.5, so the can sits 0.5 left of
            // and 0.5 above the cursor; past 0.6 s Lerp clamps the offset at 1.
            positionLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 1, positionLerp),
                                                            Camera.main.ScreenToWorldPoint(Input.mousePosition).y + Mathf.Lerp(0, 1, positionLerp));
            Hit();
        }
    }

    private void OnMouseUp()
    {
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            if (Blot.instance.anim != null)
            {
                Blot.instance.anim.SetBool("isAngry", false);
                Blot.instance.anim.SetBool("isFun", false);
            }

            aerosolParticle.Stop();
            isPlayParticle = false;

            gameObject.GetComponent<Animator>().SetBool("isPush", false);
            // Clears any rotation so the can goes back upright.
            gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
            positionLerp = 0;
            isBack = true;

            AudioControllerBase.StopSound("Balonchik s kraskoi");
        }
    }

    void Hit()
    {
        // A zero direction turns the raycast into a point test, so it reports a collider under the
        // nozzle position.
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100);
        if (hit.collider != null)
        {
            if(hit.transform.tag == "Blot")
            {
                if(isSoundPlay == true)
                {
                    AudioController.PlaySound("Balonchik s kraskoi", StreamGroup.FX, 1f, true);
                    isSoundPlay = false;
                }

                if(isPlayParticle == false)
                {
                    aerosolParticle.Play();
                    isPlayParticle = true;
                }

                gameObject.GetComponent<Animator>().SetBool("isPush", true);
                // The right can also sets the blot angry on every frame it sprays; OnMouseUp
                // clears that state.
                if (ControllerDripEye.rndAerosol == aerosolNumber)
                {
                    circleBar.fillAmount += Time.deltaTime * speedIncrement;
                    Blot.instance.anim.SetBool("isAngry", true);
                }
                else
                {
                    if(isOnePlay == false)
                    {
                        Blot.instance.anim.SetBool("isFun", true);
                        StartCoroutine(BackAerosol());
                        isOnePlay = true;
                    }
                }
            }
            else
            {
                if(isSoundPlay == false)
                {
                    AudioControllerBase.StopSound("Balonchik s kraskoi");
                    isSoundPlay = true;
                }
                gameObject.GetComponent<Animator>().SetBool("isPush", false);
                aerosolParticle.Stop();
                isPlayParticle = false;

            }
        }
        else
        {
            if(isSoundPlay == false)
            {
                AudioControllerBase.StopSound("Balonchik s kraskoi");
                isSoundPlay = true;
            }    
            // Off every collider the spray stops as it does off another one.
            gameObject.GetComponent<Animator>().SetBool("isPush", false);
            aerosolParticle.Stop();
            isPlayParticle = false;
        }    
    }

    IEnumerator BackAerosol()
    {
        yield return new WaitForSeconds(1);

        // Release(true) is called before the voice line, and PlayVoice returns the delay used for
        // the next wait.
        AudioControllerBase.Release(true);
        var delay = AudioControllerBase.PlayVoice("hp-36", 1f, false);
        yield return new WaitForSeconds(delay);

        Blot.instance.anim.SetBool("isFun", false);
        // The can glides back over 1 s, and the following wait lets it arrive before the wrong-can
        // sequence is allowed to start again.
        gameObject.transform.DOMove(this.point.position, 1);

        yield return new WaitForSeconds(1);
        Aerosol.isCanMove = true;
        isOnePlay = false;
    }
}
