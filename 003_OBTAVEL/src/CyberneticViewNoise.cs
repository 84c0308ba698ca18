/*
 * Presents a camera noise defect that the player clears by turning a radial pointer. Each pointer
 * position maps to a noise preset that switches the vintage, chromatic and video-flip filters and
 * sets the vintage distortion. One random preset is cleared to be the correct answer, and the
 * pointer starts on a different one. Choosing a preset with all three filters off raises
 * OnIssueFixed. An optional finger animation hints at the drag and stops on the next change.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using IxlaLia;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CyberneticViewNoise : CyberneticViewIssue
{
    [SerializeField] private List<EyeViewNoiseSkin> _avaliableNoiseSkins;
    [SerializeField] private EyeViewNoiseSkin _currentSkin;
    [SerializeField] private RadialPointer _skinSlider;
    [SerializeField] private List<Transform> _tutorialPoints;
    private CameraFilterPack_TV_Vintage _vintageNoise;
    private CameraFilterPack_TV_Chromatical _chromaticalNoise;
    private CameraFilterPack_TV_Videoflip _videoFlipNoise;
    private FingerTutorial _finger;

    /// <summary>
    /// Call once; each call adds another handler to the pointer.
    /// </summary>
    public override void InitializeIssue()
    {
        // The three filter components must sit on the same object as this script.
        _vintageNoise = GetComponent<CameraFilterPack_TV_Vintage>();
        _chromaticalNoise = GetComponent<CameraFilterPack_TV_Chromatical>();
        _videoFlipNoise = GetComponent<CameraFilterPack_TV_Videoflip>();

        // Pointer indices address the shuffled list, so the correct preset's position changes per
        // session.
        _avaliableNoiseSkins = _avaliableNoiseSkins.Shuffle();
        EyeViewNoiseSkin fixedSkin = _avaliableNoiseSkins[Random.Range(0, _avaliableNoiseSkins.Count)];
        // Clearing all three flags makes this preset the session's correct answer.
        fixedSkin.DisableSkinsIssue();

        List<EyeViewNoiseSkin> modifedSkins = _avaliableNoiseSkins
            .Where(skin => skin != fixedSkin)
            .ToList();
        // Needs at least two presets; the start is always one that was not cleared here.
        EyeViewNoiseSkin skinToSet = modifedSkins[Random.Range(0, modifedSkins.Count)];
        int skinIndex = _avaliableNoiseSkins.IndexOf(skinToSet);

        _skinSlider.OnValueChanged += SetNoiseSkinByIndex;
        _skinSlider.InitRadialPointer(skinIndex);
    }

    public override bool IsIssueFixed()
    {
        return _currentSkin.IsSkinWithoutIssue();
    }

    public override void SetIssueEnable(bool enableState)
    {
        _skinSlider.EnablePointer(enableState);
    }

    private void SetNoiseSkinBySlider(int value)
    {
        SetNoiseSkinByIndex(value);
    }

    private void SetNoiseSkin(EyeViewNoiseSkin skinToSet)
    {
        // The focus sound is not restarted while it is still playing, so rapid turning does not
        // stack copies.
        if (!AudioController.IsSoundPlaying("shirt_focus"))
            AudioController.PlaySound("shirt_focus", StreamGroup.FX);

        this._currentSkin = skinToSet;
        _vintageNoise.enabled = skinToSet.VintageNioseEnabled;
        // Distortion is copied even when the vintage filter is off, so it is ready if a later
        // preset turns it on.
        _vintageNoise.Distortion = skinToSet.VintageDistortion;
        _videoFlipNoise.enabled = skinToSet.VideoFlipNoiseEnabled;
        _chromaticalNoise.enabled = skinToSet.ChromaticalNoiseEnabled;
        // The pointer light shows whether the chosen preset is free of noise.
        _skinSlider.SetLight(skinToSet.IsSkinWithoutIssue());
        HideHelper();

        // Fires on every change that lands on a noise-free preset, not just the first.
        if (!_vintageNoise.enabled && !_chromaticalNoise.enabled && !_videoFlipNoise.enabled)
        {
            Debug.Log("All view noises are disabled.");
            OnIssueFixed?.Invoke();
        }
    }

    private bool IsSkinWithoutNoises(EyeViewNoiseSkin skinToCheck)
    {
        return !skinToCheck.VintageNioseEnabled && !skinToCheck.ChromaticalNoiseEnabled && !skinToCheck.VideoFlipNoiseEnabled;
    }

    private void SetNoiseSkinByIndex(int skinIndex)
    {
        EyeViewNoiseSkin searchedSkin = _avaliableNoiseSkins[skinIndex];
        SetNoiseSkin(searchedSkin);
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
