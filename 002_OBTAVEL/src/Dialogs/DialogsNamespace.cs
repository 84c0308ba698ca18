namespace OBTAVEL.Dialogs
{
    /// <summary>
    /// The framework's dialogs namespace, which the lens items import; it holds no members of its
    /// own.
    /// </summary>
    internal static class DialogsNamespace
    {
    }
}
