/*
 * Keeps one agent holding a CanvasGroup overlay. FadeScreen tweens its alpha in a coroutine and
 * SetAlpha sets it at once; each stops any fade in progress, so only the latest applies. The
 * static receivers list outlives the agent, and Notify passes every settled alpha to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBTAVEL.PromoModules;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
    /// <summary>
    /// The full-screen overlay of the service canvas that scene transitions fade in a colour,
    /// with a loading percentage; the registered receivers are told each alpha a fade ends on.
    /// </summary>
    public class ServiceFade : AgentObject<ServiceFade>
    {
        private static readonly List<IFadeReceiver> receivers = new List<IFadeReceiver>();

        private CanvasGroup group;
        private Image overlay;
        private GameObject loading_ui;
        private Coroutine fading;

        protected new void Awake()
        {
            base.Awake();
            RectTransform root = new CanvasConstructor("ServiceFade").baseTran;
            group = root.gameObject.AddComponent<CanvasGroup>();
            // Starts transparent so the overlay hides nothing until the first fade.
            group.alpha = 0f;
            overlay = root.gameObject.AddComponent<Image>();
            loading_ui = CanvasConstructor.AddText(root, Vector2.zero, new Vector2(1f, 0.1f)).gameObject;
            loading_ui.AddComponent<LoadingPercent>();
            loading_ui.SetActive(false);
        }

        public static void FadeScreen(float alpha, float duration, Action onComplete = null, Color? color = null)
        {
            CheckAgent();
            // Without a colour the overlay keeps the last one set.
            if (color.HasValue)
            {
                agent.overlay.color = color.Value;
            }
            if (agent.fading != null)
            {
                // The stopped fade's onComplete and notification never run; only the new fade
                // reports.
                agent.StopCoroutine(agent.fading);
            }
            agent.fading = agent.StartCoroutine(agent.group.FadeAction(alpha, duration, () => {
                // Cleared before the callbacks, so a fade they start keeps its own handle.
                agent.fading = null;
                Notify(alpha);
                onComplete?.Invoke();
            }, false));
        }

        public static void SetAlpha(float alpha)
        {
            CheckAgent();
            if (agent.fading != null)
            {
                agent.StopCoroutine(agent.fading);
                agent.fading = null;
            }
            // Clamped, e.g. 1.5 becomes 1, and receivers get the clamped value.
            agent.group.alpha = Mathf.Clamp01(alpha);
            Notify(agent.group.alpha);
        }

        public static void ShowLoadingUI()
        {
            CheckAgent();
            agent.loading_ui.SetActive(true);
        }

        public static void HideLoadingUI()
        {
            CheckAgent();
            agent.loading_ui.SetActive(false);
        }

        public static void AddReceiver(IFadeReceiver receiver)
        {
            // Duplicates are ignored, so a receiver is told once per alpha.
            if (!receivers.Contains(receiver))
            {
                receivers.Add(receiver);
            }
        }

        public static T FindReceiver<T>() where T : class, IFadeReceiver
        {
            return receivers.OfType<T>().FirstOrDefault();
        }

        private static void Notify(float alpha)
        {
            // A snapshot, with each call guarded, so a receiver may register others and one that
            // throws stops none of the rest.
            foreach (IFadeReceiver receiver in receivers.ToArray())
            {
                try
                {
                    receiver.OnFade(alpha);
                }
                catch (Exception ex)
                {
                    Utils.LogException(ex, "ServiceFade:");
                }
            }
        }
    }
}
