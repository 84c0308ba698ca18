/*
 * Serializable noise preset: three filter switches plus the vintage distortion strength,
 * defect-free when all switches are off.
 */
using System;
using UnityEngine;

[Serializable]
public class EyeViewNoiseSkin : CyberneticViewIssueSkin
{
    [SerializeField] private bool _vintageNoiseEnabled;
    /// <summary>
    /// Limits the distortion to 0–10 in the inspector.
    /// </summary>
    [Range(0, 10)]
    [SerializeField] private float _vintageDistortion;
    [SerializeField] private bool _chromaticalNoiseEnabled;
    [SerializeField] private bool _videoFlipNoiseEnabled;

    public bool VintageNioseEnabled
    {
        get => _vintageNoiseEnabled;
    }

    public float VintageDistortion
    {
        get => _vintageDistortion;
    }

    public bool VideoFlipNoiseEnabled
    {
        get => _videoFlipNoiseEnabled;
    }

    public bool ChromaticalNoiseEnabled 
    { 
        get => _chromaticalNoiseEnabled;
    }

    /// <summary>
    /// Clears the switches only; distortion keeps its value but has no effect while the vintage
    /// filter is off.
    /// </summary>
    public override void DisableSkinsIssue()
    {
        _chromaticalNoiseEnabled = false;
        _videoFlipNoiseEnabled = false;
        _vintageNoiseEnabled = false;
    }

    public override bool IsSkinWithoutIssue()
    {
        return !VintageNioseEnabled && !ChromaticalNoiseEnabled && !VideoFlipNoiseEnabled;
    }
}
