/*
 * Base for a camera defect the player fixes with a control: set up, check and toggle the control,
 * show a hint, raise OnIssueFixed.
 */
using System;
using UnityEngine;

public abstract class CyberneticViewIssue : MonoBehaviour
{
    public Action OnIssueFixed;

    public abstract void InitializeIssue();
    public abstract bool IsIssueFixed();
    public abstract void SetIssueEnable(bool enableState);
    public abstract void ShowHelper();
    public abstract void HideHelper();
}
