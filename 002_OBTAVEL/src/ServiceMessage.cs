using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
    /// <summary>
    /// Сервис для отображения всплывающих информационных сообщений в любом месте программы
    /// </summary>
    public abstract class ServiceMessage : AgentObject<ServiceMessage>
    {
        /// <summary>
        /// Resources path of the message prefab.
        /// </summary>
        protected const string prefab_path = "ServiceMessage";

        /// <summary>
        /// Объект с сообщением
        /// </summary>
        [SerializeField]
        protected Text message;

        /// <summary>
        /// true если префаб пустой 
        /// false если префаб не пустой
        /// </summary>
        private bool is_empty_prefab;

        /// <summary>
        /// Вывод сообщения на экран
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="duration">Время в секундах на которое будет показано сообщение,
        /// если параметр не будет установлен или будет равен нулю сообщение будет скрыто принудительно</param>
        /// <returns>Экземпляр класса ServiceMessage</returns>
        public static ServiceMessage Show( string message, float duration = 0f )
        {
            // When the prefab loads, the agent is reused and any pending hide is cancelled before
            // a new timer is set.
            if( CheckUIAgent( prefab_path ) ) {
			    agent.gameObject.SetActive( true );
			    agent.message.text = message;
			    agent.CancelInvoke();
			    if( duration > 0 ) {
                    agent.HideDelay(duration);
                }
                return agent;
            }
            // Without a prefab, a bare component is added and flagged empty, so later calls become
            // no-ops instead of touching a missing Text.
            CheckAgent();
            agent.is_empty_prefab = true;
            return agent;
		}

        /// <summary>
        /// Скрытие сообщения с задержкой
        /// </summary>
        /// <param name="delay">Промежуток ожидания перед скрытием сообщения в секундах</param>
        public static void Hide( float delay = 0f )
        {
            // Does nothing if no message was ever shown or the agent has no prefab.
            if( agent && agent.is_empty_prefab == false ) {
                if( delay > 0 ) {
                    agent.HideDelay(delay);
                }
                else {
                    agent.HideMessage();
                }
            }
        }

        /// <summary>
        /// Таймер, после которого сообщение будет скрыто
        /// </summary>
        /// <param name="delay">Время в секундах</param>
        protected void HideDelay( float delay )
        {
           // The name must match HideMessage, since Invoke finds it by string.
           Invoke( "HideMessage", delay );
        }

        /// <summary>
        /// Скрытие сообщения
        /// </summary>
        public void HideMessage()
        {
            gameObject.SetActive( false );
        }

        /// <summary>
        /// Установка позиции сообщения
        /// </summary>
        /// <param name="anchor">Позиция</param>
        public ServiceMessage SetPosition(TextAnchor anchor)
        {
            if( is_empty_prefab == true ) {
                return this;
            }

            // TextAnchor runs row by row, upper to lower; column = value % 3, row = value / 3. For
            // example, MiddleRight (5) gives pivot (1, 0.5).
            Vector2 pivot = new Vector2((int)anchor % 3 * 0.5f, 1f - (int)anchor / 3 * 0.5f);
            
            RectTransform tran = GetComponent<RectTransform>();
            tran.pivot = pivot;
            tran.anchorMax = pivot;
            tran.anchorMin = pivot;
            return this;
        }

        /// <summary>
        /// Установка выравнивания текста
        /// </summary>
        /// <param name="anchor">Выравнивание</param>
        public ServiceMessage SetAlligment(TextAnchor anchor)
        {
            if( is_empty_prefab == false ) {
                message.alignment = anchor;
            }
            return this;
        }

        /// <summary>
        /// Установка текста сообщения
        /// </summary>
        /// <param name="message">Сообщение</param>
        public ServiceMessage SetMessage( string message )
        {
            if( is_empty_prefab == false ) {
                this.message.text = message;
            }
            return this;
        }
    }
}
