/*
 * Base for draggable glasses items that the player drags onto a patient. Init caches the default
 * transform, subscribes to the TouchableObject drag events, and sets up the optional buy locker.
 * The drag handlers re-raise each event as an Action callback that carries this instance. When an
 * item reaches its target it is hidden and its scale collapses to zero; ResetDefaultSettings later
 * shows it again and scales it back before touch is re-enabled. Whether the item is owned decides
 * if blocking goes through the EnvironmentBlocker or through the buy locker, and CheckPurchase
 * reacts to a completed purchase by matching the SKU name.
 */
using System;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.IAP;
using UnityEngine;

public abstract class GlassesEnvironment : MonoBehaviour
{
    public bool purchased;

    [SerializeField] private EnvironmentBlocker _blocker;
    [SerializeField] private BuyLocker _buyLocker;
    [SerializeField] private Products _environmentSKU;
    private TouchableObject _touchableComponent;
    private Transform _defaultParent;

    public Action<GlassesEnvironment> OnStartDrag;
    public Action<GlassesEnvironment> OnEndDrag;
    public Action<GlassesEnvironment> OnEnvironmentInstalled;
    public Action<GlassesEnvironment> OnEnvironmentPurchased;
    public Action<GlassesEnvironment> OnReturnToDefaultPosition;

    private Vector3 _defaultScale;
    private Vector3 _defaultLocalPos;
    private bool _isEnvironmentPurchased;
    /// <summary>
    /// Holds the last value passed to SetBlockEnable, so CheckPurchase does not lift the blocker
    /// while a block is still requested.
    /// </summary>
    private bool _isBlocked;

    public abstract void InstallEnvironment(PatientChooiceLense patientToInstall, bool isInstalledTargetEnvironment);

    public virtual bool IsEnvirontmentPurchased()
    {
        // Products.Empty marks a free item, which counts as purchased without asking
        // BillingManager.
        return _environmentSKU == Products.Empty ? true : BillingManager.IsProductPurchased(_environmentSKU);
    }
    
    /// <summary>
    /// Must run before any member that uses _touchableComponent. The parent, scale and local
    /// position captured here are the values that InstallRim and ResetDefaultSettings restore.
    /// </summary>
    public virtual void Init(Transform patientGlassesContainer, TouchType touchType)
    {
        _touchableComponent = GetComponent<TouchableObject>();
        _defaultParent = transform.parent;
        _defaultScale = transform.localScale;
        _defaultLocalPos = transform.localPosition;
        _touchableComponent.Init(_defaultParent, patientGlassesContainer, touchType, Vector3.zero);
        _touchableComponent.OnTargetReached += InstallRim;
        _touchableComponent.OnDragBegin += StartDragHolder;
        _touchableComponent.OnDragEnd += EndDragHolder;
        _touchableComponent.OnReturnToDefaultPosition += OnReturnToDefaultPositionHolder;

        // Items without a buy locker skip this step.
        if (_buyLocker != null)
        {
            _buyLocker.InitBuyLocker(_environmentSKU);
        }
    }

    private void InstallRim()
    {
        // Listeners are told first, while the object is still active and at its drop position.
        if (OnEnvironmentInstalled != null)
        {
            OnEnvironmentInstalled(this);
        }
        gameObject.SetActive(false);
        _touchableComponent.Collider2D.enabled = false;
        // A zero scale differs from the default, so ResetDefaultSettings will animate the item
        // back up. Position returns to the default so the item reappears in its slot.
        transform.localScale = Vector3.zero;
        transform.localPosition = _defaultLocalPos;

    }
    public void ResetDefaultSettings()
    {
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }
        
        // At the default scale, touch is enabled at once. Otherwise touch is enabled only after
        // the 0.5 s DOTween scale-up completes, so the item can't be grabbed mid-animation.
        if (transform.localScale == _defaultScale)
        {
            _touchableComponent.Collider2D.enabled = true;
        }
        else
        {
            transform.DOScale(_defaultScale, 0.5f).OnComplete(() => _touchableComponent.Collider2D.enabled = true);
        }
    }

    public void SetTouchable(bool touchableState)
    {
        _touchableComponent.Collider2D.enabled = touchableState;
    }

    private void StartDragHolder()
    {
        // The button sound plays on every drag start, before listeners are notified.
        AudioController.PlaySound("knopka", StreamGroup.FX, 1f, false);
        if (OnStartDrag != null)
        {
            OnStartDrag(this);
        }
    }

    private void EndDragHolder()
    {
        if (OnEndDrag != null)
        {
            OnEndDrag(this);
        }
    }

    private void OnReturnToDefaultPositionHolder()
    {
        if (OnReturnToDefaultPosition != null)
        {
            OnReturnToDefaultPosition(this);
        }
    }

    public void SetBlockEnable(bool blockEnableState)
    {
        _isBlocked = blockEnableState;

        // Owned items block through the EnvironmentBlocker overlay. Unowned items toggle the buy
        // locker's collider instead, inverted because blocked means not touchable; for example,
        // SetBlockEnable(true) on an unowned item disables that collider.
        if (IsEnvirontmentPurchased())
        {
            _blocker.EnbaleTouchBlocker(blockEnableState);
        }
        else if (_buyLocker != null)
        {
            _buyLocker.SetTouchableState(!blockEnableState);
        }
    }

    public void CheckPurchase(string productToCheck)
    {
        // Compares the enum member's name with the given string, so it matches only on an exact
        // name, case included.
        if (_environmentSKU.ToString() == productToCheck)
        {
            _buyLocker.DisableBuyLocker();
            
            if (OnEnvironmentPurchased != null)
            {
                OnEnvironmentPurchased(this);
            }

            // The overlay is lifted only when no block is currently requested.
            if (!_isBlocked)
            {
                _blocker.EnbaleTouchBlocker(false);
            }
        }
    }
}
