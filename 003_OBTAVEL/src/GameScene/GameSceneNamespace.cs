namespace GameScene
{
    /// <summary>
    /// The game scenes' namespace, which the bacteria manager imports; it holds no members of its
    /// own.
    /// </summary>
    internal static class GameSceneNamespace
    {
    }
}
