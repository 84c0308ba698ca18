namespace OBTAVEL.Security
{
    /// <summary>
    /// Opens the home ads scene after its scenes once the interval has passed, or on the next
    /// scene change when forced.
    /// </summary>
    public abstract class HomeAdsBaseOffer : BaseOffer
    {
        public bool is_force_show;

        protected HomeAdsBaseOffer(bool is_force_show)
        {
            this.is_force_show = is_force_show;
        }

        public override bool CanBeShown(string current_scene)
        {
            return is_force_show || base.CanBeShown(current_scene);
        }

        public override OfferReply OnShow(string current_scene)
        {
            is_force_show = false;
            return base.OnShow(current_scene);
        }
    }
}
