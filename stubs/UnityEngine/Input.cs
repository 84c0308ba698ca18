// Stand-in for UnityEngine.Input: the player sets the pointer and keys between frames; each frame
// a press over a collider sends OnMouseDown/OnMouseDrag/OnMouseUp and the EventSystems pointer and
// drag events, as Unity's input and event system do.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, R = 114, F12 = 293 }

    public static class Input
    {
        static bool held, was_held, down, up;
        static readonly HashSet<KeyCode> pending_keys = new HashSet<KeyCode>(), keys_down = new HashSet<KeyCode>();
        static GameObject pressed;
        static PointerEventData pointer;
        static Vector3 last_position;

        /// <summary>
        /// Changes only through SetPointer here, not from a device as in Unity.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }

        /// <summary>Moves the pointer (in screen pixels) and sets whether it is pressed, for the
        /// next frame.</summary>
        public static void SetPointer(Vector3 screenPosition, bool isPressed)
        {
            mousePosition = screenPosition;
            held = isPressed;
        }

        /// <summary>Presses a key for one frame.</summary>
        public static void PressKey(KeyCode key) { pending_keys.Add(key); }

        /// <summary>
        /// Only the left button (0) ever reads as pressed here; Unity also reports the other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static bool GetKeyDown(KeyCode key) { return keys_down.Contains(key); }

        /// <summary>
        /// Always 0 here whatever the name; Unity returns the configured axis value and throws for
        /// a name that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }

        internal static void EndFrame()
        {
            was_held = held;
            keys_down.Clear();
        }

        internal static void Dispatch()
        {
            down = held && !was_held;
            up = !held && was_held;
            keys_down.UnionWith(pending_keys);
            pending_keys.Clear();
            if (down)
                Press();
            else if (held && pointer != null)
                Move();
            else if (up && pointer != null)
                Release();
            last_position = mousePosition;
        }

        static GameObject Hit()
        {
            var camera = Camera.main;
            if (camera == null)
                return null;
            var collider = Physics2D.Pick(camera.ScreenToWorldPoint(mousePosition));
            return collider == null ? null : collider.gameObject;
        }

        static void Press()
        {
            pressed = Hit();
            pointer = new PointerEventData(null) { position = mousePosition, pressPosition = mousePosition };
            if (pressed == null)
                return;
            SendMouse("OnMouseDown");
            var down_handler = Handler<IPointerDownHandler>(pressed);
            var click_handler = Handler<IPointerClickHandler>(pressed);
            pointer.pointerPress = down_handler ?? click_handler;
            pointer.eligibleForClick = true;
            pointer.pointerDrag = Handler<IDragHandler>(pressed);
            Execute<IPointerDownHandler>(down_handler, h => h.OnPointerDown(pointer));
        }

        static void Move()
        {
            SendMouse("OnMouseDrag");
            pointer.delta = mousePosition - last_position;
            pointer.position = mousePosition;
            if (!pointer.dragging && pointer.pointerDrag != null && (mousePosition - (Vector3)pointer.pressPosition).magnitude >= EventSystem.pixelDragThreshold)
            {
                pointer.dragging = true;
                pointer.eligibleForClick = false;
                Execute<IBeginDragHandler>(pointer.pointerDrag, h => h.OnBeginDrag(pointer));
            }
            if (pointer.dragging && pointer.delta != Vector2.zero)
                Execute<IDragHandler>(pointer.pointerDrag, h => h.OnDrag(pointer));
        }

        static void Release()
        {
            var data = pointer;
            pointer = null;
            data.position = mousePosition;
            SendMouse("OnMouseUp");
            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            var over = Hit();
            if (data.eligibleForClick && data.pointerPress != null && over != null && Handler<IPointerClickHandler>(over) == data.pointerPress)
                Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
            if (data.dragging)
                Execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            pressed = null;
        }

        static void SendMouse(string message)
        {
            if (pressed == null || !pressed.activeInHierarchy)
                return;
            foreach (var c in pressed.GetComponents<MonoBehaviour>())
                if (pressed.activeInHierarchy && c.awoken)
                    EngineLoop.Send(c, message);
        }

        /// <summary>The first object up the parents with a live handler of the event.</summary>
        internal static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponents<T>().Any(h => ((Component)(object)h).IsLive))
                    return t.gameObject;
            return null;
        }

        internal static void Execute<T>(GameObject go, System.Action<T> call)
        {
            if (go == null)
                return;
            foreach (var h in go.GetComponents<T>())
                if (((Component)(object)h).IsLive)
                {
                    try { call(h); }
                    catch (System.Exception e) { Debug.LogException(e); }
                }
        }
    }
}
