/*
 * Presents a camera blur defect that the player clears by turning a radial pointer. Each pointer
 * position maps to a blur preset that switches the Pixelation and Blur effects and their strength.
 * One random preset is cleared to be the correct answer, and the pointer starts on a different
 * one. Choosing a preset with both effects off raises OnIssueFixed. An optional finger animation
 * hints at the drag and stops on the next change.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using IxlaLia;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CyberneticViewBlur : CyberneticViewIssue
{
    [SerializeField] private List<ViewBlurSkin> _avaliableBlurSkins;
    [SerializeField] private ViewBlurSkin _currentSkin;
    [SerializeField] private RadialPointer _skinSlider;
    [SerializeField] private List<Transform> _tutorialPoints;
    private Pixelation _pixelation;
    private Blur _blur;
    private FingerTutorial _finger;

    public override void SetIssueEnable(bool enableState)
    {
        _skinSlider.EnablePointer(enableState);
    }

    /// <summary>
    /// Call once, since each call adds another handler to the pointer.
    /// </summary>
    public override void InitializeIssue()
    {
        _pixelation = GetComponent<Pixelation>();
        _blur = GetComponent<Blur>();

        // Pointer indices address the shuffled list, so the position of the correct preset changes
        // per session.
        _avaliableBlurSkins = _avaliableBlurSkins.Shuffle();
        ViewBlurSkin fixedSkin = _avaliableBlurSkins[Random.Range(0, _avaliableBlurSkins.Count)];
        // Clears this preset's own flags, making it the correct answer for the session.
        fixedSkin.DisableSkinsIssue();

        List<ViewBlurSkin> modifiedSkins = _avaliableBlurSkins
            .Where(skin => skin != fixedSkin)
            .ToList();
        // Needs at least two presets; the start is picked from the others so the puzzle never
        // begins solved.
        ViewBlurSkin skinToSet = modifiedSkins[Random.Range(0, modifiedSkins.Count)];
        int skinIndex = _avaliableBlurSkins.IndexOf(skinToSet);

        _skinSlider.OnValueChanged += SetBlurSkinByIndex;
        _skinSlider.InitRadialPointer(skinIndex);
    }

    public override bool IsIssueFixed()
    {
        return _currentSkin.IsSkinWithoutIssue();
    }

    private void SetBlurSkin(ViewBlurSkin skinToSet)
    {
        // The focus sound is not restarted while it still plays, so fast turning does not stack
        // copies.
        if (!AudioController.IsSoundPlaying("shirt_focus"))
            AudioController.PlaySound("shirt_focus", StreamGroup.FX);

        this._currentSkin = skinToSet;
        _pixelation.enabled = skinToSet.PixelationEnabled;
        _blur.enabled = skinToSet.BlurEnabled;

        _pixelation.BlockCount = skinToSet.PixelationBlockCount;
        _blur.iterations = skinToSet.BlurIteration;

        // The pointer light shows whether the chosen preset is free of defects.
        _skinSlider.SetLight(skinToSet.IsSkinWithoutIssue());
        HideHelper();

        // Fires on every change that lands on a preset with both effects off, not just the first.
        if (!_pixelation.enabled && !_blur.enabled)
            OnIssueFixed?.Invoke();
    }

    private void SetBlurSkinByIndex(int skinIndex)
    {
        ViewBlurSkin searchedSkin = _avaliableBlurSkins[skinIndex];
        SetBlurSkin(searchedSkin);
    }

    public override void ShowHelper()
    {
        // The finger drags through the tutorial points' world positions over 2 seconds, back and
        // forth, looping until stopped.
        Vector3[] targetPoints = _tutorialPoints.Select(point => point.position).ToArray();
        _finger = new FingerTutorial(
        new Drag(targetPoints, 2f)
            .SetLoops(-1, LoopType.Yoyo));

        _finger.Play();
    }

    public override void HideHelper()
    {
        if (_finger != null && _finger.IsPlaying)
        {
            _finger.Stop();
        }
    }
}
