namespace OBTAVEL.Security
{
    /// <summary>
    /// Opens the rate-me scene after its scenes, once a run.
    /// </summary>
    public abstract class RataMeBaseOffer : BaseOffer
    {
        public override float Interval(string current_scene)
        {
            return float.MaxValue;
        }
    }
}
