/*
 * Holds a read-only banner width and height, with two preset sizes; ToString gives the text that
 * AdUtils appends to the mock banner's label.
 */
namespace OBTAVEL.ADS
{
    /// <summary>
    /// A banner size in density-independent pixels.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize Standard_banner_320x50 = new AdSize(320, 50);
        public static readonly AdSize Native_banner_minimal_320x80 = new AdSize(320, 80);

        public readonly int width;
        public readonly int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            // The standard preset prints as 320x50.
            return width + "x" + height;
        }
    }
}
