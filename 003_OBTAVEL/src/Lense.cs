/*
 * Lets the player place a lens on a patient. On Easy difficulty a tap selects it, and on Medium it
 * is dragged. A zero-length 2D raycast at the lens position decides whether it is over a collider
 * tagged "Patient". Hit compares the lens name with GlassController's nameGlass. A match stores
 * the final cabinet state and loads the next scene after a voice line. A mismatch plays a voice
 * line, slides the lens away and hands control back. The static isDrag and isCanMove are shared by
 * every Lense, so once one lens takes input the others are locked until GlassDelete releases them.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;

public class Lense : MonoBehaviour
{
    /// <summary>
    /// Shared idle flag: cleared when a lens is tapped or dragged, and set again on release or
    /// after a rejected lens leaves.
    /// </summary>
    public static bool isDrag;
    /// <summary>
    /// Shared input gate for all lenses: cleared when a lens is tapped or touches a patient, and
    /// restored only by GlassDelete.
    /// </summary>
    public static bool isCanMove;

    /// <summary>
    /// Rest position the lens returns to while isBack is set.
    /// </summary>
    public Transform point;
    bool isBack;
    /// <summary>
    /// Interpolation factor for the return; it reaches 1 after 0.6 s, and from then on Update keeps
    /// the lens pinned on point.
    /// </summary>
    float backLerp;
    RaycastHit2D hit;
    /// <summary>
    /// Set by Hit while the lens is over a patient, so OnMouseUp leaves it there instead of sending
    /// it back.
    /// </summary>
    bool isPatient;
    /// <summary>
    /// Grows during a drag to shift the lens left of the cursor; reset on release.
    /// </summary>
    float positionLerp;
    /// <summary>
    /// Set by an Easy tap so Update polls Hit every frame; cleared by GlassDelete.
    /// </summary>
    bool isHitActive;
    /// <summary>
    /// Lets GlassDelete start only once for this lens; nothing shown resets it.
    /// </summary>
    bool isOneDelete =false;
    bool isDone = false;
    bool isConnection;
    /// <summary>
    /// Hides the sprite and plays the contact sound on the first patient contact; GlassDelete
    /// re-arms it.
    /// </summary>
    bool isOneConnected = true;
    bool isOneDone = true;
    // Start is called before the first frame update
    void Start()
    {
        // Every Lense writes the same values to the shared statics, so start order doesn't matter.
        isCanMove = true;
        isDrag = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isBack)
        {
            // Each frame lerps from the current position, so the motion eases out; Mathf.Lerp
            // clamps t at 1, which lands exactly on point.
            backLerp += Time.deltaTime/0.6f;
            gameObject.transform.position = new Vector3 (Mathf.Lerp(transform.position.x, point.position.x, backLerp),
                                                         Mathf.Lerp(transform.position.y, point.position.y,backLerp),
                                                         1);       
        }
        // Easy mode has no drag to call Hit, so it is polled here every frame after a tap.
        if (isHitActive)
            Hit();
        if(isConnection)
        {
        }
    }


    private void OnMouseDown()
    {
            // The click sound plays whatever the difficulty or lock state.
            AudioController.PlaySound("knopka", StreamGroup.FX);
        // The cyber lens also needs the "CyberLens" PlayerPrefs key to exist before it can be
        // selected.
        if (name == "LenseCyber")
        {
            if (PlayerPrefs.HasKey("CyberLens"))
            {
                if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
                {
                    if (isCanMove)
                    { 
                        // Selected scales 0.8 and 0.7 are double the rest scales 0.4 and 0.3 that
                        // OnMouseUp restores.
                        if (gameObject.transform.tag == "Lense")
                            gameObject.transform.DOScale(0.8f, 1);
                        else
                            gameObject.transform.DOScale(0.7f, 1);
                        isHitActive = true;
                        isDrag = false;
                        isCanMove = false;
                    }
                }
            }
        }
        else
        {
            if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
            {
                if (isCanMove)
                {
                    if (gameObject.transform.tag == "Lense")
                        gameObject.transform.DOScale(0.8f, 1);
                    else
                        gameObject.transform.DOScale(0.7f, 1);
                    isHitActive = true;
                    isDrag = false;
                    isCanMove = false;
                }
            }
        }
    }

    private void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            if (isCanMove)
            {

                isPatient = false;
                isBack = false;
                isDrag = false;
                backLerp = 0f;
                // The offset reaches 3 world units after 0.6 s of dragging; for example, at 0.3 s
                // positionLerp is 0.5, so the lens sits 1.5 units left of the cursor.
                positionLerp += Time.deltaTime / 0.6f;
                gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 3, positionLerp),
                                                            Camera.main.ScreenToWorldPoint(Input.mousePosition).y,
                                                            1);
                if (gameObject.transform.tag == "Lense")
                    gameObject.transform.DOScale(0.8f, 1);
                else
                    gameObject.transform.DOScale(0.7f, 1);
                Hit();
            }
        }
    }

    private void OnMouseUp()
    {

        if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Medium)
        {
            // A lens released away from a patient returns to point and shrinks to its rest scale.
            if (!isPatient)
            {
                isDrag = true;
                isBack = true;
                positionLerp = 0f;
                if (gameObject.transform.tag == "Lense")
                    gameObject.transform.DOScale(0.4f, 1);
                else
                    gameObject.transform.DOScale(0.3f, 1);
            }
        }
    }

    void Hit()
    {
        // A zero direction turns the raycast into a point-overlap test at the lens centre.
        hit = Physics2D.Raycast((Vector2)gameObject.transform.position, Vector2.zero, 100);
        if (hit.collider != null && hit.transform.tag =="Patient")
        {
            isCanMove = false;
            if (isOneConnected)
            {
                AudioController.PlaySound("ZvykZaleta", StreamGroup.FX);
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                isOneConnected = false;
            }
            isPatient = true;
            // A "LenseCyber" match is guarded only by isDone; other matches are also guarded by
            // isOneDone.
            if (gameObject.transform.name == GlassController.instance.nameGlass)
            {
                if (!isDone)
                {
                    if (GlassController.instance.nameGlass == "LenseCyber")
                        StartCoroutine(DoneCyber());
                    else
                    {
                        if (isOneDone)
                        {
                            StartCoroutine(Done());
                            isOneDone = false;
                        }
                    }
                    isDone = true;
                }
            }
            else 
            {
                if(!isOneDelete)
                {
                    isConnection = false;
                    StartCoroutine(GlassDelete());
                    isOneDelete = true;
                }
                
            }
        }
    }

    /// <summary>
    /// Waits for the voice line plus 0.5 s, slides the lens to x = 30, shows it again and reopens
    /// the shared gates so another lens can be chosen.
    /// </summary>
    IEnumerator GlassDelete()
    {
        AudioController.PlaySound("ZvykZaleta", StreamGroup.FX);
        // Random.Range with ints excludes the maximum, so the suffix is 24 or 25.
        float delay = AudioControllerBase.PlayVoice("hp-" + Random.Range(24, 26), 1);
        yield return new WaitForSeconds(delay + 0.5f);
        gameObject.transform.DOMoveX(30,1);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        AudioController.PlaySound("ZvykZaleta", StreamGroup.FX);
        isDrag = true;
        isCanMove = true;
        isHitActive = false;
        isOneConnected = true;
    }

    /// <summary>
    /// Stores the final cabinet state, shows the win panel, and loads OculistCabinet after the
    /// voice length plus 1 s.
    /// </summary>
    IEnumerator Done()
    {
        BufferManager.SetVar(BufferManagerVars.CabinetState, "Final");
        float delay = AudioControllerBase.PlayVoice("hp-27", 1);
        AudioController.PlaySound("Yspeshno vupolneno", StreamGroup.FX);
        ManagerWinLevel.instance.PanelShow();

        yield return new WaitForSeconds(delay + 1);
        
        SceneLoader.SwitchToScene(OBTAVEL.Scenes.OculistCabinet);
    }

    /// <summary>
    /// Does the same as Done without the panel or the success sound, and loads CyberneticEye.
    /// </summary>
    IEnumerator DoneCyber()
    {
        BufferManager.SetVar(BufferManagerVars.CabinetState, "Final");
        float delay = AudioControllerBase.PlayVoice("hp-44", 1);
        yield return new WaitForSeconds(delay + 1);
        SceneLoader.SwitchToScene(OBTAVEL.Scenes.CyberneticEye);
    }
}
