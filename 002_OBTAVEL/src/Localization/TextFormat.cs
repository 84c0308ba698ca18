using System;

namespace OBTAVEL
{
    /// <summary>
    /// Format of the localized text file; LoadableLangText reads the JSON and XML formats.
    /// </summary>
    public enum TextFormat
    {
        None,
        JsonSingleRoot,
        JsonSeveralRoot,
        XmlSingleRoot,
        XmlSeveralRoot,
        [Obsolete("CSV text with a column per language.")]
        Obsolete
    }
}
