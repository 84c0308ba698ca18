/*
 * Start reads the waiting patient type from BufferManager. It shows a randomly chosen patient of a
 * different type in the lift and the matching patient in the corridor, then starts the ride
 * coroutine and a short camera shake. Lifting steps the floor indicator through four points with
 * timed sounds and lights the door indicator. It then fades to black, swaps liftRoom for corridor,
 * moves and zooms the camera, and fades back in. From the fade-in, DOTween callbacks chain the
 * lift opening, Evdavio's walk along PepasPath, and finally storing GlassRim and loading the
 * oculist scene, while the coroutine keeps running on its own timer.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Plays the elevator ride, then swaps to the corridor and walks Evdavio along PepasPath into the
/// oculist scene.
/// </summary>
public class Lift : MonoBehaviour
{

	
    public Transform StageIndicator;
    public Transform DoorIndicator;

    public Animator LiftAnimator;
    public Animator DoorAnimator;

    public GameObject corridor;
    public GameObject liftRoom;

    public Image FadeImage;

    public Transform Evdavio;
    public Vector3[] PepasPath;
    public SpriteRenderer Shadow;

    [SerializeField]
    private List<TypedPatient> _avaliableLiftPatients;
    [SerializeField]
    private List<TypedPatient> _avaliableCorridorPatients;

    [SerializeField]
    private List<Transform> _stageIndicatorsPoints;

    void Start ()
    {
        PatientType waitingPatientType = BufferManager.GetVar<PatientType>(BufferManagerVars.PatientType);
        // Both calls use the same type: the lift shows any patient except this type, and the
        // corridor shows only this type.
        ActivateLiftPatient(waitingPatientType);
        ActivateWaitingPatient(waitingPatientType);
        
        Shadow.enabled = false;
        // Layer 4 keeps Evdavio in the lift layer until the walk starts, when she moves to line 1.
        Evdavio.GetComponent<PeppasControllerCorridor>().SetLineLayer(4);
        StartCoroutine(Lifting());
        // The DOTween shake lasts 1 s with a vertical strength of 0.02, vibrato 10 and randomness
        // 0.
        Camera.main.DOShakePosition(1f, Vector3.up * 0.02f, 10, 0);
    }

    private System.Collections.IEnumerator Lifting()
    {
        // Four indicator steps read this index, so _stageIndicatorsPoints needs at least four
        // entries.
        int currentStageIndicatorsIndex = 0;
        // The start sound's return value sets how long the coroutine waits before the ride sound
        // starts.
        float fDelay = AudioController.PlaySound("Лифт начало нов", StreamGroup.FX);
        yield return new WaitForSeconds(fDelay);
        
        // This sound keeps going until the StopSound call for the same name after the last
        // indicator step.
        AudioController.PlaySound("Лифт едет нов", StreamGroup.FX, 1, true);
        yield return new WaitForSeconds(1.1f);
        
        AudioController.PlaySound("Индикатор этажей");
        // With 1.1 s between steps and 0.5 s after the fourth, the door indicator lights 4.9 s
        // after the ride sound starts.
        StageIndicator.localPosition = _stageIndicatorsPoints[currentStageIndicatorsIndex].transform.localPosition;
        ++currentStageIndicatorsIndex;
        yield return new WaitForSeconds(1.1f);
        
        AudioController.PlaySound("Индикатор этажей");
        StageIndicator.localPosition = _stageIndicatorsPoints[currentStageIndicatorsIndex].transform.localPosition;
        ++currentStageIndicatorsIndex;
        yield return new WaitForSeconds(1.1f);
        
        AudioController.PlaySound("Индикатор этажей");
        StageIndicator.localPosition = _stageIndicatorsPoints[currentStageIndicatorsIndex].transform.localPosition;
        ++currentStageIndicatorsIndex;
        yield return new WaitForSeconds(1.1f);
        
        AudioController.PlaySound("Индикатор этажей");
        StageIndicator.localPosition = _stageIndicatorsPoints[currentStageIndicatorsIndex].transform.localPosition;
        ++currentStageIndicatorsIndex;
        yield return new WaitForSeconds(0.5f);
        
        // Color32 takes 0 to 255 components: a half-bright, half-transparent green.
        DoorIndicator.GetComponent<SpriteRenderer>().color = new Color32(0, 128, 0, 112);
        DoorIndicator.localPosition = new Vector2 (-4.079f, -1.081f);

        AudioController.PlaySound("Индикатор этажей");
        yield return new WaitForSeconds(2.0f);

        AudioControllerBase.StopSound("Лифт едет нов");
        // The fade and the wait are both 0.5 s, so the room swap below happens while the screen is
        // fully covered.
        FadeImage.DOFade(1, 0.5f);
        yield return new WaitForSeconds(0.5f);

        AudioController.PlaySound("Лифт открылся2");
        liftRoom.SetActive(false);
        corridor.SetActive(true);

        // The camera is moved and zoomed while the screen is black, so the cut to the corridor
        // view is hidden.
        Camera.main.transform.position = new Vector3(1.36f, 1.83f, -10);
        Camera.main.orthographicSize = 3.48f;
        // When the fade-in completes, the lift opens, and the walk starts 1 s after that.
        FadeImage.DOFade(0, 0.5f).OnComplete(() => 
        {
            LiftAnimator.SetBool("IsOpened", true);
            DOVirtual.DelayedCall(1f, () => {
                Evdavio.GetComponent<PeppasControllerCorridor>().SetLineLayer(1);
                Evdavio.GetComponent<Animator>().SetTrigger("Walk");
                Shadow.enabled = true;
                // Waypoint 2 closes the door with its sound; at waypoint 3 the shadow hides and
                // Evdavio returns to layer 4.
                Evdavio.DOPath(PepasPath, 4f).SetEase(Ease.Flash).OnWaypointChange(index =>
                {
                    if (index == 3)
                    {
                        Shadow.enabled = false;
                        Evdavio.GetComponent<PeppasControllerCorridor>().SetLineLayer(4);
                    }
                    else if (index == 2)
                    {
                        AudioController.PlaySound("Дверь закрылась");
                        DoorAnimator.SetBool("IsOpened", false);
                    }
                }
                ).OnComplete(() => {
                    // GlassRim is stored in BufferManager before the scene switch.
                    BufferManager.SetVar(BufferManagerVars.GlassRim, GlassRimType.Empty);
                    SceneLoader.SwitchToScene(Scenes.OculistCabinet);
                });
            });
        });

        // Runs independently of the tween chain: 4 s after the fade starts, these sounds and the
        // lift closing play while Evdavio is still walking.
        yield return new WaitForSeconds(4);
        // The walk starts about 1.5 s after the fade-in begins (0.5 s fade plus 1 s delay) and
        // lasts 4 s. At this 4 s mark it is therefore past halfway.
        AudioController.PlaySound("Дверь закрылась");

        AudioController.PlaySound("Лифт открылся2");
        LiftAnimator.SetBool("IsOpened", false);
    }

    private void ActivateLiftPatient(PatientType waitingPatient)
    {
        // At least one lift patient must have a type other than the waiting one. Otherwise the
        // list is empty, Random.Range(0, 0) returns 0, and the indexing throws.
        List<PatientType> availableTypes =
            _avaliableLiftPatients
                .Select(p => p.PatientType)
                .Where(type => type != waitingPatient)
                .ToList();

        // The integer Random.Range excludes its upper bound, so any candidate can be picked. Every
        // lift entry of the picked type is shown and the rest are hidden.
        PatientType toActivate = availableTypes[Random.Range(0, availableTypes.Count)];

        for (int i = 0; i < _avaliableLiftPatients.Count; ++i)
        {
            TypedPatient p = _avaliableLiftPatients[i];

            if (p.PatientType == toActivate)
            {
                p.Patient.SetActive(true);
            }
            else
            {
                p.Patient.SetActive(false);
            }
        }
    }

    private void ActivateWaitingPatient(PatientType waitingPatientType)
    {
        // Every corridor entry of the waiting type is activated. If none matches, the corridor
        // shows no patient.
        for (int i = 0; i < _avaliableCorridorPatients.Count; ++i)
        {
            TypedPatient p = _avaliableCorridorPatients[i];

            if (p.PatientType == waitingPatientType)
            {
                p.Patient.SetActive(true);
            }
            else
            {
                p.Patient.SetActive(false);
            }
        }
    }
}
