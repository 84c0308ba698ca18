using System;
using System.Collections;
using System.Collections.Generic;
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
        private static readonly Dictionary<Coroutine, Action> complete_on_stop = new Dictionary<Coroutine, Action>();

        public static Coroutine Start(IEnumerator routine)
        {
            CheckAgent();
            return agent.StartCoroutine(routine);
        }

        /// <summary>
        /// on_complete runs when the routine ends; also when it is stopped if call_on_stop, and
        /// when it throws if call_on_error.
        /// </summary>
        public static Coroutine Start(IEnumerator routine, Action on_complete, bool call_on_stop, bool call_on_error)
        {
            CheckAgent();
            Coroutine coroutine = null;
            bool finished = false;
            coroutine = agent.StartCoroutine(Complete(routine, () => {
                finished = true;
                if (coroutine != null)
                    complete_on_stop.Remove(coroutine);
                on_complete?.Invoke();
            }, call_on_error));
            if (call_on_stop && coroutine != null && !finished)
                complete_on_stop[coroutine] = on_complete;
            return coroutine;
        }

        public static void Stop(Coroutine coroutine)
        {
            if (coroutine == null || !agent)
                return;
            agent.StopCoroutine(coroutine);
            Action on_stop;
            if (complete_on_stop.TryGetValue(coroutine, out on_stop))
            {
                complete_on_stop.Remove(coroutine);
                on_stop?.Invoke();
            }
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
                        on_complete();
                    yield break;
                }
                yield return routine.Current;
            }
            on_complete();
        }
    }
}
