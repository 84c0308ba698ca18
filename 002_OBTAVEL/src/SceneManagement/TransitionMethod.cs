namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// How SceneLoaderBase changes scenes; Default takes the settings' transition_method.
    /// </summary>
    public enum TransitionMethod
    {
        Default,
        Tween,
        FADE,
        CrossFade,
        Simple,
        NoTransition
    }
}
