// Stand-in for UnityEngine's renderers and the assets they show: nothing is drawn; sprites,
// colours, sorting and bounds hold their values.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public int sortingOrder;

        internal virtual Vector2 Size { get { return Vector2.one; } }

        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var size = Size;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override Vector2 Size { get { return sprite == null ? Vector2.zero : sprite.size; } }
    }

    public sealed class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public FilterMode filterMode;
        public int width, height;
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public enum TextureFormat { RGBA32 = 4 }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Any non-empty data counts as loaded and width and height stay as they were, unlike
        /// Unity, which decodes PNG or JPG data and resizes the texture to match.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }

        /// <summary>
        /// This stub returns an empty array, where Unity returns the texture's pixels encoded as
        /// PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public sealed class Sprite : Object
    {
        internal Vector2 size;

        /// <summary>A sprite of the texture's rect, sized in world units by pixelsPerUnit.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit), name = texture != null ? texture.name : string.Empty };
        }
    }

    public sealed class TextMesh : Component
    {
        public string text;
    }

    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        public Color startColor = Color.white;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }

    public sealed class Font : Object { }
}
