/*
 * Lazily creates one root object, "ServiceContainer", that survives scene loads and holds an
 * EventSystem, with an overlay canvas under it. Every accessor and factory first runs
 * CheckContainer or CheckCanvas, so either root is rebuilt if it has been destroyed. Services
 * attach components or instantiate prefabs under these roots.
 */
using OBTAVEL.Utility;
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
	public static class ServiceContainer
	{
        private static GameObject container;
        private static RectTransform canvas_container;

        public static GameObject gameObject
        {
            get
            {
                CheckContainer();
                return container;
            }
        }

		public static RectTransform canvas
		{
			get
			{
				ServiceContainer.CheckCanvas();
				return canvas_container;
			}
		}

		public static T AddComponent<T>() where T : MonoBehaviour
		{
            CheckContainer();
            return container.AddComponent<T>();
		}

		public static T AddComponentUI<T>() where T : MonoBehaviour
		{
            CheckCanvas();
            return canvas_container.gameObject.AddComponent<T>();
		}

		public static GameObject Instantiate(GameObject prefab)
		{
            CheckContainer();
			return GameObject.Instantiate<GameObject>(prefab, container.transform, false);
		}

		public static GameObject InstantiateUI(GameObject prefab, bool add_beginning = false)
		{
			ServiceContainer.CheckCanvas();
			GameObject instance = GameObject.Instantiate<GameObject>(prefab, canvas_container, false);
			RectTransform rectTransform = instance.GetComponent<RectTransform>();
			// Copies the prefab's anchoredPosition onto the instance after it is parented to the
			// canvas.
			rectTransform.anchoredPosition = prefab.GetComponent<RectTransform>().anchoredPosition;
			if (add_beginning)
			{
				// The first sibling renders first, so the instance appears behind its siblings on
				// the canvas.
				rectTransform.SetAsFirstSibling();
			}
			return instance;
		}

		private static void CheckContainer()
		{
			if (!container)
			{
				container = new GameObject("ServiceContainer");
				GameObject.DontDestroyOnLoad(container);
                // The child EventSystem and its forced StandaloneInputModule give the canvas UI an
                // event system and an input module.
                GameObject eventSystem = new GameObject("EventSystem", new System.Type[]
				{
					typeof(EventSystem)
                });
                eventSystem.GetComponent<Transform>().SetParent(container.transform, false);
				eventSystem.AddComponent<StandaloneInputModule>().forceModuleActive = true;
			}
		}

		private static void CheckCanvas()
		{
            CheckContainer();
			if (!canvas_container)
			{
				// A sortingOrder of 32767 places this canvas above canvases with a lower order.
				CanvasConstructor.CreateCanvas("ServiceCanvas", RenderMode.ScreenSpaceOverlay, out ServiceContainer.canvas_container).sortingOrder = 32767;
				canvas_container.SetParent(container.transform, false);
			}
		}
	}
}
