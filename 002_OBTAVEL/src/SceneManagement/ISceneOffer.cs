namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// Something SceneLoaderBase offers between two scenes, such as an ad or a rate-me scene.
    /// </summary>
    public interface ISceneOffer
    {
        bool CanBeShown(string current_scene);

        OfferReply OnShow(string current_scene);
    }
}
