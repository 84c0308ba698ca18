/*
 * Scene UI for pause, main menu and skip. Awake records button positions. Start unpauses, slides
 * the skip button in after 3 seconds and, on the iPad aspect with alighnPause set, lowers the
 * pause button. Each button handler clears the pause and resets timeScale before any scene switch.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.Security;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIController2 : MonoBehaviour
{
    [SerializeField] GameObject _fader;

    public RectTransform PauseButton;
    public RectTransform ResumeButton;
    public RectTransform MainMenuButton;
    public RectTransform SkipButton;

    public bool IsPause;
    public bool alighnPause;
    public static UIController2 Instance;
    private Vector3 SettingsPos;
    private Vector3 SkipBtnPos;

    public bool isPause;

    private void Awake()
    {
        // PauseButton must be assigned, while SkipButton is optional.
        SettingsPos = PauseButton.GetComponent<RectTransform>().anchoredPosition;
        if (SkipButton != null)
            SkipBtnPos = SkipButton.GetComponent<RectTransform>().anchoredPosition;
        Instance = this;
    }

    void Start()
    {
        isPause = false;
       StartCoroutine(IBtnSkipShow());

        if (CameraAspectBehaviour.Instance && CameraAspectBehaviour.Instance.GetAspect() == Aspects.iPad && alighnPause)
        {
            // Set changes only the stored copy; the next line writes it back to the button.
            SettingsPos.Set(SettingsPos.x, -100f, SettingsPos.z);
            PauseButton.anchoredPosition = SettingsPos;
        }
        Time.timeScale = 1f;
    }

    public void BtnRestart()
    {
        // Clears the pause and time scale without loading any scene.
        PauseManager.SetPause(false);
        Time.timeScale = 1f;
    }

    public void BtnMainMenu()
    {
        PauseManager.SetPause(false);
        Time.timeScale = 1f;

        SceneLoader.SwitchToScene(Scenes.MainMenu, OBTAVEL.SceneManagement.TransitionMethod.NoTransition);

    }

    IEnumerator IBtnSkipShow()
    {
        // WaitForSeconds uses scaled time, so it stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(3f);
        // Awake allows a scene without a skip button.
        if (SkipButton != null)
            SkipButton.DOAnchorPos(new Vector2(-33, 33), 0.5f);
    }



    public void BtnSkip()
    {
        PauseManager.SetPause(false);
        Time.timeScale = 1f;

        // Skipping jumps straight to OculistCabinet with no transition.
        SceneLoader.SwitchToScene(Scenes.OculistCabinet, OBTAVEL.SceneManagement.TransitionMethod.NoTransition);
    }

    private void ph()
    {
        isPause = false;
    }

}
