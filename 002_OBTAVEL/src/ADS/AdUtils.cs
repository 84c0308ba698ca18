using UnityEngine;

namespace OBTAVEL.ADS
{
    public static class AdUtils
    {
        /// <summary>
        /// Draws a mock banner of the size at its place on the screen, labelled.
        /// </summary>
        public static void DrawBannerRectGUI(AdSize size, AdPosition position, int offset, Color color, string label)
        {
            float width = Mathf.Min(size.width * Screen.width / 360f, Screen.width), height = size.height * Screen.width / 360f;
            float y = position == AdPosition.BottomCenter ? Screen.height - height - offset : offset;
            GUIStyle style = new GUIStyle();
            style.normal.textColor = color.Equals(default(Color)) ? Color.white : color;
            GUI.Label(new Rect((Screen.width - width) / 2f, y, width, height), label + size, style);
        }
    }
}
