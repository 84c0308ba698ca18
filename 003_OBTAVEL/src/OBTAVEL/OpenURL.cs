/*
 * On click, opens whatever string is in URL through Application.OpenURL. The field is public, so
 * each instance sets its own link in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
   [DisallowMultipleComponent]
   [AddComponentMenu("UI/OBTAVEL/Open URL Button")]
   public class OpenURL : PointerClickBase
   {
      public string URL = "http://www.developer.example/";

      public override void Click( PointerEventData eventData = null )
      {
         Application.OpenURL( URL );
      }
   }
}
