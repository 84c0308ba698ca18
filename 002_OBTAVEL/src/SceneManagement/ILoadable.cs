namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// Work that SceneLoaderBase waits for between scenes.
    /// </summary>
    public interface ILoadable
    {
        string identifier { get; }

        bool isDone { get; }

        float progress { get; }

        string GetProgressBytesString();
    }
}
