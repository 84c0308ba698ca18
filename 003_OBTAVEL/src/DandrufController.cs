/*
 * Runs the dandruff minigame, in which the player touches dandruff objects and a lens object shows
 * them through a camera filter. Each dandruff subscribes EnableDandruffEffect to its touch event.
 * A dandruff touched for the first time gets a random filter from the six on the effect camera,
 * until a random number of new touches is reached; that touch ends the game through Done. A
 * dandruff touched again replays its stored filter along with a delayed "incorrect" phrase.
 * LateUpdate keeps the effect camera centred on the lens and sized to the touched dandruff's
 * scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Extensions;
using OBTAVEL;
using UnityEngine;
using OBTAVEL.Audio;

public class DandrufController : MonoBehaviour
{
    [SerializeField]
    private Camera _dandruffEffectCamera;
    [SerializeField]
    private GameObject _dandruffEffectLense;
    [SerializeField]
    private Transform _panelWithDandruffs;
    [SerializeField]
    private GameObject _bluredBack;
    [SerializeField]
    private List<Dandruff> _availableDandruff;

    /// <summary>
    /// Last touched dandruff; LateUpdate does nothing until the first touch sets it.
    /// </summary>
    private Dandruff _currentDandruff;
    /// <summary>
    /// Base orthographic size for a dandruff of scale 1; for example, a scale of 0.5 gives a size
    /// of 0.765.
    /// </summary>
    private float _maxEffectCameraSize = 1.53f;
    private List<MonoBehaviour> _postEffectsList;
    private RandomList<MonoBehaviour> _ranodmizedEffects;
    private Vector3 _effectPanelPosInDandruff = new Vector3(-0.06f, 0.17f, 10);
    private Vector3 _effectPanelScaleInDandruff = new Vector3(0.385f, 0.385f, 0.385f);
    private int _targetDandruffCountToTest;
    private int _testedDandruffCount;

    public Coroutine _speechCoroutine;
    public Action OnDandruffSelected;

    private void Awake()
    {
        InitializeDandruffEffects();
        // The int Range excludes its upper bound, so with 6 dandruffs the target is 4, 5 or 6.
        _targetDandruffCountToTest = UnityEngine.Random.Range(4, _availableDandruff.Count + 1);
    }

    private void Start()
    {
        InitializeDandruffs();
        AudioControllerBase.PlayVoice("hp-11");
        _dandruffEffectLense.SetActive(false);
        // Hidden and at zero scale until AttachEffectPanelToDandruff parents it to a touched
        // dandruff.
        _dandruffEffectLense.transform.localScale = Vector3.zero;
    }

    private void InitializeDandruffEffects()
    {
        _postEffectsList = new List<MonoBehaviour>()
        {
            _dandruffEffectCamera.GetComponent<CameraFilterPack_Distortion_Water_Drop>(),
            _dandruffEffectCamera.GetComponent<CameraFilterPack_Distortion_Lens>(),
            _dandruffEffectCamera.GetComponent<CameraFilterPack_Blur_GaussianBlur>(),
            _dandruffEffectCamera.GetComponent<CameraFilterPack_Pixelisation_OilPaint>(),
            _dandruffEffectCamera.GetComponent<CameraFilterPack_Drawing_Manga_Color>(),
            _dandruffEffectCamera.GetComponent<CameraFilterPack_Blur_Steam>(),
        };
        // Effects are drawn from this RandomList, not from _postEffectsList directly.
        _ranodmizedEffects = new RandomList<MonoBehaviour>(_postEffectsList);
    }

    /// <summary>
    /// Parents the lens to the dandruff so it follows it, at a fixed local offset. A duration of
    /// zero or less sets the final scale at once; a positive one tweens it with DOTween.
    /// </summary>
    public void AttachEffectPanelToDandruff(Transform dandruffTransform, float duration = 0)
    {
        _dandruffEffectLense.transform.SetParent(dandruffTransform);
        _dandruffEffectLense.transform.localPosition = _effectPanelPosInDandruff;

        if(duration <= 0) {
            _dandruffEffectLense.transform.localScale = _effectPanelScaleInDandruff;
        } else {
            _dandruffEffectLense.transform.DOScale(_effectPanelScaleInDandruff, duration);
        }

        _dandruffEffectLense.SetActive(true);
    }

    public void ResetPlaneCamScale()
    {
       _dandruffEffectLense.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Enables only the matching filter and disables the rest, so passing null turns all six off.
    /// </summary>
    public void SetPostEffect(MonoBehaviour effectToSet)
    {
        for (int i = 0; i < _postEffectsList.Count; i++)
        {
            var currentEffect = _postEffectsList[i];
            currentEffect.enabled = (effectToSet == currentEffect) ? true : false;
        }
    }

    private void LateUpdate()
    {
        if (_currentDandruff != null)
        {
            _dandruffEffectCamera.orthographicSize = _maxEffectCameraSize * _currentDandruff.transform.localScale.x;
            // Keeps the camera's own z so that only x and y follow the lens.
            _dandruffEffectCamera.transform.position = new Vector3(_dandruffEffectLense.transform.position.x,
                _dandruffEffectLense.transform.position.y, _dandruffEffectCamera.transform.position.z);

            // Reapplied every frame because the lens is parented to a moving dandruff.
            _dandruffEffectLense.transform.rotation = Quaternion.Euler(new Vector3(90f, 270f, 90f));
        }
    }

    /// <summary>
    /// Blocks further touches, waits 1.5 s, then plays the closing voice and waits its length plus
    /// 1 s. It then slides the panel to x = -30 over 1 s, destroys it, and raises
    /// OnDandruffSelected.
    /// </summary>
    IEnumerator Done()
    {
        foreach (var dandruff in _availableDandruff)
        {
            dandruff.DisableTouch(true);
        }

        yield return new WaitForSeconds(1.5f);
        _currentDandruff.ForceStopCheckStop();
        AudioControllerBase.Release(true);
        var delay = AudioControllerBase.PlayVoice("hp-13");
        yield return new WaitForSeconds(delay + 1);
        _panelWithDandruffs.transform.DOMoveX(-30, 1).OnComplete(() =>
        {
            Destroy(_panelWithDandruffs.gameObject);
            if(OnDandruffSelected != null) {
                OnDandruffSelected();
            }
        });
    }

    IEnumerator PlayPhraseWithDelay(string phraseName, float delay)
    {
        yield return new WaitForSeconds(delay);
        AudioController.Release(StreamGroup.VOICE);
        AudioControllerBase.PlayVoice(phraseName);
    }

    public void SoundIncorrect()
    {
        // Cancels any pending phrase so quick repeated wrong touches queue only one phrase, played
        // 1 s after the last touch.
        if (_speechCoroutine != null)
        {
            StopCoroutine(_speechCoroutine);
        }

        _speechCoroutine = StartCoroutine(PlayPhraseWithDelay("hp-12", 1));
    }

    void InitializeDandruffs()
    {
        // Difficulty 1 takes a tap on each dandruff; any other value takes a drag.
        // DifficultyController.instance must already be set, which happens in its Start.
        TouchType type = DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy ? TouchType.Tap : TouchType.Drag;
        for (int i = 0; i < _availableDandruff.Count; i++)
        {
            var currentDandruff = _availableDandruff[i];
            currentDandruff.InitDandruff(type);
            currentDandruff.OnDandruffTouched += EnableDandruffEffect;
        }
    }

    /// <summary>
    /// Deactivates every listed dandruff except the given one, so only the touched one stays
    /// active.
    /// </summary>
    public void DeactivateDandruffs(Dandruff dandruffToIgnore)
    {
        for (int i = 0; i < _availableDandruff.Count; i++)
        {
            if (_availableDandruff[i] != dandruffToIgnore) {
                _availableDandruff[i].Deactivate();
            }
        }
    }

    private void EnableDandruffEffect(Dandruff touchedDandruff)
    {
        // Set before anything else so LateUpdate tracks the new dandruff from this frame on.
        _currentDandruff = touchedDandruff;
        DeactivateDandruffs(touchedDandruff);

        ResetPlaneCamScale();

        if (touchedDandruff.DandrufEffect == null)
        {
            AttachEffectPanelToDandruff(touchedDandruff.transform);
            // Incremented before the check, so with a target of 4 the first three new touches get
            // filters and the fourth finishes the game.
            _testedDandruffCount++;

            if (_testedDandruffCount < _targetDandruffCountToTest)
            {
                MonoBehaviour randomEffect = _ranodmizedEffects.Get();
                touchedDandruff.DandrufEffect = randomEffect;
                SetPostEffect(randomEffect);
            } else {
                // Moves the blurred backdrop to layer 0, Unity's Default layer.
                _bluredBack.layer = 0;
                SetPostEffect(null);
                StartCoroutine(Done());
            }
        } else {
            // A stored DandrufEffect means this dandruff was already tested.
            SoundIncorrect();
            AttachEffectPanelToDandruff(touchedDandruff.transform);
            SetPostEffect(touchedDandruff.DandrufEffect);
        }
    }

    /// <summary>
    /// Editor context-menu helper that puts the lens renderer on the "Dandruf" sorting layer at
    /// order 3.
    /// </summary>
    [ContextMenu("ChangeOrder")]
    public void ChangeOrderOffBlurEffectPanel()
    {
        _dandruffEffectLense.GetComponent<MeshRenderer>().sortingLayerName = "Dandruf";
        _dandruffEffectLense.GetComponent<MeshRenderer>().sortingOrder = 3;
    }
}
