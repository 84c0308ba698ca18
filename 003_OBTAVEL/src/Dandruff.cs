/*
 * Controls a touchable item paired with a Serviette. Starting a drag or tap activates the item:
 * the serviette changes color and moves right, and the item grows and tilts. Deactivating sends
 * the serviette back left and returns the item to its default position. InitDandruff must run
 * first. In Drag mode the end of a drag deactivates the item, while in Tap mode touch is switched
 * off as soon as the touch begins and the animator is enabled. Touch comes back each time
 * TouchableObject reports a return to the default position, unless that hookup has been removed.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;

public class Dandruff : MonoBehaviour
{
    public Serviette serviette;

    public Transform point;


    Animator anim;
    public System.Action<Dandruff> OnDandruffTouched;

    private TouchableObject _touchableComponent;
    private bool _isActivated;

    public MonoBehaviour DandrufEffect { get; set; }

    public void InitDandruff(TouchType touchType)
    {
        serviette.Initialize();

        anim = GetComponent<Animator>();
        anim.enabled = touchType == TouchType.Tap;

        _touchableComponent = GetComponent<TouchableObject>();
        _touchableComponent.Init(point, null, touchType, new Vector3(-2.5f, 2f, -2f));
        _touchableComponent.OnDragBegin += OnDragBeginHolder;
        _touchableComponent.OnReturnToDefaultPosition += EnableTouch;

        if (touchType == TouchType.Drag)
        {
            _touchableComponent.OnDragEnd += Deactivate;
        }
        else
        {
            _touchableComponent.OnDragBegin += () =>
            {
                _touchableComponent.SetTouchable(false);
            };
        }

    }

    public void Activate()
    {
        // This guard makes repeated activation harmless, and Deactivate mirrors it.
        if (_isActivated)
        {
            return;
        }

        _isActivated = true;

        _touchableComponent.SetTouchable(false);

        // Stops any running tweens so the scale and rotation below start from wherever the item is
        // now.
        transform.DOKill();

        serviette.ColorChange();

        serviette.MoveRight();

        transform.DOScale(1f, 1f);

        transform.DORotate(new Vector3(0, 0, 50), 1, RotateMode.Fast);

        anim.SetBool("isPlay", true);
    }

    public void Deactivate()
    {
        if (!_isActivated)
        {
            return;
        }

        _isActivated = false;

        serviette.MoveLeft();
        anim.SetBool("isPlay", false);

        transform.DOKill();

        _touchableComponent.SetTouchable(false);
        // Reusing the return time makes the rotation to 90 and the shrink to 0.2 finish together
        // with the move back.
        float returnTime = _touchableComponent.ReturnToDefaultPosition();
        transform.DORotate(new Vector3(0, 0, 90), returnTime, RotateMode.Fast);

        transform.DOScale(0.2f, returnTime);
    }

    private void OnDragBeginHolder()
    {
        OBTAVEL.AudioController.PlaySound("Vubor lypu");

        Activate();

        OnDandruffTouched?.Invoke(this);
    }

    public void ForceStopCheckStop()
    {
        if (_isActivated)
        {
            // Unhooked before the reset, so the coming return doesn't switch touch back on.
            _touchableComponent.OnReturnToDefaultPosition -= EnableTouch;
            _touchableComponent.ResetDrag();
            Deactivate();
        }
        else
        {
            _touchableComponent.SetTouchable(false);
        }
    }

    public void EnableTouch()
    {
        _touchableComponent.SetTouchable(true);
    }

    public void DisableTouch(bool disableForever = false)
    {
        if (disableForever)
        {
            // Without this, the next return to the default position would make the item touchable
            // again.
            _touchableComponent.OnReturnToDefaultPosition -= EnableTouch;
        }
        _touchableComponent.SetTouchable(false);
    }
}
