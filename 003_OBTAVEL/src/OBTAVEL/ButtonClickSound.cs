/*
 * On pointer click, plays the click sound from OBTAVELSettings and a vibration of 20. Play is
 * static, so other code can give the same feedback without this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
   [DisallowMultipleComponent]
   [AddComponentMenu("Audio/Click Sound", 100)]
   public class ButtonClickSound : MonoBehaviour, IPointerClickHandler
   {
      void IPointerClickHandler.OnPointerClick( PointerEventData eventData )
      {
         Play();
      }

      public static void Play()
      {
         OBTAVEL.Audio.AudioControllerBase.Play( OBTAVELSettings.settings.click_btn_sound ).IgnorePause(true).Start();
         OBTAVEL.Vibration.Vibrate( 20 );
      }
   }
}
