/*
 * Fills an Image in proportion to scene load progress. OnEnable resets the fill to zero and
 * subscribes, and OnDisable unsubscribes, so only enabled indicators update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL.SceneManagement
{
   [RequireComponent( typeof(Image) )]
   public class LoadingIndicator : MonoBehaviour
   {
      Image indicator;

      void Awake()
      {
         indicator = GetComponent<Image>();
      }

      void UpdateIndicator( float progress )
      {
         // Image.fillAmount is clamped to 0–1, so progress outside that range shows as empty or
         // full.
         indicator.fillAmount = progress;
      }

      void OnEnable()
      {
         UpdateIndicator( 0f );
         SceneLoaderBase.OnLoadProgressChange += UpdateIndicator;
      }

      void OnDisable()
      {
         SceneLoaderBase.OnLoadProgressChange -= UpdateIndicator;
      }
   }
}
