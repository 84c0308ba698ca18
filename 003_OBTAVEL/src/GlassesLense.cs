/*
 * A lens item that, on install, tints the patient's lenses with its sprite colour and plays the
 * patient's reaction to whether it was a target.
 */
using DG.Tweening;
using DG.Tweening.Core;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.Dialogs;
using UnityEngine;

public class GlassesLense : GlassesEnvironment
{
    [SerializeField]
    private Color32 _lenseColor;

    #region Properties

    public Color32 LenseColor
    {
        get { return _lenseColor; }
    }

    #endregion


    public override void Init(Transform patientGlassesContainer, TouchType touchType)
    {
        base.Init(patientGlassesContainer, touchType);

        // Init overwrites the serialized colour with the SpriteRenderer's current colour, so the
        // sprite tint is what gets applied.
        _lenseColor = GetComponent<SpriteRenderer>().color;
    }

    public override void InstallEnvironment(PatientChooiceLense patientToInstall, bool isTargetInstalled)
    {
        patientToInstall.SetLenseColor(_lenseColor);
        patientToInstall.PlayPatientReaction(isTargetInstalled);
    }
}
