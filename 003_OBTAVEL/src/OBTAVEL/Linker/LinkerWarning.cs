/*
 * Declares thin subclasses of OBTAVEL components in the Linker namespace. Ten of them add a public
 * LinkerWarning field lm. ServiceFade, ServiceMessage and WarningPanel add nothing and get entries
 * under UI/OBTAVEL in the Add Component menu. Each class reuses its base's short name, so only the
 * namespace tells them apart.
 */
using UnityEngine;

namespace OBTAVEL.Linker
{
    #region Alignment
    [AddComponentMenu("")]
    public class Alignment : OBTAVEL.Alignment
    {
        /// <summary>
        /// Being public, the field is serialized by Unity and shown in the Inspector. The same
        /// holds for lm in every class below.
        /// </summary>
        public LinkerWarning lm;
    }
    #endregion

    #region CanvasBlockerLinker
    [AddComponentMenu("")]
    public class CanvasBlocker : OBTAVEL.CanvasBlocker
    {
        public LinkerWarning lm;
    }
    #endregion

    #region DialoguePanelLinker
    [AddComponentMenu("")]
    public class DialoguePanel : OBTAVEL.DialoguePanel
    {
        public LinkerWarning lm;
    }
    #endregion

    #region PausePanel
    [AddComponentMenu("")]
    public class PausePanel : OBTAVEL.PausePanel
    {
        public LinkerWarning lm;
    }
    #endregion

    #region QuitMenu
    [AddComponentMenu("")]
    public class QuitMenu : OBTAVEL.QuitMenu
    {
        public LinkerWarning lm;
    }
    #endregion

    #region ServiceFade
    /// <summary>
    /// No new members, so this behaves exactly like its base and differs only in its menu path.
    /// </summary>
    [AddComponentMenu("UI/OBTAVEL/Service Fade")]
    public class ServiceFade : OBTAVEL.ServiceFade
    {
    }
    #endregion

    #region ServiceMessage
    [AddComponentMenu("UI/OBTAVEL/Service Message")]
    public class ServiceMessage : OBTAVEL.ServiceMessage
    {
    }
    #endregion

    #region SettingsPanel
    [AddComponentMenu("")]
    public class SettingsPanel : OBTAVEL.SettingsPanel
    {
        public LinkerWarning lm;
    }
    #endregion

    #region EndlessRotation
    [AddComponentMenu("")]
    public class EndlessRotation : OBTAVEL.EndlessRotation
    {
        public LinkerWarning lm;
    }
    #endregion

    #region WarningPanel
    [AddComponentMenu("UI/OBTAVEL/Warning Panel")]
    public class WarningPanel : OBTAVEL.WarningPanel
    {
    }
    #endregion

    #region LangButton
    [AddComponentMenu("")]
    public class LangButton : OBTAVEL.Localization.LangButton
    {
        public LinkerWarning lm;
    }
    #endregion

    #region LangToggle
    [AddComponentMenu("")]
    public class LangToggle : OBTAVEL.Localization.LangToggle
    {
        public LinkerWarning lm;
    }
    #endregion

    #region SlidingPanel
    /// <summary>
    /// Unlike most bases here, this one comes from OBTAVEL.Localization, as do LangButton and
    /// LangToggle.
    /// </summary>
    [AddComponentMenu("")]
    public class SlidingPanel : OBTAVEL.Localization.SlidingPanel
    {
        public LinkerWarning lm;
    }
    #endregion
}
