/*
 * Main menu buttons. Start plays the "hp-1" voice once, and Play loads the CheckEyes scene.
 * BtnPause toggles between two layouts by tweening three panels over one second.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.SceneManagement;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public RectTransform panelSettings;
    public RectTransform btnPlay;
    public RectTransform btnPause;
    public RectTransform panelLang;
    
    /// <summary>
    /// True means the next press slides play down to y -550 and moves settings to x 340 and
    /// language to x 75; the following press moves them back.
    /// </summary>
    private bool isSettings = true;

    private void Start() =>
        AudioControllerBase.PlayVoice("hp-1", loop: false);

    public void BtnPlay() => 
        SceneLoader.SwitchToScene(Scenes.CheckEyes);

    public void BtnPause()
    {
        if (isSettings)
        {
            btnPlay.DOAnchorPos(new Vector2(0f, -550f),1f, false);
            panelSettings.DOAnchorPos(new Vector2(340f, -75f),1f, false);
            panelLang.DOAnchorPos(new Vector2(75f, -200f),1f, false);
            isSettings = false;
        }
        else
        {
            btnPlay.DOAnchorPos(new Vector2(0f, 0f),1f, false);
            panelSettings.DOAnchorPos(new Vector2(-340f, -75f),1f, false);
            panelLang.DOAnchorPos(new Vector2(-75f, -200f),1f, false);
            isSettings = true;
        }
    }
}
