using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace OBTAVEL
{
    /// <summary>
    /// Инструмент создающий интерфейсы в рантайме
    /// </summary>
    public class CanvasConstructor
    {
		// объект Canvas на кодторый ставятся интрерфейсы
		public GameObject baseObject;

		// трансформ канвы
		public RectTransform baseTran;

        /// <summary>
        /// Создание канвы
        /// </summary>
        /// <param name="nameObj">Имя канвы</param>
        public CanvasConstructor(string nameObj)
        {
            // Attaches under ServiceContainer.canvas and stretches to fill it: anchors span 0..1
            // and sizeDelta is zero.
            this.baseObject = AddObject(nameObj, ServiceContainer.canvas, out baseTran);
			baseTran.sizeDelta = Vector2.zero;
			baseTran.anchorMin = Vector2.zero;
			baseTran.anchorMax = Vector2.one;
		}

        /// <summary>
        /// Создание канвы
        /// </summary>
        /// <param name="nameObj">Имя канвы</param>
        /// <param name="canvasRect">Родительская канва</param>
        public CanvasConstructor(string nameObj, RectTransform canvasRect)
        {
            this.baseObject = AddObject(nameObj, canvasRect, out baseTran);
			baseTran.sizeDelta = Vector2.zero;
			baseTran.anchorMin = Vector2.zero;
			baseTran.anchorMax = Vector2.one;
		}

        /// <summary>
        /// Создание пользовательской канвы
        /// </summary>
        /// <param name="nameObj">Имя канвы</param>
        /// <param name="renderMode">Режим рендеринга: screenspaceoverlay, screenspacecamera или worldspace</param>
        public static Canvas CreateCanvas(string nameObj, RenderMode renderMode, out RectTransform rectTransform)
        {
            // Creates a root canvas with no parent; the caller positions it.
            GameObject newCanvas = new GameObject(nameObj);
            rectTransform = newCanvas.AddComponent<RectTransform>();
            Canvas canvas = newCanvas.AddComponent<Canvas>();
            canvas.renderMode = renderMode;
            //Устонавливает на канву вывод интерфейс при смене динамического размера
            //анвы, не растягивает интерфейс а создает увеличенто или уменьшенный
            //размер этого самого интерфейса
            CanvasScaler canvasScaler = newCanvas.AddComponent<CanvasScaler>();
            // With Expand, the reference resolution stays fully visible, so UI scales rather than
            // stretches.
            canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            //укзазание параметров canvasScaler
            canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            newCanvas.AddComponent<GraphicRaycaster>();
            return canvas;
        }

        /// <summary>
        /// Добавляет разметку по-умолчанию в определенном направлении
        /// Horizontal
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static RectTransform AddHorizontal(RectTransform parent)
        {
			RectTransform rectTran;
			// Layout defaults: 7 units between children and 3 units of padding on every side.
			HorizontalLayoutGroup hlg = AddObject ("Horizontal", parent, out rectTran).AddComponent<HorizontalLayoutGroup> ();
			hlg.spacing = 7f;
			hlg.padding = new RectOffset (3, 3, 3, 3);
			return rectTran;
		}

        /// <summary>
        /// Добавляет разметку по-умолчанию в определенном направлении
        /// Vertical
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static RectTransform AddVertical( RectTransform parent )
        {
            RectTransform rectTran;
            VerticalLayoutGroup vlg = AddObject( "Vertical", parent, out rectTran ).AddComponent<VerticalLayoutGroup>();
            vlg.spacing = 7f;
			vlg.padding = new RectOffset (3, 3, 3, 3);
			return rectTran;
		}

        /// <summary>
        /// Устойчивый метод добавления интерфейса
        /// </summary>
        /// <param name="name">Название</param>
        /// <param name="parent">Родитель</param>
        /// <param name="rectTran">Трансформ нового контейнерa</param>
        /// <returns></returns>
        public static GameObject AddObject( string name, RectTransform parent, out RectTransform rectTran )
        {
            GameObject obj = new GameObject(name);
            rectTran = obj.AddComponent<RectTransform>();
            // worldPositionStays is false, so the new object takes its local layout from the
            // parent rather than keeping a world position.
            rectTran.SetParent( parent, false );
            return obj;
        }

        /// <summary>
        /// Добавляет интерфейс с текстом в соответсвии с указными параметрами
        /// </summary>
        /// <param name="parent">Родитель</param>
        /// <param name="height">Высота текста</param>
        /// <returns></returns>
        public static Text AddText( RectTransform parent, Vector2 anchorMin, Vector2 anchorMax, float height = 0 )
        {
            RectTransform rectTran;
            GameObject obj = AddObject( "Text", parent, out rectTran );
            // height 0 with stretched anchors fills the parent exactly.
            rectTran.sizeDelta = new Vector2( 0, height );
			rectTran.anchorMin = anchorMin;
			rectTran.anchorMax = anchorMax;
			Text text = obj.AddComponent<Text>();
            // Uses Unity's built-in Arial so no font asset is required.
            Font ArialFont = (Font)Resources.GetBuiltinResource( typeof( Font ), "Arial.ttf" );
            //Задаем встроенный шрифт
            text.font = ArialFont;
            //Задаем размер если не получается вписать без растяжения
            text.resizeTextForBestFit = true;
            //задаем цвет
            text.color = Color.black;
            //задаем выравнивение
            text.alignment = TextAnchor.MiddleCenter;
            return text;
        }

        /// <summary>
        /// Добавляет кнопку вначало разметки той, которая есть
        /// </summary>
        /// <param name="parent">Родитель, контейнер, в котором есть разметка</param>
        /// <param name="label">Текст на кнопке</param>
        /// <param name="onClick">Метод</param>
        /// <returns>Кнопка</returns>
        public static Button AddButton( RectTransform parent, string label, UnityAction onClick )
		{
			RectTransform rectTran;
			GameObject obj = AddObject ("Button", parent, out rectTran);

			// Надо включить для кнопки Image, так как в нем Target Graphics
			// Зацепом за кнопку является раскрас, добавляем раскрас
			// с цветом в формате rgba
			Image image = obj.AddComponent<Image> ();
			// Image gives the Button a target graphic; this white fill is about 69% opaque (175 of
			// 255).
			image.color = new Color32 (255, 255, 255, 175);

            // Добавляем кнопку, которая будет работать в рантайме
            Button button = obj.AddComponent<Button> ();

			// Добавление текста для кнопки
			Text text = AddText (rectTran, Vector2.zero, Vector2.one);
			text.text = label;
			
            // Подписываем обработчик нажатия
            button.onClick.AddListener(onClick);
			return button;
		}

        /// <summary>
        /// Добавляет переключатель
        /// </summary>
        /// <param name="parent">Родитель</param>
        /// <param name="label">Текст</param>
        /// <param name="isOn">Значение</param>
        /// <param name="onChange">Действие при срабатывании переключателя</param>
        /// <returns></returns>
        public static Toggle AddToggle( RectTransform parent, string label, bool isOn, System.Action<ChangeToggle,bool> onChange )
		{
			RectTransform rectTran;
			GameObject obj = AddObject ("Toggle", parent, out rectTran);

			// Добавление переключателя
			Toggle toggle = obj.AddComponent<Toggle> ();
			// Transition is disabled because ChangeToggle redraws the flag itself.
			toggle.toggleTransition = Toggle.ToggleTransition.None;

			RectTransform flagRectTran;
			GameObject flag = AddObject ("Flag", rectTran, out flagRectTran);
			flagRectTran.sizeDelta = Vector2.zero;

			// Flag fills the toggle, then ChangeToggle moves it into the left or right half.
			ChangeToggle ct = new ChangeToggle() {
				background = flag.AddComponent<Image> (),
				label = AddText (rectTran, Vector2.zero, Vector2.one)
			};
			toggle.targetGraphic = ct.background;
			ct.label.text = label;
			toggle.isOn = isOn;
			toggle.onValueChanged.AddListener (ct.OnChange);
			// Draws the initial state before the caller's handler is attached, so onChange is not
			// fired for it.
			ct.OnChange (isOn);
			ct.OnChangeEvent += onChange;
			return toggle;
		}



        /// <summary>
        /// Добавляет зону просмотра
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static RectTransform AddRectView( RectTransform parent, float contentHeight, out RectTransform viewTran )
		{
			// The top pivot keeps the content pinned to the top while scrolling vertically.
			GameObject obj = AddObject ("RectView", parent, out viewTran);
			viewTran.pivot = new Vector2 (0.5f, 1f);
			ScrollRect rv = obj.AddComponent<ScrollRect> ();
			rv.horizontal = false;
			rv.viewport = viewTran;
			Image bg = obj.AddComponent<Image> ();
			bg.color = new Color(0.8f, 0.8f, 0.8f, 0.3f);
			// Mask clips the content to the viewport; it relies on the Image above.
			obj.AddComponent<Mask> ();

            RectTransform contentTran;
			AddObject ("Content", viewTran, out contentTran);
			contentTran.pivot = new Vector2 (0.5f, 1f);
			contentTran.sizeDelta = new Vector2 (0f, contentHeight);
			// Content is anchored across the top edge, full width, with a fixed contentHeight.
			contentTran.anchorMin = Vector2.up;
			contentTran.anchorMax = Vector2.one;

			rv.content = contentTran;
			return contentTran;
		}

        /// <summary>
        /// Toggle visual: on moves the background to the left half and makes it green; off moves it
        /// to the right half and makes it red.
        /// </summary>
        public class ChangeToggle
        {
            public Image background;
            public Text label;

            public event System.Action<ChangeToggle, bool> OnChangeEvent;
            public void OnChange( bool isOn )
            {
                background.rectTransform.anchorMin = isOn ? Vector2.zero : new Vector2( 0.5f, 0 );
                background.rectTransform.anchorMax = isOn ? new Vector2( 0.5f, 1f ) : Vector2.one;
                background.color = isOn ? new Color32( 150, 220, 160, 255 ) : new Color32( 215, 160, 160, 255 );
                if( OnChangeEvent != null ) {
                    OnChangeEvent( this, isOn );
                }
            }
        }
    }
}
