/*
 * Shows load progress as text. OnEnable blanks it and subscribes to progress events, and OnDisable
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace OBTAVEL.SceneManagement
{
   [RequireComponent( typeof(Text) )]
   public class LoadingPercent : MonoBehaviour
   {
      Text percent_field;

      void Awake()
      {
         percent_field = GetComponent<Text>();
      }

      void OnEnable()
      {
         percent_field.text = string.Empty;
         SceneLoaderBase.OnLoadProgressChange += UpdatePercent;
      }

      void OnDisable()
      {
         SceneLoaderBase.OnLoadProgressChange -= UpdatePercent;
      }

      void UpdatePercent(float percent)
      {
         // The P1 format multiplies by 100 and keeps one decimal, so 0.456 shows as 45.6 % in the
         // current culture's style.
         percent_field.text = percent.ToString("P1");
      }
   }
}
