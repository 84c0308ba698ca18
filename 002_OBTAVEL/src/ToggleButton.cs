using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
    /// <summary>
    /// Calls OnValueChanged when the Toggle on the same object changes.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public abstract class ToggleButton : MonoBehaviour
    {
        private Toggle toggle;

        protected virtual void Awake()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnValueChanged);
        }

        /// <summary>
        /// Sets the toggle; OnValueChanged follows when the value changes.
        /// </summary>
        protected void SetToggle(bool value)
        {
            toggle.isOn = value;
        }

        protected abstract void OnValueChanged(bool value);
    }
}
