/*
 * On click, passes the name of the chosen Scenes member to SceneLoaderBase as the target scene.
 * Renaming an enum member changes the scene name that gets sent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace OBTAVEL.SceneManagement
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Miscellaneous/Go To Scene Button")]
    public class GoToSceneButton : PointerClickBase
    {
        public Scenes target;

        public override void Click( PointerEventData eventData = null )
        {
            SceneLoaderBase.SwitchToScene( target.ToString() );
        }
    }
}
