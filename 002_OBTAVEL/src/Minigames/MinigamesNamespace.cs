namespace OBTAVEL.Minigames
{
    /// <summary>
    /// The framework's mini-game namespace, which the game's level sequence imports; it holds no
    /// members of its own.
    /// </summary>
    internal static class MinigamesNamespace
    {
    }
}
