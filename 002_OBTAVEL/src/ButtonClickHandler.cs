using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
    /// <summary>
    /// Calls OnButtonClick when the Button on the same object is clicked.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public abstract class ButtonClickHandler : MonoBehaviour
    {
        protected void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnButtonClick);
        }

        protected abstract void OnButtonClick();
    }
}
