/*
 * Serializable blur preset: pixelation and blur switches with their strengths, defect-free when
 * both switches are off.
 */
using System;
using UnityEngine;

[Serializable]
public class ViewBlurSkin : CyberneticViewIssueSkin
{
    [SerializeField] private bool _pixelationEnabled;
    /// <summary>
    /// Limits the block count to -50–200 in the inspector.
    /// </summary>
    [Range(-50, 200)]
    [SerializeField] private int _pixelationBlockCount;
    [SerializeField] private bool _blurEnabled;
    [Range(1, 10)]
    [SerializeField] private int _blurIteration;

    public bool PixelationEnabled 
    { 
        get => _pixelationEnabled; 
    }

    public int PixelationBlockCount 
    { 
        get => _pixelationBlockCount; 
    }

    public bool BlurEnabled 
    { 
        get => _blurEnabled; 
    }

    public int BlurIteration 
    { 
        get => _blurIteration; 
    }

    /// <summary>
    /// Clears the switches only; block count and iterations are still applied, but both effects
    /// stay disabled.
    /// </summary>
    public override void DisableSkinsIssue()
    {
        _pixelationEnabled = false;
        _blurEnabled = false;
    }

    public override bool IsSkinWithoutIssue()
    {
        return !PixelationEnabled && !BlurEnabled;
    }
}
