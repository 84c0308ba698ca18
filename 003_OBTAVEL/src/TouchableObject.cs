/*
 * Moves a sprite item toward a target, either by tapping, which tweens it there, or by dragging it
 * under the pointer within the screen. Init must run first: it stores the target, touch mode and
 * offset, caches components, and computes the screen bounds and the squared reach radius. Pointer
 * down records the home position and raises the sorting order. In drag mode, OnDrag and
 * OnPointerUp test the distance to the target. They either raise OnTargetReached or tween the item
 * back home, where the sorting order is restored.
 */
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using OBTAVEL;
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchableObject : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler
{
    [SerializeField]
    private float _movingSpeed;

    /// <summary>
    /// Radius around the target within which the item counts as having reached it.
    /// </summary>
    [SerializeField] private float _reachedOffset;

    //private values
    private Transform _tartget;
    private Vector3 _defaultPosition;
    /// <summary>
    /// Added to the pointer's world x and y while dragging; its z replaces the z outright.
    /// </summary>
    private Vector3 _touchOffset;
    private TouchType _touchType;

    //components and local values
    private SpriteRenderer _spRend;
    private Collider2D _collider;
    private Camera _camera;
    private Bounds _screenBounds;

    /// <summary>
    /// Squared radius, so distance checks compare sqrMagnitude without a square root.
    /// </summary>
    private float _reachedOffsetSqr;
    private bool _checkDistance;
    private bool _isTargetReached;

    //Actions
    public Action OnDragBegin;
    public Action OnDrag;
    public Action OnDragEnd;
    public Action OnReturnToDefaultPosition;
    public Action OnTargetReached;

    //sprite order private
    private int _orderIncreaseValue = 10;
    private int _startSortingOrder;

    //pointer info
    private PointerEventData _lastPointerData;

    #region Public

    #region Properties

    public Collider2D Collider2D
    {
        get { return _collider; }
    }

    public TouchType TouchType
    {
        get { return _touchType; }
    }

    #endregion


    public void Init(Transform defaultPosition, Transform target, TouchType touchType, Vector3 touchOffset)
    {
        _tartget = target;
        _touchType = touchType;
        _touchOffset = touchOffset;

        _collider = GetComponent<Collider2D>();
        _spRend = GetComponent<SpriteRenderer>();

        _startSortingOrder = _spRend.sortingOrder;

        _camera = Camera.main;

        // Bounds are inset by the sprite's half size so the whole sprite stays on screen; a left
        // edge of -5 and half-width of 0.5 give a minimum x of -4.5.
        _screenBounds.min = new Vector3(GetScreen.left + _spRend.bounds.extents.x,
            GetScreen.bottom + _spRend.bounds.extents.y, 0);

        _screenBounds.max = new Vector3(GetScreen.right - _spRend.bounds.extents.x,
            GetScreen.top - _spRend.bounds.extents.y, 0);

        _reachedOffsetSqr = Mathf.Pow(_reachedOffset, 2);
    }

    #endregion


    /// <summary>
    /// Tweens at constant speed and returns the duration; 3 units at speed 6 takes 0.5 seconds.
    /// Speed must be above zero for a finite duration.
    /// </summary>
    private float MoveToPosition(Vector3 targetPosition, float speed, Action onTargetReached)
    {
        var currentDistanceToTarget = Vector3.Distance(transform.position, targetPosition);
        var reachTime = currentDistanceToTarget / speed;

        transform.DOMove(targetPosition, reachTime)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                if (onTargetReached != null)
                {
                    onTargetReached();
                }
            });

        return reachTime;
    }

    /// <summary>
    /// Returns the tween duration so callers can wait for it. On landing, OnReturnToDefaultPosition
    /// is raised and then the sorting order is restored.
    /// </summary>
    public float ReturnToDefaultPosition()
    {
        return MoveToPosition(_defaultPosition, _movingSpeed, () =>
        {
            if (OnReturnToDefaultPosition != null)
            {
                OnReturnToDefaultPosition();
            }

            _spRend.sortingOrder = _startSortingOrder;
        });
    }

    public void SetTouchable(bool touchableState)
    {
        _collider.enabled = touchableState;
    }

    /// <summary>
    /// Clearing pointerDrag makes the EventSystem stop sending drag events for the current press.
    /// </summary>
    public void ResetDrag()
    {
        if (_lastPointerData != null)
        {
            _lastPointerData.pointerDrag = null;
        }
    }

    public bool IsOnDefaultPosition()
    {
        // Unity's Vector3 == compares within a small tolerance, so a tween that lands at home
        // counts as being there.
        return transform.position == _defaultPosition;
    }

    #region EventTriggerInterface

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!PauseManager.IsPaused())
        {
            // Home is wherever the item is when pressed, so a later return goes back to this spot.
            _defaultPosition = transform.position;

            _spRend.sortingOrder += _orderIncreaseValue;

            if (OnDragBegin != null)
            {
                OnDragBegin();
            }

            switch (TouchType)
            {
                case TouchType.Tap:
                    // The collider is disabled so the moving item cannot be pressed again;
                    // OnTargetReached is raised when the tween ends.
                    _collider.enabled = false;
                    //move to target then execute methods    
                    if (_tartget != null)
                    {
                        MoveToPosition(_tartget.position, _movingSpeed, OnTargetReached);
                    }

                    break;
                case TouchType.Drag:
                    _checkDistance = true; //move on drag
                    _isTargetReached = false;
                    break;
            }
        }
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        // Stored before the pause check so ResetDrag can clear a drag that continues during pause.
        _lastPointerData = eventData;

        if (!PauseManager.IsPaused())
        {
            if (TouchType != TouchType.Tap)
            {
                if (OnDrag != null)
                {
                    OnDrag();
                }

                Vector3 touchPos = _camera.ScreenToWorldPoint(Input.mousePosition);

                // X and y are shifted, while z is replaced so the item sits at a fixed depth.
                touchPos.x += _touchOffset.x;
                touchPos.y += _touchOffset.y;
                touchPos.z = _touchOffset.z;

                // Clamped to the screen bounds; a touch at x = -6 with a minimum of -4.5 leaves
                // the item at -4.5.
                transform.position = new Vector3(Mathf.Clamp(touchPos.x, _screenBounds.min.x, _screenBounds.max.x),
                    Mathf.Clamp(touchPos.y, _screenBounds.min.y, _screenBounds.max.y), touchPos.z);

                if (_tartget != null)
                {
                    float currentDistanceSqr = (transform.position - _tartget.position).sqrMagnitude;

                    // The target fires once during the drag, as soon as the item comes within the
                    // reach radius; release then will not fire it again.
                    if (_checkDistance && currentDistanceSqr < _reachedOffsetSqr)
                    {
                        OnTargetReached?.Invoke();

                        // Without these, later drag events would fire the target again and
                        // releasing after a reach would return the item home.
                        _checkDistance = false; //stop frame comparison
                        _isTargetReached = true;
                    }
                }
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Tap mode ignores release because its movement started on press.
        if (!PauseManager.IsPaused() && _touchType != TouchType.Tap)
        {
            if (OnDragEnd != null)
            {
                OnDragEnd();
            }

            // A drag that is still armed never reached the target during the move. Releasing
            // beyond the radius sends it home, and releasing within or exactly at the radius fires
            // the target.
            if (_checkDistance)
            {
                _checkDistance = false;

                if (_tartget != null)
                {
                    float currentDistanceSqr =
                        (transform.position - _tartget.position).sqrMagnitude;

                    if (currentDistanceSqr > _reachedOffsetSqr)
                    {
                        ReturnToDefaultPosition();
                    }
                    else
                    {
                        if (OnTargetReached != null)
                        {
                            OnTargetReached();
                        }
                    }
                }
            }
            else if (!_isTargetReached)
            {
                // Never armed (pressed while paused): the item returns home here.
                ReturnToDefaultPosition();
            }
        }
    }

    #endregion
}
