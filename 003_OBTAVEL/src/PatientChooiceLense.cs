/*
 * Dresses a patient in the chosen glasses and plays the patient's reaction to a choice. Initialize
 * must run before PlayPatientReaction, because it builds the random pools and fetches the
 * Animator. SetRimSkin applies a skin found by rim type, and SetLenseColor tints the lens; both
 * show the rim. SetCyberLens shows the cyber lens instead, and each call records the choice in
 * BufferManager. _previousRimType carries the last rim, so a colour change can write it back after
 * SetCyberLens has replaced it.
 */
using System.Collections.Generic;
using OBTAVEL.Audio;
using OBTAVEL;

using System.Linq;
using UnityEngine;

public class PatientChooiceLense : MonoBehaviour
{
    [SerializeField] private PatientType _patientType;

    /// <summary>
    /// Rim type applied by the SetGlassSkin context-menu action.
    /// </summary>
    public GlassRimType typeOfSkin;
    [SerializeField] private SpriteRenderer _glassesRim;
    [SerializeField] private SpriteRenderer _lense;
    [SerializeField] private GameObject _cyberLense;

    /// <summary>
    /// Lookup table for SetRimSkin; it must not be empty, because the fallback First() throws on an
    /// empty list.
    /// </summary>
    [SerializeField]
    public List<GlassesSkin> _avaliableSkins;

    /// <summary>
    /// Pools read through Get() for animator trigger names and failure voice clips.
    /// </summary>
    private Extensions.RandomList<string> _randomizedHappyEmotions;
    private Extensions.RandomList<string> _randomizedSadEmotions;
    private Extensions.RandomList<string> _randomizedFailedSpeeches;

    private Animator _animator;

    /// <summary>
    /// The last rim set through SetRimSkin; before any call it holds the enum's default value.
    /// </summary>
    private GlassRimType _previousRimType;

    public PatientType PatientType => _patientType;

    public Transform GlassesContainer => _glassesRim.transform;

    public void Initialize()
    {
        _randomizedHappyEmotions = new Extensions.RandomList<string>(new List<string>
        {
            "RightChoise1",
            "RightChoise2",
        });

        _randomizedSadEmotions = new Extensions.RandomList<string>(new List<string>
        {
            "WrongChoise1",
            "WrongChoise2",
        });

        _randomizedFailedSpeeches = new Extensions.RandomList<string>(new List<string>
        {
            "hp-24",
            "hp-25",
        });

        _animator = GetComponent<Animator>();
    }

    private GlassesSkin GetGlassSkinByType(GlassRimType typeOfSkinToGet)
    {
        // The first entry with a matching type wins; FirstOrDefault returns null when none match,
        // which triggers the fallback.
        GlassesSkin requiredSkin = _avaliableSkins.FirstOrDefault(skin => skin.RimType == typeOfSkinToGet);

        if (requiredSkin != null)
            return requiredSkin;

        Debug.Log("There is no any avaliable skin with necessary type. Returned first skin from list.");
        return _avaliableSkins.First();
    }

    // SET TYPE OF SKIN - ENUM
    public void SetRimSkin(GlassRimType typeOfSkinToSet)
    {
        GlassesSkin skinToSet = GetGlassSkinByType(typeOfSkinToSet);

        _glassesRim.sprite = skinToSet.RimSprite;
        _lense.sprite = skinToSet.LenseSprite;
        _glassesRim.transform.localPosition = skinToSet.LocalPosition;
        // The single coefficient scales all three axes equally.
        _glassesRim.transform.localScale = Vector3.one * skinToSet.ScaleCoeficient;
        _glassesRim.transform.localRotation = Quaternion.Euler(0, 0, skinToSet.RotationZ);

        BufferManager.SetVar(BufferManagerVars.GlassRim, typeOfSkinToSet);
        _previousRimType = typeOfSkinToSet;
    }

    public void SetLenseColor(Color32 colorToSet)
    {
        // The rim and the cyber lens are kept mutually exclusive: a colour choice shows the rim
        // and hides the cyber lens.
        if(!_glassesRim.gameObject.activeSelf)
        {
            _glassesRim.gameObject.SetActive(true);
        }

        if(_cyberLense.activeSelf)
        {
            _cyberLense.SetActive(false);
        }

        _lense.color = colorToSet;

        BufferManager.SetVar(BufferManagerVars.LenseColor, colorToSet);
        // Rewrites GlassRim because SetCyberLens may have replaced it with CyberneticEye.
        BufferManager.SetVar(BufferManagerVars.GlassRim, _previousRimType);
    }

    public void SetCyberLens()
    {
        _cyberLense.SetActive(true);
        
        if(_glassesRim.gameObject.activeSelf)
        {
            _glassesRim.gameObject.SetActive(false);
        }
        // Records CyberneticEye as the rim until the next SetRimSkin or SetLenseColor call.
        BufferManager.SetVar(BufferManagerVars.GlassRim, GlassRimType.CyberneticEye);
    }
    
    public void PlayPatientReaction(bool isReactionPositive)
    {
        PlayAnimationReaction(isReactionPositive);
        PlaySoundReaction(isReactionPositive);
    }

    private void PlayAnimationReaction(bool isReactionPositive)
    {
        string animationToPlay = isReactionPositive ? _randomizedHappyEmotions.Get() : _randomizedSadEmotions.Get();

        _animator.SetTrigger(animationToPlay);
    }

    private void PlaySoundReaction(bool isReactionPositive)
    {
        // Positive reactions are silent; only a negative one clears the voice group and starts a
        // failed-speech clip in it.
        if (!isReactionPositive)
        {
            AudioController.GetGroup(StreamGroup.VOICE).Release();
            AudioController.Play(_randomizedFailedSpeeches.Get()).Group(StreamGroup.VOICE).Start();
        }
    }

    /// <summary>
    /// Lets the rim from typeOfSkin be applied from the inspector's context menu.
    /// </summary>
    [ContextMenu("SetGlassSkin")]
    public void SetGlassSkin()
    {
        SetRimSkin(typeOfSkin);
    }
}

/// <summary>
/// Serialized per-rim data: the rim and lens sprites plus the rim's local position, uniform scale
/// and Z rotation.
/// </summary>
[System.Serializable]
public class GlassesSkin
{
    [SerializeField] private GlassRimType _rimType;

    [SerializeField] private Sprite _rimSprite;
    [SerializeField] private Sprite _lenseSprite;
    [SerializeField] private Vector3 _localPosition;
    [SerializeField] private float _scaleCoeficient;
    [SerializeField] private float _rotationZ;

    public Sprite RimSprite => _rimSprite;
    public Sprite LenseSprite => _lenseSprite;
    public Vector3 LocalPosition => _localPosition;
    public float ScaleCoeficient => _scaleCoeficient;
    public float RotationZ => _rotationZ;
    public GlassRimType RimType => _rimType;
}
