using UnityEngine;
using System;
using OBTAVEL;

namespace OBTAVEL
{
    /// <summary>
    /// Это тот же класс, только обработка событий, происходит... По другому.
    /// Бывает нужно что-то закончить или сохранить,
    /// в какой-то момент, когда игра прикрывается или еще какие-то события, 
    /// в такой момент мы можем подключить сюда адаптер и сделать то, что нужно.
    /// Система может закрыть приложение, например из-за проблем с памятью,
    /// желательно, чтобы состояние было сохранено, чтобы потом загрузить.
    /// </summary>
    [AddComponentMenu( "" )]
    public class ApplicationEventAgent : AgentObject<ApplicationEventAgent>
    {
		// Вызывается в случае постановки приложения в на паузу
        private static Action<bool> applicationPause;
		// Вызывается в случае вывода приложения из паузы
        private static Action<bool> applicationFocus;
		// Вызывается перед закрытием приложения
        private static Action applicationQuit;

		// Вызывается в случае постановки приложения в на паузу
		public static event Action<bool> OnPause {
			// The first subscription creates the agent, so the Unity callbacks below have an
			// object to receive them.
			add {
				CheckAgent ();
				applicationPause += value;
			}
			remove {
				applicationPause -= value;
			}
		}

		// Вызывается в случае вывода приложения из паузы
		public static event Action<bool> OnFocus {
			add {
				CheckAgent ();
				applicationFocus += value;
			}
			remove {
				applicationFocus -= value;
			}
		}

		// Вызывается перед закрытием приложения
		public static event Action OnQuit {
			add {
				CheckAgent ();
				applicationQuit += value;
			}
			remove {
				applicationQuit -= value;
			}
		}

        /// <summary>
        /// Проверка на существующего агента на сцене
        /// </summary>
        protected new static void CheckAgent()
        {
            // не создает объекта в редакторе
            if( Application.isEditor == false || Application.isPlaying == true )
                AgentObject<ApplicationEventAgent>.CheckAgent();
        }

		/// <summary>
		/// Вызывается, когда приложение приостановлено.
		/// </summary>
		/// <param name="pause">Если установлено в <c>true</c> pause.</param>
		void OnApplicationPause (bool pause)
		{
			// pause is true when the app is suspended and false when it resumes.
			if (applicationPause != null) {
				applicationPause (pause);
			}
		}

		/// <summary>
		/// Вызывается, когда приложние получает или теряет фокус.
		/// </summary>
		/// <param name="focus">Если установлено <c>true</c>, то приложение получает фокус.</param>
		void OnApplicationFocus (bool focus)
		{
			if (applicationFocus != null) {
				applicationFocus (focus);
			}
		}

		/// <summary>
		/// Вызывается перед закрытием приложения.
		/// </summary>
		void OnApplicationQuit ()
		{
			if (applicationQuit != null) {
				applicationQuit ();
			}
			// Prefs are saved after the quit handlers, so values they write are persisted too.
			PlayerPrefs.Save();
		}
	}
}
