/*
 * Loads the scene named in SceneName with Unity's SceneManager, and resets progress by setting the
 * level to 1.
 */
using UnityEngine.SceneManagement;

public class SceneSkipManager : UnityEngine.MonoBehaviour
{
    public string SceneName;

    public void SwitchToScene() =>
        SceneManager.LoadScene(SceneName);

    public void ResetProgress() =>
        ProgressManager.SetLevel(1);
}
