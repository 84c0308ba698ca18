/*
 * Drives the oculist cabinet scene from state in BufferManager. If CabinetState is "Final", Start
 * flips the StartScene value between Cabinet and WaitingRoom and increments the treated-patient
 * count. It then plays FinalCartoon, in which the doctor speaks and the patient leaves. Otherwise
 * StartCartoon brings the patient in and asks LevelSequenceController for the next minigame. It
 * plays that minigame's voice line and then loads the scene. The patient object comes from the
 * serialized list by PatientType.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using System;
using System.Linq;
using OBTAVEL.Audio;

/// <summary>
/// Inspector pairing of a patient type with its scene object.
/// </summary>
[Serializable]
public class TypedPatient
{
    [SerializeField]
    private PatientType _patientType;

    [SerializeField]
    private GameObject _patient;

    public PatientType PatientType { get { return _patientType; } }
    public GameObject Patient { get { return _patient; } }
}

public class OculistCabinetController : MonoBehaviour {

    public static OculistCabinetController Instance;

    [SerializeField]
    private List<TypedPatient> _avaliablePatients;

    public Animator doorAnim, doctorAnim;
	public EYES PeppasEyes;
    public float  PatientsStartPosition, PatientsFinishPosition;
    public Transform Doors, Patients;
    public GameObject HandPen, TablePen;

    private Patient _patient;
    private Scenes _nextScene;
	/// <summary>
	/// Static, so its value persists across scene loads.
	/// </summary>
	static int rndComplexityOld = 100;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Must run first: both coroutines use _patient.
        AnimalActivate();

        if (BufferManager.GetVar<string>(BufferManagerVars.CabinetState) == "Final")
        {
            var startScene = BufferManager.GetVar<StartScene>(BufferManagerVars.StartScene);
            var setScene = startScene == StartScene.Cabinet ? StartScene.WaitingRoom : StartScene.Cabinet;
            BufferManager.SetVar(BufferManagerVars.StartScene, setScene);

            var currentPatientCount = BufferManager.GetVar<int>(BufferManagerVars.CariedPatientsCount);
            BufferManager.SetVar(BufferManagerVars.CariedPatientsCount, ++currentPatientCount);

            _patient.InitPatientGlasses();
			StartCoroutine ( FinalCartoon ());
		}
		else
			StartCoroutine ( StartCartoon());
	}

    private void AnimalActivate()
    {
        var patientType = BufferManager.GetVar<PatientType>(BufferManagerVars.PatientType);
        _patient = GetPatient(patientType);
        _patient.gameObject.SetActive(true);
    }

    IEnumerator FinalCartoon()
    {
        HandPen.SetActive(false);
        TablePen.SetActive(true);
		doctorAnim.SetBool ("isHeadUp", true);
        _patient.gameObject.GetComponent<Patient>().SetHalfDisabled();
        _patient.gameObject.GetComponent<Patient>().SetStartState();
		PeppasEyes.target = _patient.transform.GetChild (0);
		yield return new WaitForSeconds (2);
		doctorAnim.SetBool ("isHeadUp", false);
		doctorAnim.SetBool ("isTalk", true);
		float delay = 0f;
		// Range(0, 4) yields 0 to 3, so each of the four closing lines is possible.
		switch (UnityEngine.Random.Range (0, 4)) {
		case 0:
                delay = AudioControllerBase.PlayVoice("hp-47");
                break;
		case 1:
                    delay = AudioControllerBase.PlayVoice("hp-48");
                break;
		case 2:
                    delay = AudioControllerBase.PlayVoice("hp-49");
                break;
		case 3:
                    delay = AudioControllerBase.PlayVoice("hp-50");
                break;
		}
		// Waits for the clip's length plus half a second before the patient exits.
		yield return new WaitForSeconds (delay + 0.5f);
		PeppasEyes.target = HandPen.transform;
		HandPen.SetActive (true);
		doctorAnim.SetBool ("isTalk", false);
        _patient.gameObject.GetComponent<Patient>().ExitFromCabinet();
        // Opens the door 1 s later while this coroutine continues without waiting.
        StartCoroutine(Waiter(1, () => {
            doorAnim.Play("Opened");
        }));
		PeppasEyes.target = this.transform.GetChild (2);
		TablePen.SetActive(false);
	}

    IEnumerator StartCartoon()
    {
        yield return new WaitForSeconds(0.5f);
        HandPen.SetActive(true);
        doorAnim.SetTrigger("FastOpen");
        yield return new WaitForSeconds(0.5f);
        // Picks one of three entrance animations; Range(0, 3) yields 0, 1 or 2.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                {
                    _patient.EnterToCabinet();
                }
                break;
            case 1:
                {
                    _patient.EnterToCabinetWithFall();
                }
                break;
            case 2:
                {
                    _patient.EnterToCabinetBackward();
                }
                break;
            default:
                {
                    _patient.EnterToCabinetWithFall();
                }
                break;
        }
        yield return new WaitForSeconds(0.7f);
        // Plays the sound 0.5 s after the door-close trigger without delaying the sequence.
        StartCoroutine(Waiter(0.5f, () => {
            AudioController.PlaySound("Xlop", StreamGroup.FX, 1);
        }));
        doorAnim.SetTrigger("Close");
        yield return new WaitForSeconds(1);
        doctorAnim.SetBool("isHeadUp", true);
        StartCoroutine(Waiter(1.5f, () => {
            AudioControllerBase.StopSound("Shagi");
        }));
        PeppasEyes.target = _patient.transform.GetChild(0);
        yield return new WaitForSeconds(3);
        var delay = AudioControllerBase.PlayVoice("hp-9");
        doctorAnim.SetBool("isTalk", true);
        yield return new WaitForSeconds(delay + 0.5f);
        // Advances the level sequence and returns the voice length, which the coroutine waits out
        // before loading.
        delay = ChooseMinigame();
        yield return new WaitForSeconds(delay);
        doctorAnim.SetBool("isTalk", false);
        yield return new WaitForSeconds(1);
		LoadMinigame ();
    }

    private float ChooseMinigame()
    {
        // Each call changes the sequence's static state, so this must run once per visit, and
        // before LoadMinigame reads _nextScene.
        _nextScene = LevelSequenceController.GetNextScene();
        float delay = 0f;

        switch (_nextScene)
        {
            case Scenes.CheckEyes:
                delay = AudioControllerBase.PlayVoice("hp-10");
                break;
            case Scenes.ChooiceContactLenses:
                delay = AudioControllerBase.PlayVoice("hp-10");
                break;
            case Scenes.EyesDilator:
                delay = AudioControllerBase.PlayVoice("hp-28");
                break;
            case Scenes.Daltonism:
                delay = AudioControllerBase.PlayVoice("hp-59");
                break;
            case Scenes.BlurSymbol:
                delay = AudioControllerBase.PlayVoice("hp-58");
                break;
        }

        // Zero when the scene matches none of the cases.
        return delay;
    }

    float Rand()
    {
        int rnd = UnityEngine.Random.Range(0, 4);
		if (rndComplexityOld != rnd) {
			rndComplexityOld = rnd;
			return rnd;
		} else {
			return Rand();
		}
    }

    private void LoadMinigame()
    {
        SceneLoader.SwitchToScene(_nextScene, OBTAVEL.SceneManagement.TransitionMethod.FADE, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    /// <summary>
    /// Returns the patient of the requested type, or the first listed patient if none matches. With
    /// an empty list it logs an error and returns null.
    /// </summary>
    private Patient GetPatient(PatientType typeOfPatient)
    {
        if (_avaliablePatients.Any())
        {
            var properPatient = _avaliablePatients.FirstOrDefault(p => p.PatientType == typeOfPatient);

            if(properPatient != null) {
                return properPatient.Patient.GetComponent<Patient>();
            }

            return _avaliablePatients.First().Patient.GetComponent<Patient>();
        } else {
            UnityEngine.Debug.LogError("There is no avaliable patients.");
        }

        return null;
    }

    /// <summary>
    /// Runs an optional callback after a delay, so callers can schedule actions without pausing
    /// their own coroutine.
    /// </summary>
    private IEnumerator Waiter(float secondsToWait, Action onWaitingEnd)
    {
        yield return new WaitForSeconds(secondsToWait);

        if(onWaitingEnd != null) {
            onWaitingEnd();
        }
    }
}
