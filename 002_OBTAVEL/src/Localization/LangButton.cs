using UnityEngine.EventSystems;

namespace OBTAVEL.Localization
{
    /// <summary>
    /// A button that asks for the next available language.
    /// </summary>
    public class LangButton : PointerClickBase
    {
        public override void Click(PointerEventData eventData = null)
        {
            Languages.SetLanguage(Languages.GetNextLanguage());
        }
    }
}
