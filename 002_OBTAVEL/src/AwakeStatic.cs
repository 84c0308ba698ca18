using System;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Класс выбрасывает исключение, если в настройках отключена статическая инициализация Awake-методов
    /// </summary>
    public static class AwakeStatic
    {
        /// <summary>
        /// Обязательно должен вызываться при в начале статического метода Awake в классе
        /// </summary>
        public static void Done(Type target)
        {
            #if UNITY_EDITOR == false
            if( OBTAVELSettings.settings.static_awake_initialization == false ) {
                // Так как в обычном режиме статический метод не вызывается,
                // выходом из исключительного случая в данном остается это:
                throw new SkipAwakeStatic();
            }
            #endif
        }

        // Исключение которое выбрасывается в случае, когда отключен вызов Awake-методов у библиотечных классов
        internal class SkipAwakeStatic : Exception
        {
            /// <summary>
            /// Stack trace is empty
            /// </summary>
            public override string StackTrace
            {
                get { return string.Empty; }
            }
            
            /// <summary>
            /// Source is empty
            /// </summary>
            public override string Source
            {
                get { return string.Empty; }
                set { }
            }
            
            /// <summary>
            /// Help is empty
            /// </summary>
            public override string HelpLink
            {
                get { return string.Empty; }
                set { }
            }
            
            /// <summary>
            /// Return message error as by settings
            /// </summary>
            public override string Message
            {
                get {
                    return "by OBTAVEL Settings.";
                }
            }
        }
    }
}
