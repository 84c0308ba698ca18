/*
 * Chains groups so they appear one after another. The first group is unblocked at construction.
 * Once a group has hidden, the next one slides in, and the first install in a later group blocks
 * the one before it. When the last group reaches its target, every group is blocked and
 * OnSequenceReachedTarget is raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlassesEnvironmentSequence
{
    private List<GlassesEnvironmentGroup> _sequenceGroups;

    public Action OnSequenceReachedTarget;

    public GlassesEnvironmentSequence(List<GlassesEnvironmentGroup> sequenceGroups)
    {
        _sequenceGroups = sequenceGroups;

        if (_sequenceGroups.Count != 0)
        {
            for (int i = 0, cnt = _sequenceGroups.Count; i < cnt; i++)
            {
                var currentGroup = _sequenceGroups[i];

                //its first group in sequence, unblock
                if (i <= 0)
                {
                    currentGroup.UnblockGroup();
                }
                else
                {
                    var previousGroup = _sequenceGroups[i - 1];
                    // If the previous group is already hidden, BlockGroup only re-blocks its
                    // items, because the container is at the hide position and no tween starts.
                    currentGroup.OnGroupUsed += previousGroup.BlockGroup;
                }

                //not last group
                if (i + 1 < cnt)
                {
                    var nextGroup = _sequenceGroups[i + 1];
                    currentGroup.OnGroupHidden += nextGroup.UnblockGroup;
                }
                else
                {
                    //its last group
                    currentGroup.OnGroupTargetReached += SequenceTargetReachedHolder;
                }
            }
        }
        else
        {
            Debug.LogError("There is no environment groups in sequence");
        }
    }

    #region Properties
    
    public List<GlassesEnvironmentGroup> SequenceGroups
    {
        get { return _sequenceGroups; }
    }

    #endregion

    /// <summary>
    /// All groups are blocked before listeners are notified, so no item can be installed after the
    /// sequence ends.
    /// </summary>
    private void SequenceTargetReachedHolder()
    {
        foreach (var currentGroup in _sequenceGroups)
        {
            currentGroup.BlockGroup();
        }

        if (OnSequenceReachedTarget != null)
        {
            OnSequenceReachedTarget();
        }
    }
}
