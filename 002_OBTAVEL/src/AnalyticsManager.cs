using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL
{ 
    /// <summary>
    /// Таким образом мы получаем доступ к логу.  
    /// Просто вызываем AnalyticsManager.LogEvent
    /// </summary>
    public static class AnalyticsManager  
    {
        /// <summary>
        /// Для связки Analycs Manager с другими платформами, таким образом я получаю доступ к логу
        /// и передаю дальше
        /// </summary>
        public static event AnalyticsLog OnLogEvent;

        /// <summary>
        /// Receives the event name and its message text.
        /// </summary>
        public delegate void AnalyticsLog( string _event, string _message );

        /// <summary>
        /// Максимальная длина имени события
        /// </summary>
        private const int event_name_limit = 40;

        /// <summary>
        /// Текущей режим игры, по умолчанию 0 - режим не установлен
        /// </summary>
        public static int game_mode;
                    
        /// <summary>
        /// Runs on first use of the class, so scene changes are logged only once something has
        /// touched AnalyticsManager.
        /// </summary>
        static AnalyticsManager()
        {
            SceneManager.activeSceneChanged += OnActiveSceneChanged;
            // Deferred to the next frame, presumably so handlers can subscribe to OnLogEvent
            // first.
            NextFrameCall.Add(LogStartApplication);
        }
		
        private static void LogStartApplication()
        {
            AnalyticsManager.LogEvent(OBTAVEL.AnalyticsEvents.StartApplication, "");
        }
        /// <summary>
        /// Вызываем лог события
        /// </summary>
        /// <param name="_event">Название события</param>
        /// <param name="_message">Сообщение события</param>
        public static void LogEvent( Enum _event, string _message = "" ) {

            // For Offer_Video_Done with a game mode set, the caller's message is replaced, e.g.
            // game_mode 3 gives "_3".
            if( game_mode > 0 && _event is AnalyticsEvents && Convert.ToInt32( _event ) == (int)AnalyticsEvents.Offer_Video_Done ) {
                _message = "_" + game_mode;
			}
			LogEvent( _event.ToString(), _message );
		}

       /// <summary>
        /// Вызываем лог события
        /// </summary>
        /// <param name="_event">Название события</param>
        /// <param name="_message">Сообщение события</param>
        public static void LogEvent(string _event, string _message = "")
        {
            LogMessage( "LogEvent ( " + _event + ", " + _message + " )" );

            // Events reach subscribers only on mobile platforms; elsewhere they are just logged.
            if( Application.isMobilePlatform && OnLogEvent != null ) {
                OnLogEvent( _event, _message );
            }
        }

        /// <summary>
        /// Событие срабатывает при смене активной сцены
        /// Контроллер анализа нужен для слежеения за уровнями игры
        /// </summary>
        /// <param name="current">Текущая сцена</param>
        /// <param name="next">Следующая сцена</param>
        private static void OnActiveSceneChanged(Scene current, Scene next)
        {
            AnalyticsManager.LogEvent(OBTAVEL.AnalyticsEvents.LogScreen, next.name);
        }
        
        /// <summary>
        /// Вывоз лог сообщения
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="error">Булиновское значение true - ошбика сообщение. false - обычное сообщение</param>
        private static void LogMessage (string message, bool error = false) 
        {
            // Errors are always logged; normal messages only when analytics_manager_debug is
            // enabled.
            message = "AnalyticsManager" + " :: " + message;
            if( error == true ) {
                Debug.LogError(message);
            } else if( OBTAVELSettings.settings.analytics_manager_debug ==  true ) {
                Debug.Log( message );
            }
        }
    }
}
