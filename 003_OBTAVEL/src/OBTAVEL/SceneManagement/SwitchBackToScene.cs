/*
 * Switches to target_scene when Escape is pressed, listening through KeyListener while the
 * component is enabled. Calling Action directly triggers the same switch.
 */
using OBTAVEL.SceneManagement;
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Miscellaneous/Switch Back To Scene", 100)]
	public class SwitchBackToScene : MonoBehaviour
	{
		[Header("Call change scene on press Escape")]
		public Scenes target_scene;
		
		void OnEnable()	{ KeyListener.AddKey(KeyCode.Escape, ProcessKey); }
		void OnDisable() { KeyListener.OnKeyPressed -= ProcessKey; }
		
		public void ProcessKey(KeyCode key)
		{
			if (key == KeyCode.Escape)
				Action();
		}
		
		public void Action()
		{
			SceneLoader.SwitchToScene(target_scene);
		}
	}
}
