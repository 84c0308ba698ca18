using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Calls an action after a delay in seconds (scaled time): on the hidden service agent, or on
    /// an owner, with which the call dies.
    /// </summary>
    public static class DelayedCallHandler
    {
        public static void DelayedCall(Action action, float delay)
        {
            CoroutineHandler.Start(Wait(action, delay));
        }

        public static void Invoke(MonoBehaviour owner, Action action, float delay)
        {
            owner.StartCoroutine(Wait(action, delay));
        }

        private static IEnumerator Wait(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }
    }
}
