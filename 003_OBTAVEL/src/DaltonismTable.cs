/*
 * Runs a find-the-figure round on a sliding panel. ShowTab slides the panel to x 0, then picks a
 * random unfound figure as the target and plays its task speech before touches are allowed.
 * Touching a figure of the same FigureType marks it found in green, and a praise line plays before
 * the next target is picked. A wrong figure flashes red, and touches return after a failure line.
 * When no figure is left unfound, HideTab slides the panel to x -15 and raises
 * OnAllFiguresOnTabChecked. InitTab must run first, because it caches the Animator and subscribes
 * to every figure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class DaltonismTable : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; InitTab initializes and subscribes to each figure in this list.
    /// </summary>
    [SerializeField] private List<DaltonismFigure> _tabFigures;

    private DaltonismFigure _targetFigure;

    private Animator _animator;

    public Action OnAllFiguresOnTabChecked;

    private Extensions.RandomList<string> _randomizedSuccessfulChoicePhrases;
    private Extensions.RandomList<string> _randomizedFailedChoicePhrases;

    private void InitRandomizedPhrases()
    {
        _randomizedSuccessfulChoicePhrases = new Extensions.RandomList<string>(new List<string>
        {
            "hp-72",
            "hp-73",
            "hp-74",
            "hp-75",
            "hp-76"
        });

        _randomizedFailedChoicePhrases = new Extensions.RandomList<string>(new List<string>
        {
            "hp-77",
            "hp-78",
            "hp-79",
        });
    }

    public void InitTab()
    {
        _animator = GetComponent<Animator>();

        InitRandomizedPhrases();

        foreach (var figure in _tabFigures)
        {
            figure.InitializeFigure();
            figure.OnFigureTouched += CheckTouchedFigure;
        }
    }

    private void SetFigureToCheck()
    {
        if (_tabFigures.Any(figure => !figure.IsFound))
        {
            var notFoundTypesOfFigures = _tabFigures.Where(figure => !figure.IsFound).ToList();

            // Integer Random.Range excludes its upper bound, so with 3 unfound figures the index
            // is 0, 1 or 2.
            _targetFigure = notFoundTypesOfFigures[UnityEngine.Random.Range(0, notFoundTypesOfFigures.Count)];

            // Touches stay off until the task speech finishes.
            PlaySpeech(_targetFigure.FigureTaskSpeech, () =>
            {
                SetFiguresTouchableState(true);
            });
        }
        else
        {
            HideTab(OnAllFiguresOnTabChecked);
        }
    }

    private void CheckTouchedFigure(DaltonismFigure touchedFigure)
    {
        // Touches during a pause are ignored and change no state.
        if (PauseManager.IsPaused())
        {
            return;
        }

        // Matching is by type, so any figure that shares the target's type counts as correct.
        if (touchedFigure.FigureType == _targetFigure.FigureType)
        {
            OBTAVEL.AudioController.PlaySound("Poyav instrym");

            touchedFigure.SetFound();
            
            touchedFigure.SetFigureColor(Color.green, false, 0.7f);

            // Touches are locked while the phrase plays, so the player can't answer twice.
            SetFiguresTouchableState(false);

            PlaySpeech(_randomizedSuccessfulChoicePhrases.Get(), () =>
            {
                SetFigureToCheck();
            });
        }
        else
        {
            touchedFigure.SetFigureColor(Color.red, true, 0.7f);

            SetFiguresTouchableState(false);

            PlaySpeech(_randomizedFailedChoicePhrases.Get(), () =>
            {
                SetFiguresTouchableState(true);
            });
        }
    }

    private void PlaySpeech(System.String phraseName, Action onPhraseEnd = null)
    {
        StartCoroutine(PlayPhraseCoroutine(phraseName, onPhraseEnd));
    }

    private IEnumerator PlayPhraseCoroutine(System.String phraseName, Action onPhraseEnd)
    {
        // Waits until the voice stream finishes, and only then runs the callback that moves the
        // round on.
        yield return AudioControllerBase.Play(phraseName).Group(StreamGroup.VOICE).Wait();
        onPhraseEnd?.Invoke();
    }

    public void ShowTab(Action onTabShown = null)
    {
        OBTAVEL.AudioController.PlaySound("ZvykZaleta");

        _animator.Play("DaltonismTable");

        transform.DOMoveX(0f, 1f).OnComplete(() =>
        {
            SetFigureToCheck();
            // The round's first target is already chosen when onTabShown runs.
            onTabShown?.Invoke();
        });
    }

    public void HideTab(Action onTabHidden = null)
    {
        OBTAVEL.AudioController.PlaySound("ZvykZaleta");

        _animator.Play("DaltonismTableHide");

        transform.DOMoveX(-15f, 1f).OnComplete(() =>
        {
            onTabHidden?.Invoke();
        });
    }

    public void SetFiguresTouchableState(bool touchableState)
    {
        // Found figures are skipped, so this call never changes their touchable state.
        foreach (var figure in _tabFigures.Where(figure => !figure.IsFound))
        {
            figure.SetFigureTouchableState(touchableState);
        }
    }
}
