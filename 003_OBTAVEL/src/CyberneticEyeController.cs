/*
 * Runs a two-slider lens-tuning puzzle. Start gives each blur slot and color slot a distinct
 * random value, and the slot holding 0 is the solved position. Each frame, Update applies the
 * selected slot of each slider to the blur effect or color filter and tints the slot images white
 * (not selected), red (wrong) or green (solved). A slider stops updating once its 0 slot is
 * chosen. When both are solved, Done fires the done event, plays a voice line and the win panel,
 * and returns to the cabinet scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class CyberneticEyeController : MonoBehaviour
{
    public static CyberneticEyeController instance;
    public SpriteRenderer[] backgroundPanel;
    public List<float> listBlurValue = new List<float>();
    public List<Image> listSpriteBlur = new List<Image>();
    public List<float> listColorValue= new List<float>();
    public List<Image> listSpriteColor = new List<Image>();
    public Blur blur;
    public CameraFilterPack_Color_RGB color;
    public Animator cyberLensAnim;
    public RectTransform sliderColor;
    public RectTransform sliderBlur;
    public Transform circleEye;
    public MeshRenderer mesh;
    /// <summary>
    /// Update starts Done only when both flags are true; isOnePlay ensures it starts only once.
    /// </summary>
    private bool blurDone = false;
    private bool colorDone = false;
    private bool isOnePlay = false;
    private bool isBlur = true;
    private bool isColor = true;

    private void Awake()
    {
        instance = this;

        mesh.sortingLayerName = "Main";
        mesh.sortingOrder = 100;
    }

    void Start()
    {
        isOnePlay = true;
        // Slot 0 is fixed at 1, so the starting slot is never the answer. With 4 sprites, slots 1
        // to 3 get a shuffle of {0, 2, 3}, so exactly one slot holds 0.
        listBlurValue.Add(1);
        listColorValue.Add(1);

        for (int i = 1; i < listSpriteBlur.Count; i++)
        {
            listBlurValue.Add(SetRndBlur());
        }
        for (int i = 1; i < listSpriteColor.Count; i++)
        {
            listColorValue.Add(SetRndColor());
        }
        StartCoroutine(StartScene());
    }

    void Update()
    {
        if (blurDone == true && colorDone == true && isOnePlay == true)
        {
            StartCoroutine(Done());
            isOnePlay = false;
        }
        ColorSlider();
        BlurSlider();
    }

    public void AnimPanelDisable(Animator anim, Animator anim2)
    {
        anim.enabled = false;
        anim2.enabled = false;
    }

    public void ColorSlider()
    {
        if (isColor)
        {
            for (int i = 0; i < listSpriteColor.Count; i++)
            {
                // The float slider value must equal the slot index exactly for the slot to count
                // as selected.
                if (sliderColor.GetComponent<Slider>().value == i)
                {
                    // The tint comes from the slot index, not from the stored value. The solved
                    // slot then overrides it with white.
                    color.ColorRGB = GetColor(i);
                    // A value of 0 is the solved slot. It locks the color slider by clearing
                    // isColor.
                    if (listColorValue[i] == 0)
                    {
                        color.ColorRGB = Color.white;
                        listSpriteColor[i].color = Color.green;
                        AudioController.PlaySound("Vubor lypu");
                        sliderColor.DOAnchorPos(new Vector2(-100, 0), 1f);
                        sliderBlur.DOAnchorPos(new Vector2(-50, 0), 1f);
                        // Both sliders slide out, the disable event fires, and clearing isColor
                        // stops further color updates.
                        EventManager.TriggerEvent(MyEventType.EVENT_ON_ANIM_DISABLE);
                        isColor = false;
                        colorDone = true;
                    }
                    else
                    {
                        listSpriteColor[i].color = Color.red;
                        colorDone = false;
                    } 
                }
                else
                {
                    listSpriteColor[i].color = Color.white;
                }
            }
        }
    }

    public void BlurSlider()
    {
        if(isBlur)
        {
            for (int i = 0; i < listSpriteBlur.Count; i++)
            {
                if (sliderBlur.GetComponent<Slider>().value == i)
                {
                    float blurValue = listBlurValue[i];
                    // The stored value sets the blur strength. For example, a value of 3 gives 3
                    // iterations with a spread of 0.3, and 0 gives no blur.
                    blur.iterations = (int)blurValue;
                    blur.blurSpread = listBlurValue[i] * 0.1f;

                    if (listBlurValue[i] == 0)
                    {
                        blurDone = true;
                        listSpriteBlur[i].color = Color.green;
                        AudioController.PlaySound("Vubor lypu");
                        sliderBlur.DOAnchorPos(new Vector2(100, 0), 1f);
                        // Solving the blur also switches the blur component off entirely.
                        blur.enabled = false;
                        isBlur = false;
                    }
                    else
                    {
                        blurDone = false;
                        listSpriteBlur[i].color = Color.red;
                    }
                }
                else
                {
                    listSpriteBlur[i].color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Applies one color to every background sprite.
    /// </summary>
    public void ColoeBackgroundChange(Color color)
    {
        for(int i = 0; i < backgroundPanel.Length; i++)
        {
            backgroundPanel[i].color = color;
        }
    }

    /// <summary>
    /// Redraws recursively until the value is not already in the list. This ends because Start asks
    /// for exactly one value per remaining unused number.
    /// </summary>
    float SetRndBlur()
    {
        float rndBlur = (float)UnityEngine.Random.Range(0, listSpriteBlur.Count);
        if (listBlurValue.Contains(rndBlur))
        {
            return SetRndBlur();
        }
        return rndBlur;
    }

    float SetRndColor()
    {
        float rndColor = (float)UnityEngine.Random.Range(0, listSpriteColor.Count);
        if (listColorValue.Contains(rndColor))
        {
            return SetRndColor();
        }
        return rndColor;
    }

    /// <summary>
    /// After the voice line plus 3 s, the lens animates back. After 1 s more the win panel shows,
    /// and 2 s later the cabinet scene loads.
    /// </summary>
    IEnumerator Done()
    {
        EventManager.TriggerEvent(MyEventType.EVENT_ON_DONE);
        BufferManager.SetVar(BufferManagerVars.CabinetState, "Final");
        OBTAVEL.Audio.AudioControllerBase.Release(false);
        float delay = OBTAVEL.Audio.AudioControllerBase.PlayVoice("hp-46", 1, false);
        yield return new WaitForSeconds(delay + 3f);
        cyberLensAnim.Play("cyberLensBack");
        yield return new WaitForSeconds(1f);
        AudioController.PlaySound("Yspeshno vupolneno");
        ManagerWinLevel.instance.PanelShow();
        yield return new WaitForSeconds(2f);
        SceneLoader.SwitchToScene(Scenes.OculistCabinet);
    }

    IEnumerator StartScene()
    {
        // Plays the lens animation at normal speed, then after 4.5 s stops other audio and plays
        // the intro voice.
        cyberLensAnim.Play("cyberLens");
        cyberLensAnim.SetFloat("Speed", 1.0f);
        cyberLensAnim.speed = 1.0f;
        yield return new WaitForSeconds(4.5f);
        OBTAVEL.Audio.AudioControllerBase.Release(false);
        OBTAVEL.Audio.AudioControllerBase.PlayVoice("hp-45", 1, false);
    }

    /// <summary>
    /// Maps a slot index to a tint: indexes 0 and 5 are both cyan, and any index above 5 is
    /// magenta.
    /// </summary>
    Color GetColor(int digit)
    {
        Color color = new Color();
        switch (digit)
        {
            case 0:
                color = Color.cyan;
                break;
            case 1:
                color = Color.red;
                break;
            case 2:
                color = Color.yellow;
                break;
            case 3:
                color = Color.blue;
                break;
            case 4:
                color = Color.green;
                break;
            case 5:
                color = Color.cyan;
                break;
            default:
                color = Color.magenta;
                break;
        }
        return color;
    }
}
