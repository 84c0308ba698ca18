/*
 * Drives the cybernetic eye tuning scene. After the opening animation it enables the view issues
 * and waits until every issue reports fixed; it then moves the pointer to a random symbol and has
 * each aim tuned on it one by one. When all aims are tuned, it plays the focus effect, the closing
 * voice and animation, shows the win panel and switches to the oculist cabinet scene. Progress
 * passes from step to step through callbacks and nested coroutines rather than shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;
using Extensions;

public class CiberneticEyeTuningController : MonoBehaviour
{
    #region Variables
    [SerializeField] MeshRenderer _viewMesh = null;
    [SerializeField] Pointer _pointer = null;
    [SerializeField] Animator _eyeAnimator = null;

    [SerializeField] List<TuningSymbol> _avaliableSymbols = null;
    [SerializeField] List<CyberneticViewIssue> _viewIssues = null;
    [SerializeField] List<CiberneticAim> _aimsToTune = null;
    [SerializeField] float _aimsTuningOffset = 0f;

    string _eyeOpenAnimName = "cyberLens";
    string _eyeCloseAnimName = "cyberLensBack";

    #endregion

    #region MonoBehaviour methods

    void Start()
    {
        FingerManager.Init();

        // Puts the view mesh on the Main sorting layer at order 100, so it draws over sprites with
        // a lower order on that layer.
        _viewMesh.sortingLayerName = "Main";
        _viewMesh.sortingOrder = 100;

        foreach (var issue in _viewIssues)
        {
            issue.InitializeIssue();
            issue.OnIssueFixed += CheckLeftIssues;
        }

        foreach (var aim in _aimsToTune)
        {
            aim.Init();
        }

        AudioController.PlaySound("eye_open", OBTAVEL.StreamGroup.FX, 1, false);
        StartCoroutine(PlayEyeAnimation(_eyeOpenAnimName, () =>
        {
            foreach (var issue in _viewIssues)
            {
                issue.SetIssueEnable(true);
                issue.ShowHelper(); 
            }
            AudioControllerBase.Play(new[] { "hp-45" }).Group(OBTAVEL.StreamGroup.VOICE).Start();
        }));
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Subscribed to every issue's OnIssueFixed, so it runs after each fix. Only the fix that
    /// leaves no issue unfixed starts the aim stage.
    /// </summary>
    void CheckLeftIssues()
    {
        if (_viewIssues.TrueForAll(issue => issue.IsIssueFixed()))
        {
            AudioControllerBase.PlayVoice("hp-18", 1, false);

            DeactivateIssues();

            // Random.Range with int bounds excludes the upper one, so any symbol in the list can
            // be picked.
            var targetSymbol = _avaliableSymbols[UnityEngine.Random.Range(0, _avaliableSymbols.Count)];

            _pointer.MovePointerToPoint(targetSymbol.Backlight.transform.position, () =>
            {
                StartCoroutine(AimsTuning(targetSymbol, _aimsTuningOffset));
            });
        }
    }

    IEnumerator PlayEyeAnimation(string animationName, Action onAnimationPlayed = null)
    {
        _eyeAnimator.Play(animationName);
        float openingDuration = _eyeAnimator.GetCurrentClipLength(animationName);
        yield return new WaitForSeconds(openingDuration);

        if (onAnimationPlayed != null)
        {
            onAnimationPlayed();
        }
    }

    IEnumerator AimsTuning(TuningSymbol symbolToTune, float tuningOffset)
    {
        symbolToTune.StartBacklight();

        int aimInex = 0;
        // Yielding the aim's coroutine waits for it to finish, so aims are tuned one at a time, in
        // list order, until all report tuned.
        while (!_aimsToTune.TrueForAll(aim => aim.IsAimTuned))
        {
            var aim = _aimsToTune[aimInex];
            yield return aim.StartAimingCoroutine(symbolToTune, _aimsTuningOffset);
            aimInex++;
        }

        symbolToTune.StopBacklight();

        ShowAimFocusEffect(() =>
        {
            StartCoroutine(EyeTuningComplete());
        });
    }

    IEnumerator EyeTuningComplete()
    {      
        yield return AudioControllerBase.Play(new[] { "hp-46" }).Group(OBTAVEL.StreamGroup.VOICE).Wait();

        AudioController.PlaySound("eye_close", OBTAVEL.StreamGroup.FX, 1, false);

        // This runs as a nested coroutine, so the one-second pause starts only after the closing
        // clip's length has passed.
        yield return PlayEyeAnimation(_eyeCloseAnimName);

        yield return new WaitForSeconds(1);

        AudioController.PlaySound("Yspeshno vupolneno", OBTAVEL.StreamGroup.FX, 1, false);     
        ManagerWinLevel.instance.PanelShow();
        yield return new WaitForSeconds(2);    

        SceneLoader.SwitchToScene(Scenes.OculistCabinet);
    }

    /// <summary>
    /// Each aim turns half a revolution and pulses over 1 s, then is hidden.
    /// The action runs once, when the first pulse ends.
    /// </summary>
    void ShowAimFocusEffect(Action onEffectCompleteAction)
    {
        AudioController.PlaySound("long_focus", OBTAVEL.StreamGroup.FX, 1, false);
        foreach (var aim in _aimsToTune)
        {
            aim.transform.DORotate(new Vector3(0, 0, aim.transform.eulerAngles.z + 180), 1);
            aim.transform.DOPunchScale(Vector3.one * 0.1f, 1, 0, 0).OnComplete(() =>
            {
                aim.gameObject.SetActive(false);

                if (onEffectCompleteAction != null)
                {
                    // The lambdas share the captured parameter, so clearing it after the first
                    // call makes every later completion skip it.
                    onEffectCompleteAction();
                    onEffectCompleteAction = null;
                }
            });
        }
    }

    void DeactivateIssues()
    {
        foreach (var issue in _viewIssues)
        {
            issue.SetIssueEnable(false);
        }
    }
    #endregion
}
