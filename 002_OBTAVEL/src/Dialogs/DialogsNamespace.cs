// The framework's dialogs namespace, which the lens items import; it holds no members of its
// own.
namespace OBTAVEL.Dialogs { }
