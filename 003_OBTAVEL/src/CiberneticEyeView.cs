/*
 * Drives the camera's noise and blur filters from two radial pointers, each of which picks a skin
 * by index from its own shuffled list. On Start, each list is shuffled, a starting skin is drawn
 * at random from all skins except the first one with every effect off, and the pointer is
 * initialised at that skin's index. After that, each pointer value change applies the skin at that
 * index, which toggles and tunes the filter components on this object. Each half keeps a flag that
 * is true while its current skin has every effect off, and CheckView logs once both flags hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CiberneticEyeView : MonoBehaviour
{
    [Header("ViewNoiseEffects")]
    [SerializeField] private List<EyeViewNoiseSkin> _avaliableNoiseSkins;
    [SerializeField] private EyeViewNoiseSkin _currentNoiseSkin;
    [SerializeField] private RadialPointer _noiseSlider;

    private CameraFilterPack_TV_Vintage _vintageNoise;
    private CameraFilterPack_TV_Chromatical _chromaticalNoise;
    private CameraFilterPack_TV_Videoflip _videoFlipNoise;
    /// <summary>
    /// True only while the current noise skin turns all three noise filters off; CheckView reads it
    /// together with _blurDisabled.
    /// </summary>
    private bool _noisesDisabled;

    [Space]
    [Header("ViewBlurEffects")]
    [SerializeField] private List<ViewBlurSkin> _avaliableBlurSkins;
    [SerializeField] private ViewBlurSkin _currentBlurSkin;
    [SerializeField] private RadialPointer _blurSlider;
    private Pixelation _pixelation;
    private Blur _blur;

    private bool _blurDisabled;

    private void Start()
    {
        InitViewNoises();
        InitBlur();
    }

    /// <summary>
    /// Logs only when both flags are set, so it is called right after either flag becomes true.
    /// </summary>
    private void CheckView()
    {
        if (_noisesDisabled && _blurDisabled)
            Debug.Log("View is clear");
    }

    private void InitViewNoises()
    {
        _vintageNoise = GetComponent<CameraFilterPack_TV_Vintage>();
        _chromaticalNoise = GetComponent<CameraFilterPack_TV_Chromatical>();
        _videoFlipNoise = GetComponent<CameraFilterPack_TV_Videoflip>();

        // The list is shuffled before the start skin is chosen and before the pointer is wired, so
        // pointer indices refer to this shuffled order.
        _avaliableNoiseSkins = OBTAVEL.Utils.Shuffle(_avaliableNoiseSkins, true);
        EyeViewNoiseSkin skinToStart = GetFirstNoiseSkin();
        int skinIndex = _avaliableNoiseSkins.IndexOf(skinToStart);

        // The handler is attached before InitRadialPointer, so any value the pointer reports
        // during initialisation already reaches SetNoiseSkinByIndex.
        _noiseSlider.OnValueChanged += SetNoiseSkinByIndex;
        _noiseSlider.InitRadialPointer(skinIndex);
    }

    private void SetNoiseSkinBySlider(int value)
    {
        SetNoiseSkinByIndex(value);
    }

    private void SetNoiseSkin(EyeViewNoiseSkin skinToSet)
    {
        _currentNoiseSkin = skinToSet;

        // Only the vintage filter also receives a parameter; the other two are only switched on or
        // off.
        _vintageNoise.enabled = skinToSet.VintageNioseEnabled;
        _vintageNoise.Distortion = skinToSet.VintageDistortion;
        _videoFlipNoise.enabled = skinToSet.VideoFlipNoiseEnabled;
        _chromaticalNoise.enabled = skinToSet.ChromaticalNoiseEnabled;

        // The flag counts as clear only while all three noise effects are off in the chosen skin.
        if (IsSkinWithoutNoises(skinToSet))
        {
            _noisesDisabled = true;
            Debug.Log("All view noises are disabled.");
            CheckView();
        }
        else
        {
            // A noisy skin chosen after the clear one clears the flag again.
            _noisesDisabled = false;
        }
    }

    private bool IsSkinWithoutNoises(EyeViewNoiseSkin skinToCheck)
    {
        return !skinToCheck.VintageNioseEnabled
            && !skinToCheck.ChromaticalNoiseEnabled
            && !skinToCheck.VideoFlipNoiseEnabled;
    }

    private EyeViewNoiseSkin GetFirstNoiseSkin()
    {
        // First throws if no skin is noise-free. The start is then drawn from the remaining skins,
        // so it is never that clear skin: with four skins and one clear, Random.Range(0, 3) yields
        // index 0–2 of the other three. A list holding only the clear skin leaves nothing to
        // index.
        EyeViewNoiseSkin correctSkin = _avaliableNoiseSkins.First((EyeViewNoiseSkin skin) => { return IsSkinWithoutNoises(skin); });
        List<EyeViewNoiseSkin> skinsWithoutCorrect = _avaliableNoiseSkins.Where(skin => skin != correctSkin).ToList();
        return skinsWithoutCorrect[UnityEngine.Random.Range(0, skinsWithoutCorrect.Count)];
    }

    private void SetNoiseSkinByIndex(int skinIndex)
    {
        // skinIndex comes straight from the pointer and is not range-checked against the shuffled
        // list.
        EyeViewNoiseSkin skinToSet = _avaliableNoiseSkins[skinIndex];
        SetNoiseSkin(skinToSet);
    }

    private void InitBlur()
    {
        _pixelation = GetComponent<Pixelation>();
        _blur = GetComponent<Blur>();

        _avaliableBlurSkins = OBTAVEL.Utils.Shuffle(_avaliableBlurSkins, true);
        ViewBlurSkin skinToStart = GetFirstBlurSkin();
        int skinIndex = _avaliableBlurSkins.IndexOf(skinToStart);

        _blurSlider.OnValueChanged += SetBlurSkinByIndex;
        _blurSlider.InitRadialPointer(skinIndex);
    }

    private bool IsSkinWithoutBlur(ViewBlurSkin skinToCheck)
    {
        return !skinToCheck.PixelationEnabled
            && !skinToCheck.BlurEnabled;
    }

    private ViewBlurSkin GetFirstBlurSkin()
    {
        // Same selection rule as GetFirstNoiseSkin, with pixelation and blur as the test.
        ViewBlurSkin correctSkin = _avaliableBlurSkins.First((ViewBlurSkin skin) => { return IsSkinWithoutBlur(skin); });
        List<ViewBlurSkin> skinsWithoutCorrect = _avaliableBlurSkins.Where(skin => skin != correctSkin).ToList();
        return skinsWithoutCorrect[UnityEngine.Random.Range(0, skinsWithoutCorrect.Count)];
    }

    private void SetBlurSkin(ViewBlurSkin skinToSet)
    {
        _currentBlurSkin = skinToSet;

        _pixelation.enabled = skinToSet.PixelationEnabled;
        _blur.enabled = skinToSet.BlurEnabled;

        // Block count and iterations are written even when this skin disables the matching filter.
        _pixelation.BlockCount = skinToSet.PixelationBlockCount;
        _blur.iterations = skinToSet.BlurIteration;

        // Reads back the enabled states set above, which gives the same result as
        // IsSkinWithoutBlur for this skin.
        if (!_pixelation.enabled && !_blur.enabled)
        {
            _blurDisabled = true;
            Debug.Log("All view blurs are disabled.");
            CheckView();
        }
        else
        {
            _blurDisabled = false;
        }
    }

    private void SetBlurSkinByIndex(int skinIndex)
    {
        ViewBlurSkin skinToSet = _avaliableBlurSkins[skinIndex];
        SetBlurSkin(skinToSet);
    }
}
