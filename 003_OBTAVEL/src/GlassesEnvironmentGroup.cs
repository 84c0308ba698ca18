/*
 * Manages one set of selectable glasses items that are shown together. It slides their container
 * on and off screen, blocks and unblocks the items, and turns an item's install into group-level
 * events. The constructor subscribes the group to each item's drag, return, install and purchase
 * events, and those callbacks drive all later behaviour. An install applies the chosen item to the
 * patient and resets the others, then raises OnGroupUsed and, when the item counts as a target,
 * OnGroupTargetReached. When the target list is empty, any install reaches the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class GlassesEnvironmentGroup
{
    [SerializeField]
    private List<GlassesEnvironment> _avaliableEnvironment;
    public Action<GlassesEnvironment> OnSomeEnvironmentInstalled;
    public Action OnGroupUsed;
    public Action OnGroupTargetReached;
    public Action OnGroupHidden;
    public Action OnGroupShown;

    private bool _isGroupUsed;
    private PatientChooiceLense _patient;
    /// <summary>
    /// Installs of items in this list count as reaching the target; an empty list makes every
    /// install count.
    /// </summary>
    private List<GlassesEnvironment> _targetEnvironments;

    //group moving
    private Transform _groupContainer;
    /// <summary>
    /// X coordinates of the container when slid past the left screen edge and when shown; with the
    /// left edge at -5 and an offset of 1.2, hide is -6.2 and show is -3.8.
    /// </summary>
    private float _hidePosition;
    private float _showPosition;

    private float _movingOffset = 1.2f;
    private float _movingDuration = 1f;

    //used by choise controller
    public GlassesEnvironmentGroup(List<GlassesEnvironment> groupEnvironment, PatientChooiceLense currentPatient,
        TouchType touchType, Transform groupContainer, bool setGroupTarget = false)
    {
        // A null container means the group never moves and only toggles its items' block state.
        if (groupContainer != null)
        {
            _hidePosition = GetScreen.left - _movingOffset;
            _showPosition = GetScreen.left + _movingOffset;

            _groupContainer = groupContainer;
            // The container starts at the hide position, so the group stays off screen until
            // UnblockGroup slides it in.
            _groupContainer.position = new Vector3(_hidePosition, _groupContainer.position.y, _groupContainer.position.z);
        }

        _avaliableEnvironment = groupEnvironment;
        _isGroupUsed = false;

        _targetEnvironments = new List<GlassesEnvironment>();
        // With setGroupTarget, one item is picked as the initial target; otherwise the list stays
        // empty and every install counts as the target.
        var targetEnv = setGroupTarget ? SetTargetEnvironment() : null;
        
        if (targetEnv != null)
        {
            _targetEnvironments.Add(targetEnv);
        }
        
        // _patient must be set before the loop because each item's Init reads its glasses
        // container.
        _patient = currentPatient;
        
        //initialize aval environment
        for (int i = 0, cnt = _avaliableEnvironment.Count; i < cnt; i++)
        {
            var currentEnvironment = _avaliableEnvironment[i];

            //different actions subscription
            currentEnvironment.Init(_patient.GlassesContainer, touchType);

            // Both starting and ending a drag disable the other items, so they stay untouchable
            // until the dragged item tweens back home and raises OnReturnToDefaultPosition.
            currentEnvironment.OnStartDrag += DeactivateTouchablessOfLeftRims;
            currentEnvironment.OnEndDrag += DeactivateTouchablessOfLeftRims;

            currentEnvironment.OnReturnToDefaultPosition += ActivateTouchablessOfLeftRims;

            currentEnvironment.OnEnvironmentInstalled += EnvironmentInstallHolder;

            // A purchased item joins the targets only when the group already has targets; see
            // TryAddToTarget.
            currentEnvironment.OnEnvironmentPurchased += TryAddToTarget;
        }
    }

    #region   Properties

    public List<GlassesEnvironment> AvaliableEnvironment
    {
        get { return _avaliableEnvironment; }
    }

    #endregion


    /// <summary>
    /// Picks a random purchased item as the target, but a one-item group returns its item whatever
    /// its purchase state. With several items, at least one must be purchased for the index lookup
    /// to succeed.
    /// </summary>
    private GlassesEnvironment SetTargetEnvironment()
    {
        //or overlimit exception
        if (_avaliableEnvironment.Count == 1)
        {
            return _avaliableEnvironment.First();
        }
        
        var purchasedRims = _avaliableEnvironment.Where(e => e.IsEnvirontmentPurchased()).ToList();
        
        // Next has an exclusive upper bound, so with three purchased items the index is 0, 1 or 2.
        var targetRim = purchasedRims[new System.Random().Next(0, purchasedRims.Count)];

        return targetRim;
    }

    private void DeactivateTouchablessOfLeftRims(GlassesEnvironment currentTouchedRim)
    {
        SetUntouchedRimsTouchableState(currentTouchedRim, false);
    }

    private void ActivateTouchablessOfLeftRims(GlassesEnvironment currentTouchedRim)
    {
        SetUntouchedRimsTouchableState(currentTouchedRim, true);
    }

    private void SetUntouchedRimsTouchableState(GlassesEnvironment currentTouchedRim, bool touchableState)
    {
        for (int i = 0, cnt = _avaliableEnvironment.Count; i < cnt; i++)
        {
            if (_avaliableEnvironment[i] != currentTouchedRim)
            {
                _avaliableEnvironment[i].SetTouchable(touchableState);
            }
        }
    }

    /// <summary>
    /// The patient is updated first and the group events fire after, so listeners such as
    /// BlockGroup act once the change is applied.
    /// </summary>
    private void EnvironmentInstallHolder(GlassesEnvironment installedEnvironment)
    {
        InstallEmvironment(installedEnvironment);

        // OnGroupUsed fires on the first install only.
        if (!_isGroupUsed && OnGroupUsed != null)
        {
            _isGroupUsed = true;
            OnGroupUsed();
        }

        if (OnGroupTargetReached != null)
        {
            if (_targetEnvironments.Count == 0 || _targetEnvironments.Contains(installedEnvironment))
            {
                OnGroupTargetReached();
            }
        }
    }

    /// <summary>
    /// Blocks every item at once, then tweens the container to the hide position. OnGroupHidden
    /// fires only when that tween completes, so it never fires when the container is absent or
    /// already hidden.
    /// </summary>
    public void BlockGroup()
    {
        for (int i = 0; i < _avaliableEnvironment.Count; i++)
        {
            _avaliableEnvironment[i].SetBlockEnable(true);
        }

        if (_groupContainer != null)
        {
            if (_groupContainer.position.x != _hidePosition)
            {
                _groupContainer.DOMoveX(_hidePosition, _movingDuration).OnComplete(() =>
                {
                    if (OnGroupHidden != null)
                    {
                        OnGroupHidden();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Unlike BlockGroup, items are unblocked only after the slide-in completes, so they cannot be
    /// touched mid-move. If the container already sits at the show position, nothing happens and
    /// OnGroupShown is not raised.
    /// </summary>
    public void UnblockGroup()
    {
        if (_groupContainer != null)
        {
            if (_groupContainer.position.x != _showPosition)
            {
                AudioController.Play("ZvykZaleta").Group(StreamGroup.FX).AllowDuplicate(false).Start();
                _groupContainer.DOMoveX(_showPosition, _movingDuration).OnComplete(() =>
                {
                    for (int i = 0; i < _avaliableEnvironment.Count; i++)
                    {
                        var currentEnvironment = _avaliableEnvironment[i];
                        currentEnvironment.SetBlockEnable(false);
                    }

                    if (OnGroupShown != null)
                    {
                        OnGroupShown();
                    }
                });
            }
        }
        else
        {
            // Without a container, the items are unblocked and OnGroupShown is raised at once.
            for (int i = 0; i < _avaliableEnvironment.Count; i++)
            {
                var currentEnvironment = _avaliableEnvironment[i];
                currentEnvironment.SetBlockEnable(false);
            }

            if (OnGroupShown != null)
            {
                OnGroupShown();
            }
        }
    }

    /// <summary>
    /// Applies the matching item to the patient and resets every other item to its default
    /// settings.
    /// </summary>
    private void InstallEmvironment(GlassesEnvironment currentTouchedEnvironment)
    {
        for (int i = 0, cnt = _avaliableEnvironment.Count; i < cnt; i++)
        {
            if (_avaliableEnvironment[i] == currentTouchedEnvironment)
            {
                var targetEnvironment = (_avaliableEnvironment[i]);

                if (targetEnvironment != null)
                {
                    // With no targets every install counts as hitting the target; otherwise only
                    // listed items do.
                    var isTargetInstalled = _targetEnvironments.Count > 0 ? _targetEnvironments.Contains(targetEnvironment) : true;
                    
                    targetEnvironment.InstallEnvironment(_patient,isTargetInstalled);
                }
                else
                {
                    Debug.LogError("Object " + (_avaliableEnvironment[i]).name + " has no GlassesRim component.");
                }
            }
            else
            {
                _avaliableEnvironment[i].ResetDefaultSettings();
            }
        }
    }

    /// <summary>
    /// Only groups that were created with a target grow their target set on purchase. A group with
    /// an empty list keeps accepting any install.
    /// </summary>
    private void TryAddToTarget(GlassesEnvironment environmentToAdd)
    {
        if(_targetEnvironments.Count == 0)
            return;
        
        _targetEnvironments.Add(environmentToAdd);
    }

}
