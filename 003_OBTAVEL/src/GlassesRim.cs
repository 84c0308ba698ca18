/*
 * A rim item that, on install, sets the patient's rim skin to its serialized type and plays the
 * patient's reaction.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class GlassesRim : GlassesEnvironment
{
    [SerializeField]
    private GlassRimType _rimType;

    public override void InstallEnvironment(PatientChooiceLense patientToInstall, bool isInstalledTargetEnvironment)
    {
        patientToInstall.SetRimSkin(_rimType);
        patientToInstall.PlayPatientReaction(isInstalledTargetEnvironment);
    }
}
