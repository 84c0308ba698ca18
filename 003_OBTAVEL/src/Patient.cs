/*
 * Drives a patient character made of sprites. Awake collects every child SpriteRenderer onto the
 * "Main" sorting layer. The entry methods tween the patient along X to the cabinet controller's
 * finish position, while coroutines switch animator states on fixed timers. InitPatientGlasses
 * reads the rim type stored in BufferManager and either shows the cybernetic lens or applies a
 * matching skin and lens colour. ExitFromCabinet walks the patient back to the start position,
 * closes the doors and, one second later, switches scene.
 */
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using OBTAVEL;
using UnityEngine;
using static OBTAVEL.AudioController;

public class Patient : MonoBehaviour
{
    /// <summary>
    /// Replaced in Awake by the list of child sprite renderers, so it is only complete after Awake
    /// has run.
    /// </summary>
    [HideInInspector]
    public List<SpriteRenderer> AllRenderers;
    
    public EYES Eyes;

    public SpriteRenderer HalfUP;
    public SpriteRenderer HalfDown;

    /// <summary>
    /// Set only by Stay, which flips it to true once and never back.
    /// </summary>
    private bool IsAimStarted = false;
    private bool DoorOpened;

    private Animator _animator;

    [SerializeField] private SpriteRenderer _glassesRim;
    [SerializeField] private SpriteRenderer _lense;
    [SerializeField] private GameObject _cyberLense;
    /// <summary>
    /// Must hold at least one skin, because GetGlassSkinByType falls back to First(), which throws
    /// on an empty list.
    /// </summary>
    [SerializeField] public List<GlassesSkin> _avaliableSkins;

    private void Awake()
    {
        AllRenderers = GetComponentsInChildren<SpriteRenderer>().ToList();
        _animator = GetComponent<Animator>();
        foreach (var sprite in AllRenderers)
        {
            sprite.sortingLayerName = "Main";
        }
    }

    public void InitPatientGlasses()
    {
        var rimType = BufferManager.GetVar<GlassRimType>(BufferManagerVars.GlassRim);
        // With Empty, nothing is changed and the stored value is left as it is.
        if (rimType != GlassRimType.Empty)
        {
            // The cybernetic branch hides the rim object and does not apply the stored lens
            // colour.
            if (rimType == GlassRimType.CyberneticEye)
            {
                _glassesRim.gameObject.SetActive(false);
                _cyberLense.SetActive(true);
            }
            else
            {
                SetRimSkin(rimType);
                _glassesRim.gameObject.SetActive(true);
                _cyberLense.SetActive(false);
                _lense.color = BufferManager.GetVar<Color32>(BufferManagerVars.LenseColor);
            }
            // Resetting the stored rim to Empty makes this one-shot: a second call without a new
            // SetVar changes nothing.
            BufferManager.SetVar(BufferManagerVars.GlassRim, GlassRimType.Empty);
        }
    }

    public void EnterToCabinet()
    {
        _animator.SetFloat("Speed", 1);
        _animator.speed = 1;
        // The walk is linear over 3 seconds, and the Idle trigger fires only when the tween
        // completes.
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 3).SetEase(Ease.Linear).OnComplete(() =>
        {
            _animator.SetTrigger("Idle");
        });
    }

    public void EnterToCabinetWithFall()
    {
        StartCoroutine(IEnterToCabinetWithFall());
    }

    IEnumerator IEnterToCabinetWithFall()
    {
        _animator.SetFloat("Speed", 1);
        _animator.speed = 1;

        // This uses no linear ease and no Idle trigger; the timed Play calls below drive the
        // animation instead. Fall starts at 1 s, FallUp at 2 s, and PatientsIdle at 3.5 s, which
        // is half a second after the 3-second walk ends.
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 3);

        yield return new WaitForSeconds(1f);
        _animator.Play("Fall");

        yield return new WaitForSeconds(1f);
        _animator.Play("FallUp");

        yield return new WaitForSeconds(1.5f);
        _animator.Play("PatientsIdle");
    }

    public void EnterToCabinetBackward()
    {
        StartCoroutine(IEnterToCabinetBackward());
    }

    IEnumerator IEnterToCabinetBackward()
    {
        // Negating scale.x mirrors the sprite, and each call flips it again, so two calls restore
        // the original facing.
        transform.localScale = new Vector2(transform.localScale.x * (-1f), transform.localScale.y);
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 3).SetEase(Ease.Linear);
        _animator.SetFloat("Speed", -1);
        _animator.speed = 1;

        // The wait matches the 3-second tween, so idle starts on arrival.
        yield return new WaitForSeconds(3f);
        _animator.Play("PatientsIdle");
    }

    public void EnterToCabinetLooking()
    {
        StartCoroutine(IEnterToCabinetLooking());
    }

    IEnumerator IEnterToCabinetLooking()
    {
        // This walk takes 9 seconds, three times longer than the other entries, and the wait below
        // matches it.
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 9f).SetEase(Ease.Linear);

        _animator.Play("Looking");

        yield return new WaitForSeconds(9f);
        _animator.Play("PatientsIdle");
    }

    public void EnterToCabinetFallAndWring()
    {
        StartCoroutine(IEnterToCabinetFallAndWring());
    }

    IEnumerator IEnterToCabinetFallAndWring()
    {
        _animator.SetFloat("Speed", 1);
        _animator.speed = 1;
        _animator.Play("GoAway");

        // The timeline is GoAway at 0 s, FallWring at 1 s, FallUp at 9 s and PatientsIdle at 10.5
        // s. The tween ends at 3 s, so the wring plays at the finish position.
        transform.DOMoveX(OculistCabinetController.Instance.PatientsFinishPosition, 3);

        yield return new WaitForSeconds(1f);
        _animator.Play("FallWring");

        yield return new WaitForSeconds(8f);
        _animator.Play("FallUp");

        yield return new WaitForSeconds(1.5f);
        _animator.Play("PatientsIdle");
    }

    public void ExitFromCabinet()
    {
        _animator.SetFloat("Speed", 1);
        _animator.speed = 1;
        // Look-at is enabled and the eyes are aimed at the doors before the patient turns to walk
        // out.
        CanLookAtTarget(true);
        Eyes.target = OculistCabinetController.Instance.Doors;

        // A yaw of -180 turns the patient around to face the way back.
        transform.rotation = Quaternion.Euler(transform.rotation.x, -180f, 0f);
        _animator.SetTrigger("Go");

        transform.DOMoveX(OculistCabinetController.Instance.PatientsStartPosition, 3)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                // The doors close only after the walk reaches the start position; the scene switch
                // and phone sound follow 1 second later.
                OculistCabinetController.Instance.Doors.GetComponent<Animator>().SetTrigger("Close");
                DOVirtual.DelayedCall(1f, () =>
                {
                    // Returns to the Cabinet only when it was recorded as the start scene; any
                    // other value goes to the WaitingRoom.
                    var sceneId = BufferManager.GetVar<StartScene>(BufferManagerVars.StartScene) == StartScene.Cabinet ? Scenes.Cabinet : Scenes.WaitingRoom;
                    SceneLoader.SwitchToScene(sceneId);
                    PlaySound("phone", StreamGroup.FX, 1f);
                });
            });
    }

    public void SetStartState()
    {
        // This skips the entry walk and places the patient straight at the finish position,
        // keeping y; z becomes 0 because the two-argument Vector3 constructor is used.
        transform.position = new Vector3(OculistCabinetController.Instance.PatientsFinishPosition, transform.position.y);
        _animator.Play("PatientIdleEyeOpen");
    }

    private void Stay()
    {
        if (!IsAimStarted)
        {
            IsAimStarted = true;
        }
    }

    private void CanLookAtTarget(bool can)
    {
        Eyes.CanLookAtTarget = can;
    }

    public void ChangeLookingTarget(Transform target)
    {
        Eyes.target = target;
    }

    public void SetHalfDisabled()
    {
        HalfUP.enabled = false;
        HalfDown.enabled = false;
    }

    private GlassesSkin GetGlassSkinByType(GlassRimType typeOfSkinToGet)
    {
        // If several skins share a RimType, the first one in the list wins.
        var targetSkin = _avaliableSkins.FirstOrDefault(skin => skin.RimType == typeOfSkinToGet);
        if (targetSkin != null)
        {
            return targetSkin;
        }
        Debug.Log("There is no any avaliable skin with necessary type. Returned first skin from list.");
        return _avaliableSkins.First();
    }

    public void SetRimSkin(GlassRimType typeOfSkinToSet)
    {
        var glassSkin = GetGlassSkinByType(typeOfSkinToSet);
        _glassesRim.sprite = glassSkin.RimSprite;
        _lense.sprite = glassSkin.LenseSprite;
        _glassesRim.transform.localPosition = glassSkin.LocalPosition;
        // The scale is uniform, so a ScaleCoeficient of 0.5 gives (0.5, 0.5, 0.5).
        _glassesRim.transform.localScale = Vector3.one * glassSkin.ScaleCoeficient;
        _glassesRim.transform.localRotation = Quaternion.Euler(0,0, glassSkin.RotationZ);
    }

    public void PlayLeftStepSound()
    {
        PlaySound("left_step", StreamGroup.FX);
    }

    public void PlayCollapseSound()
    {
        PlaySound("collapse1", StreamGroup.FX);
    }

    public void PlayFallSound()
    {
        PlaySound("cartoon-throw", StreamGroup.FX);
    }
}
