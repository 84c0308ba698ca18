/*
 * On click, sets pause to the fixed value of pause, so an instance either only pauses or only
 * resumes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
    [DisallowMultipleComponent]
    [AddComponentMenu("UI/OBTAVEL/Pause Button")]
    public class PauseButton : ButtonClickHandler
    {
        public bool pause;
        protected override void OnButtonClick()
        {
            PauseManager.SetPause(pause);
        }
    }
}
