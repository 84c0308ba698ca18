/*
 * Installing this environment switches the patient to the cyber lens, then plays the patient's
 * reaction.
 */
using UnityEngine;

public class CyberneticEye : GlassesEnvironment
{
    public override void InstallEnvironment(PatientChooiceLense patientToInstall, bool isInstalledTargetEnvironment)
    {
        patientToInstall.SetCyberLens();
        patientToInstall.PlayPatientReaction(isInstalledTargetEnvironment);
    }
}
