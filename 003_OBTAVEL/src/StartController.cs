/*
 * Static hook marked with AwakeStatic(false). It reports itself done and seeds the buffer with
 * IsFirstRunning true and CariedPatientsCount 0.
 */
using OBTAVEL;
using UnityEngine;

public class StartController : MonoBehaviour
{
    [AwakeStatic(false)]
    private static void FirstRunning()
    {
        AwakeStatic.Done(typeof(StartController));
        BufferManager.SetVar(BufferManagerVars.IsFirstRunning, true);
        BufferManager.SetVar(BufferManagerVars.CariedPatientsCount, 0);
    }
}
