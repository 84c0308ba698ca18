/*
 * Holds one inspector-set dial pose: center rotation, pointer rotation and pointer offset along x.
 * StepID is a runtime-only property that InitStep assigns after sorting, so Unity never serializes
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class PointerStep
{
    public int StepID { get; private set; }
    public float CenterRotationZ { get { return _centerRotationZ; } }
    public float PointerRotationZ { get { return _pointerRotationZ; } }
    public float PointerPositionX { get { return _pointerPositionX; } }

    [SerializeField] private float _centerRotationZ;
    [SerializeField] private float _pointerRotationZ;
    [SerializeField] private float _pointerPositionX;

    public void InitStep(int stepIndex)
    {
        StepID = stepIndex;
    }
}
