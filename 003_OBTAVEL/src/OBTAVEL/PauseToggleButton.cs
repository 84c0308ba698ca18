/*
 * On click, flips the current pause state through PauseManager, whichever state it is in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
    [DisallowMultipleComponent]
    [AddComponentMenu("UI/OBTAVEL/Pause Toggle Button")]
    public class PauseToggleButton : ButtonClickHandler
    {
        protected override void OnButtonClick()
        {
            PauseManager.TogglePause();
        }
    }
}
