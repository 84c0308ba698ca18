/*
 * Runs a waiting-room scene in which the player must pick the patient whose appointment time
 * matches the clock. Awake gives each patient a time and subscribes to its touch event, then picks
 * a random target patient and copies that patient's time onto the clock; this order matters
 * because the clock reads a time that must already be set. Start walks the nurse in, plays three
 * voice clips in turn, reveals the clouds one by one and then enables touching and the periodic
 * hint. A touch is a match when its PatientType equals the target's. A match sends that patient to
 * the door and the cabinet, sends the nurse off, closes the door and loads the cabinet scene.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Extensions;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class WaitingRoomController : MonoBehaviour {

    [SerializeField] private float _helperPeriod;
    [SerializeField] private float _patientsMovingSpeed;
    
    [SerializeField] private Transform _doorPoint;
    [SerializeField] private Transform _cabinetPoint;
    [SerializeField] private Transform _nurseWaitingPoint;

    [SerializeField] private List<WaitingRoomPatient> _patientsInRoom;
    [SerializeField] string[] times;

    [SerializeField] private GameObject clockTime;
    [SerializeField] private GameObject door;
    [SerializeField] private GameObject nurse;
    /// <summary>
    /// Set once the right patient is touched; ShowHelper checks it to end its hint loop.
    /// </summary>
    private bool _patientSelected;
    private WaitingRoomPatient _targetPatient;
    
    private RandomList<string> _randomizedTime;

    private void Awake()
    {
        AudioControllerBase.Release(true);
        _randomizedTime = new RandomList<string>(times);
        InitializePatients();
        SetCurrentClockTime();
    }

    void Start()
    {
        StartCoroutine(NurseComesIntoTheRoom());
    }

    private void SetCurrentClockTime()
    {
        clockTime.GetComponent<MeshRenderer>().sortingLayerName = "UI";
        clockTime.GetComponent<MeshRenderer>().sortingOrder = 1;
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Count-1
        // can be picked; an empty list would make the indexer throw.
        _targetPatient = _patientsInRoom[Random.Range(0, _patientsInRoom.Count)];
        clockTime.GetComponent<TextMesh>().text = _targetPatient.GetPatientsTime();
    }

    private IEnumerator NurseComesIntoTheRoom()
    {
        door.GetComponent<Animator>().Play("WaitingRoomDoors");
        yield return new WaitForSeconds(1f);
        
        float movingDuration = GetMovingDuration(nurse.transform.position, _nurseWaitingPoint.position);
        // The nurse moves only along x at the same speed as the patients and returns to Idle when
        // the tween completes.
        nurse.transform.DOMoveX(_nurseWaitingPoint.position.x, movingDuration).SetEase(Ease.Linear).OnComplete(()=>nurse.GetComponent<Animator>().Play("Idle"));
        nurse.GetComponent<Animator>().Play("Walk");

        yield return new WaitForSeconds(3f);
        
        yield return AudioControllerBase.Play("hp_add_d_1").Group(StreamGroup.FX).Wait();
        yield return AudioControllerBase.Play("hp_add_d_3").Group(StreamGroup.FX).Wait();
        yield return AudioControllerBase.Play("hp_add_d_2").Group(StreamGroup.FX).Wait();
        
        // Touching and the hint start only after every cloud has been shown.
        StartCoroutine(SetPatientsCloudsNableState(true, 0.2f, () => {
            SetPatientsTouchableState(true);
            StartCoroutine(ShowHelper(_helperPeriod));
        }));
    }

    private IEnumerator INurseAndPatientsGoAway()
    {
        yield return new WaitForSeconds(1f);

        // Negating the x scale mirrors the nurse so it faces the cabinet.
        nurse.transform.localScale = new Vector2(nurse.transform.localScale.x*-1, nurse.transform.localScale.y);
        float movingDuration = GetMovingDuration(nurse.transform.position, _cabinetPoint.position);
        nurse.transform.DOMoveX(_cabinetPoint.position.x, movingDuration).SetEase(Ease.Linear).OnComplete(()=>nurse.GetComponent<Animator>().Play("Idle"));
        nurse.GetComponent<Animator>().Play("Walk");

        yield return new WaitForSeconds(3.5f);

        // A negative animator speed plays the door clip backwards, closing the door.
        door.GetComponent<Animator>().speed = -1;
        door.GetComponent<Animator>().Play("WaitingRoomDoors");
        door.GetComponent<Animator>().speed = -1;

        yield return new WaitForSeconds(0.5f);
        
        // State handed to the next scene before it loads.
        BufferManager.SetVar(BufferManagerVars.CabinetState, "Start");
        BufferManager.SetVar(BufferManagerVars.GlassRim, GlassRimType.Empty);
        SceneLoader.SwitchToScene(Scenes.OculistCabinet);
    }

    private IEnumerator SetPatientsCloudsNableState(bool enableState, float delayDelta = -1f, System.Action onStateSet = null)
    {
        // Any non-positive delay becomes zero, yet the loop still yields once per patient; with 5
        // patients and 0.2 the callback fires about 1 s after the first cloud.
        float showDelayDelta = delayDelta > 0 ? delayDelta : 0f;
        for (int i = 0; i < _patientsInRoom.Count; i++)
        {
            var patient = _patientsInRoom[i];
            patient.SetCloudEnableState(enableState);
            yield return new WaitForSeconds(showDelayDelta);
        }
        
        onStateSet?.Invoke();
    }
    
    private void InitializePatients()
    {
        for (var index = 0; index < _patientsInRoom.Count; index++)
        {
            var patient = _patientsInRoom[index];
            patient.Initialize();
            
            string timeToSet = _randomizedTime.Get();
            patient.SetPatientsTime(timeToSet);
            patient.OnPatientTouched += CheckPatientsTime;
        }
    }

    private void CheckPatientsTime(WaitingRoomPatient checkedPatient)
    {
        if (!PauseManager.IsPaused())
        {
            // The touched patient's type is stored on every touch, even a wrong one.
            BufferManager.SetVar(BufferManagerVars.PatientType, checkedPatient.PatientType);

            if (checkedPatient.PatientType == _targetPatient.PatientType)
            {
                _patientSelected = true;
                // Moving the chosen patient to index 0 makes its cloud the first to hide.
                _patientsInRoom.Remove(checkedPatient);
                _patientsInRoom.Insert(0, checkedPatient);
                
                // Turning off every collider stops further touches from starting a second walk.
                SetPatientsTouchableState(false);
                StartCoroutine(SetPatientsCloudsNableState(false, 0.2f));
                
                float movingDuration = GetMovingDuration(checkedPatient.transform.position, _doorPoint.position);
                checkedPatient.Walk(_doorPoint.position, movingDuration,
                    () =>
                    {
                        // The duration is computed again from where the patient stopped at the
                        // door.
                        movingDuration = GetMovingDuration(checkedPatient.transform.position, _cabinetPoint.position);
                        checkedPatient.Walk(_cabinetPoint.position, movingDuration);
                        StartCoroutine(INurseAndPatientsGoAway());
                    });
            }
        }
    }

    public void SetPatientsTouchableState(bool touchableState)
    {
        foreach (var patient in _patientsInRoom)
        {
            patient.SetTouchableState(touchableState);
        }
    }

    private float GetMovingDuration(Vector3 startPosition, Vector3 targetPosition)
    {
        float distance = Vector2.Distance(startPosition, targetPosition);
        // Vector2.Distance ignores z; a distance of 6 at speed 2 gives a 3 s move. A zero speed
        // would yield infinity or NaN.
        return distance / _patientsMovingSpeed;
    }

    private IEnumerator ShowHelper(float period)
    {
        // The flag is checked only after a full hint cycle ends, so one last hint can still play
        // after a correct pick.
        while (!_patientSelected)
        {
            yield return new WaitForSeconds(period);
            // Waits for the hint tween to finish so hints never overlap.
            yield return new WaitForSeconds(_targetPatient.ShowHelper());
        }
    }
}
