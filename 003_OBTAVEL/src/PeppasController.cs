/*
 * Runs the opening cutscene before the corridor. Awake stores a random patient type. Start reads
 * and clears the first-run flag, starts the Evdavio sequence and records CabinetState as "Start".
 * Evdavio zooms the camera and plays a greeting (hp-2 on the first run only) followed by hp-3, a
 * phone call and hp-4. It then sends the character running and switches to Corridor. Update forces
 * the sound volume and applies the case and phone visibility flags every frame.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PeppasController : MonoBehaviour
{
    public static PeppasController instance;

    Animator _animator;
    [SerializeField] public Animator camerasAnimator;
    [SerializeField] public Animator phonesAnimator;
    private float timeCounterTalking = 0f;
    public bool isHideCase;
    public bool isHidePhone;
    public GameObject caseHide;
    public GameObject phoneHide;



    private void Awake()
    {
        instance = this;
        _animator = GetComponent<Animator>();
        SetRandomPatient();
    }

    void Start()
    {
        // The flag is read before it is cleared, so the hp-2 greeting plays only on the first run
        // ever.
        bool firtsRun = BufferManager.GetVar<bool>(BufferManagerVars.IsFirstRunning);
        BufferManager.SetVar(BufferManagerVars.IsFirstRunning, false);

        StartCoroutine(Evdavio(firtsRun));

        BufferManager.SetVar(BufferManagerVars.CabinetState, "Start");
    }

    void Update()
    {
        // Reapplied every frame, so volume changes made elsewhere last no longer than one frame
        // here.
        OBTAVEL.Audio.AudioControllerBase.SetSoundsVolume(1f);

        // Clearing isHideCase never shows the case again, while the phone follows its flag in both
        // directions.
        if (isHideCase == true)
        {
            caseHide.SetActive(false);
        }

        if (isHidePhone == true)
        {
            phoneHide.SetActive(false);
        }
        if (isHidePhone == false)
        {
            phoneHide.SetActive(true);
        }
    }

    IEnumerator Evdavio(bool firtsRun)
    {
        yield return new WaitForSeconds(0.500f);
        camerasAnimator.SetTrigger("Zoom");
        yield return new WaitForSeconds(1f);
        if (firtsRun == true)
        {
            // isTalking stays true until Wait() finishes the clip, which keeps the talking
            // animation in step with the audio.
            _animator.SetBool("isTalking", true);
            yield return OBTAVEL.Audio.AudioControllerBase.Play("hp-2").Group(StreamGroup.VOICE).Wait();
            _animator.SetBool("isTalking", false);
            yield return new WaitForSeconds(0f);
        }
        _animator.SetBool("isTalking", true);
        yield return OBTAVEL.Audio.AudioControllerBase.Play("hp-3").Group(StreamGroup.VOICE).Wait();
        _animator.SetBool("isTalking", false);
        yield return new WaitForSeconds(1f);
        // The ring and footstep sounds are stopped later by name, after fixed waits.
        AudioController.PlaySound("phone", StreamGroup.FX,1f, true);
        phonesAnimator.SetBool("isCall", true);
        yield return new WaitForSeconds(1f);
        phonesAnimator.SetBool("isCall", false);
        AudioControllerBase.StopSound("phone");
        AudioController.PlaySound("Shagi", StreamGroup.FX, 1f, true);
        _animator.SetBool("isCallAnswer", true);
        yield return new WaitForSeconds(2f);
        AudioControllerBase.StopSound("Shagi");
        yield return OBTAVEL.Audio.AudioControllerBase.Play("hp-4").Group(StreamGroup.VOICE).Wait();
        camerasAnimator.SetTrigger("Revert");
        _animator.SetBool("isRun", true);
        // Footsteps start 1.4 s into the 3 s run without blocking it; StopSound at the end covers
        // both cases.
        StartCoroutine(Waiter(1.400f, () =>
        {
            AudioController.PlaySound("Shagi", StreamGroup.FX, 1f, true);
        }));
        yield return new WaitForSeconds(3f);
        AudioControllerBase.StopSound("Shagi");

        BufferManager.SetVar(BufferManagerVars.IsFirstRunning, false);

        SceneLoader.SwitchToScene(Scenes.Corridor, OBTAVEL.SceneManagement.TransitionMethod.NoTransition);
    }

    /// <summary>
    /// If the scene unloads mid-sequence, the ring and footsteps are stopped rather than left
    /// playing.
    /// </summary>
    private void OnDestroy()
    {
        AudioControllerBase.StopSound("phone");
        AudioControllerBase.StopSound("Shagi");
    }

    IEnumerator Waiter(float secondsToWait, System.Action onWaitingEnd)
    {
        yield return new WaitForSeconds(secondsToWait);

        if (onWaitingEnd != null)
            onWaitingEnd.Invoke();
    }

    void SetRandomPatient()
    {
        int patientTypeCount = System.Enum.GetNames(typeof(PatientType)).Length;
        // The integer Random.Range excludes its maximum; with 3 names the result is 0, 1 or 2,
        // which is a named value only if the enum runs 0 to n-1.
        PatientType random_patient_type = (PatientType)UnityEngine.Random.Range(0, patientTypeCount);

        BufferManager.SetVar(BufferManagerVars.PatientType, random_patient_type);
    }
}
