/*
 * Runs one eye-drop round. Start activates a random set of mucus objects and picks either a
 * reagent round with bacteria or an aerosol round with a blot, and Update then polls shared flags
 * to move the round on. In the reagent round, DeleteReagents starts once counterBacterium reaches
 * the bacteria count; in the aerosol round, the static isBlotDead flag starts BlotDead, which
 * destroys the blot and chains into DeleteAerosol. When isDone is set and no object tagged "Mocu"
 * remains, Done saves the cabinet state, plays a sound that depends on the static countEyes, and
 * loads the next scene. GetMocusPos and DeleteMocus treat mocusActive as a queue read from the
 * front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Tilemaps;
using UnityEngine.SceneManagement;
using OBTAVEL;

public class ControllerDripEye : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the controller of the scene loaded most recently.
    /// </summary>
    public static ControllerDripEye instance;
    public List<GameObject> mocusActive;
    public Animator animBlot;
    public GameObject blot;
    public GameObject panelReagent;
    public GameObject panelAerosol;
    public GameObject bacteriumsBlock;

    //Eye
    public Animator eyeAnim;
    /// <summary>
    /// Number of seconds until the next wink. Random.Range with ints excludes the upper bound, so
    /// each wait is a whole 5 to 9 seconds.
    /// </summary>
    private float eyeWinkTime;
    private float eyeWinkCounter;
    private int minWink = 5;
    private int maxWink = 10;

    public GameObject[] reagents;
    public GameObject[] bacteriums;
    public GameObject[] mocus;
    public int counterBacterium;
    private string[] soundNameReagent = { "hp-29", "hp-30" };
    private string[] soundNameAerosol = { "hp-34", "hp-35" };
    private string[] soundNameDone = { "hp-37", "hp-38" };
    public bool isDone = false;
    /// <summary>
    /// Holds 0, 1 or 2, and is rolled only in the aerosol branch of Start.
    /// </summary>
    public static int rndAerosol = 0;
    /// <summary>
    /// Update consumes this static flag: when it is true, BlotDead starts once and the flag is
    /// cleared. Start also resets it for each new scene.
    /// </summary>
    public static bool isBlotDead = false;
    private bool isSound = true;
    public bool isCotton = false;
    /// <summary>
    /// Static, so it keeps counting across scene loads; Update adds one each time Done starts.
    /// </summary>
    public static int countEyes;
    /// <summary>
    /// Keeps DeleteReagents from starting more than once.
    /// </summary>
    private bool isOnePlay = true;
    private bool isMocuClear = false;
    public bool isCanReagentMove = false;

    private void Awake()
    {
        isOnePlay = true;
        instance = this;
        eyeWinkTime = UnityEngine.Random.Range(minWink, maxWink);
    }

    private void Start()
    {
        SetMocus();
        isCanReagentMove = true;
        panelReagent.transform.position = new Vector2(AnchorManager.instance.OrthographicBounds(Camera.main).min.x + 7.2f, panelReagent.transform.position.y);
        panelAerosol.transform.position = new Vector2(AnchorManager.instance.OrthographicBounds(Camera.main).min.x + 7.2f, panelAerosol.transform.position.y);
        isBlotDead = false;
        StartCoroutine(EyeWinkStart());

        // Range(1, 10) returns 1 to 9, so rolls 1 to 5 (5 of 9) give the reagent round and rolls 6
        // to 9 give the aerosol round.
        int rndCase = UnityEngine.Random.Range(1, 10);
        if (rndCase > 0 && rndCase <= 5)
        {
            //Reagent
            panelReagent.SetActive(true);
            bacteriumsBlock.SetActive(true);
            panelAerosol.SetActive(false);
            blot.SetActive(false);
            AudioController.PlaySound(soundNameReagent, StreamGroup.FX, 0, 1);
        }
        if (rndCase > 5 && rndCase <= 10)
        {
            //Aerosol
            panelReagent.SetActive(false);
            bacteriumsBlock.SetActive(false);
            panelAerosol.SetActive(true);
            blot.SetActive(true);
            rndAerosol = UnityEngine.Random.Range(0, 3);
            AudioController.PlaySound(soundNameAerosol, StreamGroup.FX, 0, 1);
        }
    }

    private void Update()
    {
        // Pressing R reloads this scene.
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneLoader.SwitchToScene(Scenes.DripEyes);
        }
        if (isBlotDead)
        {
            StartCoroutine(BlotDead());
            isBlotDead = false;
        }

        // The timer adds the frame time until it reaches eyeWinkTime. For example, with a 7-second
        // roll the eye winks after about 7 s, then the timer resets with a new roll.
        if(eyeWinkCounter < eyeWinkTime)
        {
            eyeWinkCounter += Time.deltaTime;
        }
        else
        {
            eyeWinkTime = UnityEngine.Random.Range(minWink, maxWink);
            eyeWinkCounter = 0;
            StartCoroutine(Wink());
        }

        // FindWithTag returns null only once no active object tagged "Mocu" is left. isDone is
        // cleared so Done starts only once.
        if (isDone == true && GameObject.FindWithTag("Mocu") == null)
        {
            StartCoroutine(Done());
            isDone = false;
            countEyes++;
        }
        // Precondition: reagents must have at least one element for the index check.
        if (reagents[0] != null && counterBacterium >= bacteriums.Length && isOnePlay == true)
        {
            StartCoroutine(DeleteReagents());
            isOnePlay = false;
        }
    }

    IEnumerator DeleteReagents()
    {
        yield return new WaitForSeconds(1.0f);
        isCotton = true;
        // The panel slides to x = -10 over 1 s. isCotton is set before the slide.
        panelReagent.transform.DOMoveX(-10, 1.0f);
        yield return new WaitForSeconds(0.5f);
        UIDripEyesPause.instance.CottonBudsShow();
        // isSound is shared with DeleteAerosol, so hp-31 plays at most once per scene.
        if (isSound)
        {
            OBTAVEL.Audio.AudioControllerBase.PlayVoice("hp-31");
            isSound = false;
        }
    }

    IEnumerator DeleteAerosol()
    {
        yield return new WaitForSeconds(0);
        isCotton = true;

        foreach(Aerosol item in _aerosols)
        {
            item.aerosolParticle.gameObject.SetActive(false);
                
         }
        panelAerosol.transform.DOMoveX(-10, 1.0f);
        // The destroy delay matches the 1 s slide, so the panel leaves before it is removed.
        Destroy(panelAerosol, 1.0f);
        yield return new WaitForSeconds(0.5f);

        UIDripEyesPause.instance.CottonBudsShow();
        if (isSound)
        {
            OBTAVEL.Audio.AudioControllerBase.PlayVoice("hp-31");
            // Setting isDone lets Update start Done once the last mucus is gone.
            isDone = true;
            isSound = false;
        }

    }

    IEnumerator Done()
    {
        // GetDone reports this flag, which turns true as soon as Done begins.
        isMocuClear = true;
        yield return new WaitForSeconds(1f);
        BufferManager.SetVar(BufferManagerVars.CabinetState, "Final");

        UIDripEyesPause.instance.CottonBudsHide();
        yield return new WaitForSeconds(1f);
        float delay = 0;
        // countEyes was incremented just before this coroutine started.
        if (countEyes == 2)
        {
           delay = AudioController.PlaySound(soundNameDone, StreamGroup.FX, 0, 1);
        }
        else
        {
            delay = OBTAVEL.Audio.AudioControllerBase.PlayVoice("hp-33");
        }
        eyeAnim.Play("EyeWell");
        // Waits for the length returned by the sound or voice call, plus half a second, before the
        // scene changes.
        yield return new WaitForSeconds(delay + 0.5f);
        SceneLoader.SwitchToScene(Scenes.EyesDilatorDelete);
    }

    public IEnumerator StopFun(Animator anim)
    {
        yield return new WaitForSeconds(2);
        if (anim != null)
        {
            anim.SetBool("isFun", false);
        }        
    }

    void SetMocus()
    {
        // Makes mocus.Length random draws with replacement and skips repeats. With 4 mucus and
        // draws 2, 0, 2, 3, three of them become active. An empty array activates nothing, but
        // isDone is still set.
        for (int i = 0; i < mocus.Length; i++)
        {
            int rndIndex = UnityEngine.Random.Range(0, mocus.Length);
            if (mocusActive.Contains(mocus[rndIndex]) == false)
            {
                mocus[rndIndex].SetActive(true);
                mocusActive.Add(mocus[rndIndex]);
            }
        }
        isDone = true;
    }

    IEnumerator EyeWinkStart()
    {
        // Pulses isStart for 0.1 s so the opening animation starts once.
        yield return new WaitForSeconds(0.5f);
        eyeAnim.SetBool("isStart", true);
        yield return new WaitForSeconds(0.1f);
        eyeAnim.SetBool("isStart", false);
    }

    IEnumerator Wink()
    {
        yield return new WaitForSeconds(0);
        eyeAnim.SetBool("isWink", true);
        yield return new WaitForSeconds(0.1f);
        eyeAnim.SetBool("isWink", false);
    }

    IEnumerator BlotDead()
    {
        yield return new WaitForSeconds(0.0f);
        animBlot.Play("BlotBurn");
        // Waits a frame for BlotBurn to start, then for its clip's length.
        yield return null;
        // Needs a clip playing on layer 0 after the one-frame wait, because element [0] is read
        // directly.
        yield return new WaitForSeconds(animBlot.GetCurrentAnimatorClipInfo(0)[0].clip.length);
        Destroy(blot);
        StartCoroutine(DeleteAerosol());
    }
    public Vector2 GetMocusPos()
    {
        // Returns the origin when the queue is empty or its front object has been destroyed.
        if (mocusActive.Count > 0 && mocusActive[0] != null)
        {
            return mocusActive[0].transform.position;
        }
        return new Vector2(0, 0);
    }

    public void DeleteMocus()
    {
        // The caller must ensure the list is not empty, because RemoveAt(0) throws on an empty
        // list.
        mocusActive.RemoveAt(0);
    }

    public bool GetDone()
    {
        return isMocuClear;
    }

    [SerializeField]
    private List<Aerosol> _aerosols;
}
