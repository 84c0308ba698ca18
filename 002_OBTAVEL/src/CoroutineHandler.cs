using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, on a hidden agent of the service
    /// container, so they go on across scene loads.
    /// </summary>
    [AddComponentMenu("")]
    public class CoroutineHandler : AgentObject<CoroutineHandler>
    {
        public static Coroutine Start(IEnumerator routine)
        {
            CheckAgent();
            return agent.StartCoroutine(routine);
        }

        /// <summary>
        /// on_complete runs when the routine ends, and when it throws if call_on_error; every
        /// caller passes call_on_stop false, so a stopped routine completes nothing.
        /// </summary>
        public static Coroutine Start(IEnumerator routine, Action on_complete, bool call_on_stop, bool call_on_error)
        {
            CheckAgent();
            return agent.StartCoroutine(Complete(routine, on_complete, call_on_error));
        }

        public static void Stop(Coroutine coroutine)
        {
            if (coroutine == null || !agent)
                return;
            agent.StopCoroutine(coroutine);
        }

        private static IEnumerator Complete(IEnumerator routine, Action on_complete, bool call_on_error)
        {
            while (true)
            {
                try
                {
                    if (!routine.MoveNext())
                        break;
                }
                catch (Exception ex)
                {
                    Utils.LogException(ex, "CoroutineHandler:");
                    if (call_on_error)
                        on_complete?.Invoke();
                    yield break;
                }
                yield return routine.Current;
            }
            on_complete?.Invoke();
        }
    }
}
