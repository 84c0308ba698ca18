/*
 * Drives a dial that snaps between preset poses as the mouse is dragged vertically over its
 * collider. InitRadialPointer must run first: it caches the collider and camera, sorts the steps
 * by center rotation and numbers them, then applies a starting step. Each drag past a distance
 * threshold moves one step and reports the new StepID through OnValueChanged. A separate helper
 * dial can show a pulsing target pose two steps away, and a light can be tinted to a correct or
 * incorrect color.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class RadialPointer : MonoBehaviour
{
    [SerializeField] private float _colorChangeDuration = 0.3f;
    [Header("Pointer")]
    [SerializeField] private Transform _center;
    [SerializeField] private Transform _pointer;
    /// <summary>
    /// Vertical world-space distance a drag must exceed before the dial moves one step.
    /// </summary>
    [SerializeField] private float _dragDelta;
    [Space]
    [Header("Helper")]
    [SerializeField] private Transform _helperCenter;
    [SerializeField] private Transform _helperPointer;
    [Space]
    [Header("Light")]
    [SerializeField] private SpriteRenderer _light;
    [SerializeField] private Color32 _correctLightColor;
    [SerializeField] private Color32 _incorrectLightColor;
    [Space]
    [Header("Steps")]
    [SerializeField] private List<PointerStep> _avaliablePointerSteps;

    /// <summary>
    /// World point, with z zeroed, where the press began or where the last step was taken.
    /// </summary>
    private Vector3 _previousTouchPosition;
    private PointerStep _currentStep;
    private Camera _camera;
    private Collider2D _collider;
    private Tween _helperTween;
    public System.Action<int> OnValueChanged;
    private bool _enabled;

    public void InitRadialPointer(int valueToSet = -1)
    {
        _enabled = true;
        _collider = GetComponent<Collider2D>();
        _camera = Camera.main;
        OrderSteps();

        // A value below zero, including the default -1, or one at or past Count picks a random
        // start. For example, with 5 steps a request of 7 gives Random.Range(0, 5), which returns
        // 0 to 4 because the int overload excludes its maximum.
        int valueToInit = valueToSet < 0 || valueToSet >= _avaliablePointerSteps.Count ? Random.Range(0, _avaliablePointerSteps.Count) :  valueToSet;
        SetStep(_avaliablePointerSteps[valueToInit]);
    }

    private void OrderSteps()
    {
        // After sorting, each StepID equals its list index, and OnMouseDrag relies on this when it
        // picks a neighbour by StepID plus or minus one.
        _avaliablePointerSteps = _avaliablePointerSteps.OrderBy(step => step.CenterRotationZ).ToList();

        for (int i = 0, cound = _avaliablePointerSteps.Count; i < cound; i++)
        {
            _avaliablePointerSteps[i].InitStep(i);
        }
    }

    private void OnMouseDown()
    {
        if (!_enabled)
        {
            return;
        }

        _previousTouchPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
        _previousTouchPosition.z = 0;
    }

    private void OnMouseDrag()
    {
        if (!_enabled)
        {
            return;
        }

        Vector3 touchPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
        touchPosition.z = 0;
        float yPositionOffset = touchPosition.y - _previousTouchPosition.y;

        // The reference point only moves once the threshold is passed, so slow movement adds up
        // over several frames. Even a large jump in one frame moves just one step: with _dragDelta
        // 0.5, a 1.2-unit drag gives one step.
        if (yPositionOffset != 0f && Mathf.Abs(touchPosition.y - _previousTouchPosition.y) > _dragDelta)
        {
            _previousTouchPosition = touchPosition;

            // Dragging downward (a negative offset) moves to the next higher index, and dragging
            // upward moves to the lower one.
            int nexStepID = yPositionOffset < 0f ? _currentStep.StepID + 1 : _currentStep.StepID - 1;

            // At either end the step stays the same, but the reference point has already been
            // reset.
            if (nexStepID >= 0 && nexStepID < _avaliablePointerSteps.Count)
            {
                SetStep(_avaliablePointerSteps[nexStepID]);
            }
        }
    }

    private void SetStep(PointerStep stepToSet)
    {
        _currentStep = stepToSet;
        _center.localRotation = Quaternion.Euler(
            x: 0,
            y: 0,
            z: _currentStep.CenterRotationZ);
        _pointer.localPosition = Vector3.right * _currentStep.PointerPositionX;
        _pointer.localRotation = Quaternion.Euler(
            x: 0,
            y: 0,
            z: _currentStep.PointerRotationZ);

        // This also fires from InitRadialPointer, so listeners added beforehand receive the
        // starting value.
        if (OnValueChanged != null)
        {
            OnValueChanged.Invoke(_currentStep.StepID);
        }
    }

    public void ShowHelper()
    {
        SpriteRenderer helperPointerSprite = _helperPointer.GetComponent<SpriteRenderer>();

        _helperCenter.gameObject.SetActive(true);
        // Fades the helper pointer to alpha 0.2 over 0.6 seconds and back, looping until
        // HideHelper kills it.
        _helperTween = helperPointerSprite.DOFade(0.2f, 0.6f).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo);
        int currentStepIndex = _avaliablePointerSteps.IndexOf(_currentStep);

        int currentToLeftDist = Mathf.Abs(0 - currentStepIndex);
        int currentToRigthDist = Mathf.Abs(_avaliablePointerSteps.Count- currentStepIndex);

        // The target is two steps toward the farther end. With 5 steps and index 3, the distances
        // are 3 and 2, so the target is 1; with index 2 they are 2 and 3, so the target is 4.
        int helperStepIndex = currentToLeftDist >= currentToRigthDist ? currentStepIndex - 2 : currentStepIndex + 2;

        SetHelpersStep(_avaliablePointerSteps[helperStepIndex]);
    }

    public void HideHelper()
    {
        if (_helperTween != null && _helperTween.IsActive())
        {
            _helperTween.Kill();
            // Killed mid-fade, the pointer gets its full alpha back for the next show.
            SpriteRenderer helperPointerSprite = _helperPointer.GetComponent<SpriteRenderer>();
            helperPointerSprite.color = new Color(helperPointerSprite.color.r, helperPointerSprite.color.g, helperPointerSprite.color.b, 1f);
        }

        if (_helperCenter.gameObject.activeSelf)
        {
            _helperCenter.gameObject.SetActive(false);
        }
    }

    private void SetHelpersStep(PointerStep stepToSet)
    {
        _helperCenter.localRotation = Quaternion.Euler(
            x: 0,
            y: 0,
            z: stepToSet.CenterRotationZ);
        _helperPointer.localPosition = Vector3.right * stepToSet.PointerPositionX;
        _helperPointer.localRotation = Quaternion.Euler(
            x: 0,
            y: 0,
            z: stepToSet.PointerRotationZ);
    }

    /// <summary>
    /// Turning off the collider stops the mouse callbacks, and _enabled also blocks the handlers if
    /// a callback still arrives.
    /// </summary>
    public void EnablePointer(bool enableState)
    {
        _collider.enabled = enableState;
        _enabled = enableState;
    }

    public void SetLight(bool correctColor)
    {
        _light.color = correctColor ? _correctLightColor : _incorrectLightColor; 
    }
}
