using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace OBTAVEL
{
    /// <summary>
    /// A UI element that acts on a pointer click through Click.
    /// </summary>
    public abstract class PointerClickBase : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Makes the element's graphic catch the pointer.
        /// </summary>
        protected void Awake()
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                graphic.raycastTarget = true;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Click(eventData);
        }

        public abstract void Click(PointerEventData eventData = null);
    }
}
