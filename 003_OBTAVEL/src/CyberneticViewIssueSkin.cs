/*
 * Base for serializable defect presets that report whether they are defect-free and can clear
 * their defect.
 */
using System;
[Serializable]
public abstract class CyberneticViewIssueSkin
{ 
    public abstract bool IsSkinWithoutIssue();
    public abstract void DisableSkinsIssue();
}
