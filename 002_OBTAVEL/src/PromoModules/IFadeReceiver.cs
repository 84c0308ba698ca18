namespace OBTAVEL.PromoModules
{
    /// <summary>
    /// Told by ServiceFade whenever the screen finishes fading to an alpha: 1 covers the scene,
    /// 0 shows it.
    /// </summary>
    public interface IFadeReceiver
    {
        void OnFade(float alpha);
    }
}
