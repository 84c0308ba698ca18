using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace OBTAVEL
{
    /// <summary>
    /// Base class for creating services based on MonoBehaviour
    /// Uses the Singleton pattern
    /// Calls ServiceContainer.AddComponent() in the event of a missing agent, when accessing the service
    /// 
    /// Базовый класс для создания служб на основе MonoBehaviour
    /// Использует паттерн Синглтон
    /// Вызывает ServiceContainer.AddComponent() в случае отсутствующего агента, при обращении к сервису
    /// </summary>
    /// <typeparam name="T">Тип службы</typeparam>
    public abstract class AgentObject<T> : MonoBehaviour where T : AgentObject<T>
        {
            /// <summary>
            /// Work agent object
            /// Рабочий агент
            /// </summary>
            protected static T agent;

            /// <summary>
            /// Checking for an existing agent at another scene
            /// Проверка на существующего агента на другой сцене
            /// </summary>
            protected void Awake()
            {
                // The first instance to wake becomes the agent; any later one removes only its
                // component, not its GameObject.
                if( agent == null ) {
                    agent = (T)this;
                } else {
                    // Resolves to the static Destroy override below, which refuses to destroy the
                    // service container GameObject.
                    Destroy( this );
                }
            }

            /// <summary>
            /// Deletion protection in case the deleted object was used as a
            /// Защита на случай удаления в качестве пагента удаленного объекта
            /// </summary>
            protected void OnDestroy()
            {
                // Only clears the static when the agent itself is destroyed, so a removed
                // duplicate never clears it.
                if( agent == this ) {
                    agent = null;
                }
            }

            /// <summary>
            /// Automatic investigation of the existence of the service
            /// Проверка на наличие сервиса
            /// </summary>
            protected static void CheckAgent()
            {
                if( agent == null ) {
                    // Only adds a component; agent is then expected to be set by that component's
                    // Awake.
                    ServiceContainer.AddComponent<T>();
                }
            }

            /// <summary>
            /// Returns false, after logging, only when no agent exists and the Resources prefab
            /// cannot be loaded; the agent is expected to be set from the instantiated prefab's
            /// Awake.
            /// </summary>
            protected static bool CheckAgent (string prefab_path)
            {
                if( agent == null ) {
                    GameObject service_container_prefab = Resources.Load<GameObject> (prefab_path);
			        if (service_container_prefab != null) {
                        ServiceContainer.Instantiate (service_container_prefab);
			        } else {
				        Debug.LogError ( typeof(T) + ": Prefab not found to path " + prefab_path );
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Создает агента из префаба используемого для отображения пользовательского интерфейса
            /// </summary>
            /// <param name="prefab_path">Путь к префабу</param>
            /// <param name="add_beginning">В начало/конец очереди добавлять пользовательские интерфейсы</param>
            protected static bool CheckUIAgent( string prefab_path, bool add_beginning = false ) {
                // Like CheckAgent(prefab_path), but the prefab is placed through the container's
                // UI path; add_beginning is forwarded as is.
                if( agent == null ) {
                    GameObject service_container_prefab = Resources.Load<GameObject>( prefab_path );
                    if( service_container_prefab != null ) {
                        ServiceContainer.InstantiateUI( service_container_prefab, add_beginning );
                    } else {
                        Debug.LogError( typeof(T) + ": Prefab not found to path " + prefab_path );
                        return false;
                    }
                }
                return true;
            }

            #region Static Methods & Casting

            /// <summary>
            /// Отменяет старую логику разрушения объекта
            /// </summary>
            /// <param name="obj">Уничтожаемый объект</param>
            new public static void Destroy( UnityEngine.Object obj ) {
                Destroy( obj, 0 );
            }

            /// <summary>
            /// Отменяет старую логику разрушения объекта
            /// </summary>
            /// <param name="obj">Уничтожаемый объект</param>
            /// <param name="delay">Задержка</param>
            new public static void Destroy (UnityEngine.Object obj, float delay) {
                // Refuses only the container GameObject itself; components on it, and other
                // objects, are destroyed with the given delay.
                if( obj is GameObject && obj == ServiceContainer.gameObject ) {
                    Debug.LogError("It is impossible to destroy a service container!");
                } else {
                    UnityEngine.Object.Destroy(obj, delay);
                }
            }

            /// <summary>
            /// Проверяет ссылку на агента без учета состояния объекта Unity
            /// </summary>
            /// <param name="agent">Агент для сравнения с null</param>
            /// <returns>true if not null</returns>
            public static implicit operator bool (AgentObject<T> agent) {
                // Checks the C# reference only, so an agent whose Unity object was destroyed but
                // whose reference is still held still counts as true.
                return (object)agent != null;
            }
            #endregion
        }
    }
