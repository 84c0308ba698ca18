/*
 * Keeps a pointer following an object and turning toward a look-at target, or matching the
 * object's rotation when no target is set, and lets its parts be moved along their local Y. It
 * runs in edit mode too, so LateUpdate also moves it in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CheckEyesPointer : MonoBehaviour
{
    #region Variables

    public bool _syncPosition = false;
    public bool SyncRotation = false;

    [SerializeField] Transform _objectToSync = null;
    [SerializeField] Transform _lookAtTarget = null;

    [SerializeField] Transform _pointerEnd = null;
    [SerializeField] Transform _idlePointerPos = null;
    [SerializeField] List<Transform> _pointerParts;

    [SerializeField] float _minPartYPosition = 0;
    [SerializeField] float _maxPartYPosition = 0;

    [SerializeField] float _currentPointerScale = 0f;

    [SerializeField] float _targetLookAtRotationZ = 0;
    [SerializeField] float _smothSpeed;

    float _defaultPointerLenght;
    #endregion

    #region Propertys

    public float PointerScale { get; private set; }

    #endregion

    #region Монометоды

    private void Awake()
    {
        _defaultPointerLenght = Vector2.Distance(this.transform.position, _pointerEnd.position);
    }

    private void LateUpdate()
    {
        if (_syncPosition)
            this.transform.position = _objectToSync.transform.position;

        if (_lookAtTarget != null)
        {
            Vector2 targetPos = _lookAtTarget.position - transform.position;
            float angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;

            // Subtracting 90 degrees turns the local up axis, not the right axis, toward the
            // target. Slerp by speed times deltaTime eases the turn in instead of snapping.
            Quaternion targetRotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);

            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, _smothSpeed * Time.deltaTime);
        }
        else
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, _objectToSync.transform.rotation, _smothSpeed * Time.deltaTime);
        }
    }

    #endregion

    #region Public methods

    public void SetPointerScale(float scaleCoeficient)
    {
        // The value is clamped to the part Y range, so with a range of 0 to 2 an input of 3 puts
        // every part at Y 2.
        float scale = Mathf.Clamp(scaleCoeficient, _minPartYPosition, _maxPartYPosition);

        for (int i = 0; i < _pointerParts.Count; i++)
        {
            Transform part = _pointerParts[i];
            part.transform.localPosition = new Vector3(part.transform.localPosition.x, scale, part.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Passing null sends the pointer back to copying the synced object's rotation.
    /// </summary>
    public void SetLookAtTarget(Transform targetToSet)
    {
        _lookAtTarget = targetToSet != null ? targetToSet : null;
    }

    #endregion
}
