// Stand-in for UnityEngine.Camera: an orthographic camera looking along +z, aspect 16:9 unless
// set; Camera.main is the first live camera tagged MainCamera.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        float? aspect_value;

        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        public static Camera main
        {
            get { return EngineLoop.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        public float aspect
        {
            get { return aspect_value ?? (float)Screen.width / Screen.height; }
            set { aspect_value = value; }
        }

        /// <summary>
        /// The camera's rotation is ignored; Unity applies the camera's full transform and
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                p.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(((position.x - p.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
                ((position.y - p.y) / orthographicSize + 1f) / 2f * Screen.height, position.z - p.z);
        }
    }
}
