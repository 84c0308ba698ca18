/*
 * Each Step call plays one of two step clips in turn at volume 0.7, unless stopSteps is set.
 */
using OBTAVEL;
using UnityEngine;
using static OBTAVEL.AudioController;

public class PeppasLiftController : MonoBehaviour
{
    private bool stepInverse = false;
    [HideInInspector]
    public bool stopSteps = false;

    public void Step()
    {
        if(stopSteps)
            return;
        // The flag flips before it is checked, so the first call plays the first clip name and the
        // next call plays the second.
        stepInverse = !stepInverse;
        if (stepInverse)
        {
            PlaySound("Г_Шаг1", StreamGroup.FX, 0.7f);
        }
        else
        {
            PlaySound("Г_Шаг2", StreamGroup.FX, 0.7f);
        }
    }
}
