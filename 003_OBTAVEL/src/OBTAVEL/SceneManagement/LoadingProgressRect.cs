/*
 * Grows a RectTransform with scene load progress by moving its right anchor. It resets to zero on
 * enable and subscribes until disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace OBTAVEL.SceneManagement
{
   [RequireComponent( typeof(RectTransform) )]
   public class LoadingProgressRect : MonoBehaviour
   {
      /// <summary>
      /// This field hides the inherited transform property, so inside this class transform means
      /// the RectTransform fetched in Awake.
      /// </summary>
      RectTransform transform;

      void Awake()
      {
         transform = GetComponent<RectTransform>();
      }

      void OnEnable()
      {
         OnLoadProgressChange(0f);
         SceneLoaderBase.OnLoadProgressChange += OnLoadProgressChange;
      }

      void OnDisable()
      {
         SceneLoaderBase.OnLoadProgressChange -= OnLoadProgressChange;
      }

      void OnLoadProgressChange( float percent )
      {
         // Only anchorMax.x follows progress. With anchorMin.x at 0, a progress of 0.25 spans the
         // left quarter of the parent.
         transform.anchorMax = new Vector2( percent, 1f );
      }
   }
}
