/*
 * Drives one waiting-room patient: its appointment-time cloud, its walking, its touch event and a
 * blinking hint. Initialize must run first, because it caches the collider that SetTouchableState
 * switches and that OnMouseDown needs in order to fire.
 */
using System;
using DG.Tweening;
using Extensions;
using UnityEngine;

public class WaitingRoomPatient : MonoBehaviour
{
    [SerializeField] private PatientType _patientType;
    [SerializeField] private Animator _patientAnimator;
    
    [Header("TimeCloud")]
    [SerializeField] private Animator _cloudAnimator;
    [SerializeField] private SpriteRenderer _cloudSprite;
    [SerializeField] private SpriteRenderer _cloudOutline;
    [SerializeField] private TextMesh _appointmentTime;

    private Collider2D _collider;
    private Tween _helperTween;

    public bool IsCloudShown { get; private set; }
    public PatientType PatientType => _patientType;

    /// <summary>
    /// Public delegate field that the controller subscribes to; it is invoked with this patient on
    /// each click.
    /// </summary>
    public Action<WaitingRoomPatient> OnPatientTouched;

    public void Initialize()
    {
        _collider = GetComponent<Collider2D>();

        _appointmentTime.GetComponent<MeshRenderer>().sortingLayerName = _cloudSprite.sortingLayerName;
        // Draws the time text one order above the cloud sprite on the same layer, so the cloud
        // does not hide it.
        _appointmentTime.GetComponent<MeshRenderer>().sortingOrder = _cloudSprite.sortingOrder + 1;
        // A random speed from 0.3 to 1 keeps the patients' animations out of step; Walk later
        // resets it to 1.
        _patientAnimator.speed = UnityEngine.Random.Range(0.3f, 1f);
    }

    public void SetPatientsTime(string timeToSet)
    {
        _appointmentTime.text = timeToSet;
    }

    public string GetPatientsTime()
    {
        return _appointmentTime.text;
    }

    public void SetCloudEnableState(bool enableState)
    {
        // The checks against IsCloudShown stop a repeated call from firing the same trigger twice.
        if (enableState && !IsCloudShown)
        {
            _cloudAnimator.SetTrigger("show_cloud");
            IsCloudShown = true;
        }
        else if (!enableState && IsCloudShown)
        {
            _cloudAnimator.SetTrigger("hide_cloud");
            IsCloudShown = false;
        }
    }

    public void Walk(Vector3 targetPosition, float movingDuration, Action onTargetReached = null)
    {
        if (!_patientAnimator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
        {
            Debug.Log("WalkingAnimationStarted");
            _patientAnimator.speed = 1;
            _patientAnimator.Play("Walk");
        }
        
        // The tween moves the animator's transform, and the callback runs only when the move
        // completes.
        _patientAnimator.transform.DOMove(targetPosition, movingDuration).SetEase(Ease.Linear).OnComplete(() =>
        {
            onTargetReached?.Invoke();
        });
    }

    public void SetTouchableState(bool touchableState)
    {
        _collider.enabled = touchableState;
    }

    private void OnMouseDown()
    {
        OnPatientTouched?.Invoke(this);
    }
    
    public float ShowHelper()
    {
        _helperTween.KillIfPlaying(false);
        // Five yoyo loops of 0.7 s end at full alpha, so the outline is faded out afterwards.
        _helperTween = _cloudOutline.DOFade(1, 0.7f).SetLoops(5, LoopType.Yoyo).OnComplete(() =>
        {
            _cloudOutline.DOFade(0, 0.5f);
        });

        // Includes the loops, 5 × 0.7 = 3.5 s, which the controller waits before its next hint
        // period.
        return _helperTween.Duration();
    }
}
