using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using OBTAVEL.SceneManagement;

namespace OBTAVEL
{
    /// <summary>
    /// Отсылка событий на задних кнопках Android
    /// </summary>
    [AddComponentMenu("")]
    public class KeyListener : AgentObject<KeyListener>
    {
        /// <summary>
        /// Escape is watched by default, which is the Android back button.
        /// </summary>
        private static List<KeyCode> keys_to_check = new List<KeyCode>() { KeyCode.Escape };
        private static event Action<KeyCode> on_key_pressed;

		/// <summary>
		/// Добавляет подписчик на кнопку (KeyCode)
		/// </summary>
		public static event Action<KeyCode> OnKeyPressed {
			add {
				CheckAgent();
				on_key_pressed += value;
				// The component only polls while it has subscribers.
				if (agent)
					agent.enabled = true;
			}
			remove {
				on_key_pressed -= value;
				if (on_key_pressed == null && agent)
					agent.enabled = false;
			}
		}

        /// <summary>
        /// Добавляет подписчик на кнопку (KeyCode)
        /// </summary>
        /// <param name="key">Целевая кнопка</param>
        /// <param name="on_pressed">Вызываемый метод при нажатии</param>
        public static void AddKey( KeyCode key, Action<KeyCode> on_pressed = null ) {
            // Re-enables polling when the key list was empty but handlers exist.
            if( keys_to_check.Count == 0 && agent ) {
                if( on_pressed != null || on_key_pressed != null ) {
                    agent.enabled = true;
                }
            }
            if( keys_to_check.Contains( key ) == false ) {
                keys_to_check.Add( key );
            }
            if( on_pressed != null ) {
                OnKeyPressed += on_pressed;
            }
        }

        /// <summary>
        /// Удаляет кнопку
        /// </summary>
        /// <param name="key">Целевая кнопка</param>
        public static void RemoveKey( KeyCode key ) {
            keys_to_check.Remove( key );
            if( keys_to_check.Count == 0 && agent ) {
                agent.enabled = false;
            }
        }

		/// <summary>
		/// Проверка на существующего агента на другой сцене
		/// </summary>
		protected new void Awake()
        {
            // Stays disabled until the first subscriber, so Update is skipped.
            base.Awake();
            // отключение компонента, если нет активных подписчиков
            if( on_key_pressed == null ) {
				enabled = false;
			}
		}
	
		// Update is called once per frame
		protected void Update () {
            // Keys pressed during scene loading are ignored.
            if( SceneLoaderBase.IsLoadingLevel() ) {
                return;
            }
			for( int i=0; i < keys_to_check.Count; i++ ) {
				if( Input.GetKeyDown( keys_to_check[i] ) ) {
					// Read each time, since a handler may unsubscribe the last one.
					on_key_pressed?.Invoke( keys_to_check[i] );
				}
			}
		}
	}
}
