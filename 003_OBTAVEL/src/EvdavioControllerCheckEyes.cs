/*
 * Drives a character's animator for the eye check. Row triggers swing a pointer to a chart row,
 * and the pointer then looks at the symbol set through SetPointerTarget. Speak runs coroutines
 * that play voice clips while animating the mouth. Completion callbacks for row points are hooked
 * onto OnRowPointEnd, which this class subscribes to but never invokes itself.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EvdavioControllerCheckEyes : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static EvdavioControllerCheckEyes instance;
    [SerializeField] Transform _idlePointerPos;

    //Системные
    public Animator _animator;
    Coroutine _showRowCoroutine;
    Coroutine _speechCoroutine;
    SymbolPointerBehaviour[] _pointerExitBehaviours;
    Dictionary<int, string> _rowTriggers;

    public Action OnRowPointEnd;

    [SerializeField] CheckEyesPointer _pointer;
    CheckEyeSymbol _currentPointerTarget;

    private void Awake()
    {
        instance = this;
        // Collected once; SetActionAttachedToRowPoint refuses to attach anything when this is
        // empty.
        _pointerExitBehaviours = _animator.GetBehaviours<SymbolPointerBehaviour>();

        _rowTriggers = new Dictionary<int, string>()
        {
            {1, "Row1" }, {2, "Row2"}, {3, "Row3"}, {4, "Row4"}, {5, "Row5"}
        };
    }

    public void SetIdle()
    {
        _animator.SetTrigger("Idle");
    }

    public void PointerToTheRow(int indexOfLine, Action onPointComplete = null)
    {
        // Queued behind any voice that is still playing, because waitForPreviousSpeehEnd is true.
        Speak("hp-15", null, true);

        // Clearing the look-at target keeps the pointer from tracking the old symbol while it
        // moves.
        _pointer.SetLookAtTarget(null);
        // Out-of-range rows are clamped; for example 0 plays "Row1" and 7 plays "Row5".
        var triggerToSet = _rowTriggers[Mathf.Clamp(indexOfLine, 1, 5)];
        _animator.SetTrigger(triggerToSet);

        if (onPointComplete != null)
        {
            // The wrapper detaches itself, so it does not run again on later row points.
            Action wrapper = null;
            SetActionAttachedToRowPoint(wrapper = () =>
            {
                // SetPointerTarget must have given a non-null symbol before the row point ends, or
                // this dereference fails.
                _pointer.SetLookAtTarget(_currentPointerTarget.SymbolPosition);
                onPointComplete.Invoke();
                SetActionAttachedToRowPoint(wrapper, false);
            }, true);
        }
    }

    /// <summary>
    /// Adds or removes the action once, however many row-point behaviours were collected, so it
    /// fires once per event; with none collected no row point ends, and nothing is attached.
    /// </summary>
    public void SetActionAttachedToRowPoint(Action actionToAttach, bool attachState)
    {
        if (_pointerExitBehaviours.Length > 0)
        {
            if (attachState)
            {
                OnRowPointEnd += actionToAttach;
            }
            else
            {
                OnRowPointEnd -= actionToAttach;
            }
        }
    }

    public void SetPointerTarget(CheckEyeSymbol targetToSet)
    {
        _currentPointerTarget = targetToSet;

        if (targetToSet != null)
            _pointer.SetPointerScale(_currentPointerTarget.PointerCoeficient);
    }

    public Coroutine Speak(string phraseToSpeak, System.Action onSpeechEnd = null, bool waitForPreviousSpeehEnd = true, float actionDelay = 0)
    {
        // StartCoroutine runs the body up to its first yield before this assignment. In the
        // non-waiting branch, _speechCoroutine therefore still names the previous speech, and that
        // is the one stopped.
        _speechCoroutine = StartCoroutine(SpeakingCoroutine(phraseToSpeak, onSpeechEnd, waitForPreviousSpeehEnd, actionDelay));
        return _speechCoroutine;
    }


    private System.Collections.IEnumerator SpeakingCoroutine(string phraseToSpeak, System.Action onSpeechEnd = null, bool waitForPreviousSpeehEnd = true, float actionDelay = 0)
    {
        if (waitForPreviousSpeehEnd == true)
        {
            var speechStream = AudioController.GetGroup(StreamGroup.VOICE);
            // Polled every frame until no clip in the voice group is playing.
            yield return new WaitUntil(() => !speechStream.IsSoundPlayingAny() );
        }

        else
        {
            if (_speechCoroutine != null)
                StopCoroutine(_speechCoroutine);

            // Releasing the voice group cuts off audio that stopping the previous coroutine alone
            // would leave playing.
            AudioController.Release(StreamGroup.VOICE);
        }



        // The mouth animation runs on layer 1, so the base-layer pointing animation continues
        // during speech.
        _animator.Play("UlupatogoTalkMouth", layer: 1);
        yield return AudioControllerBase.Play(phraseToSpeak).Group(StreamGroup.VOICE).Wait();
        _animator.Play("StopTalk", layer: 1);
        // Waits actionDelay more seconds after the mouth stops before the callback runs.
        yield return new WaitForSeconds(actionDelay);

        if(null != onSpeechEnd)
            onSpeechEnd.Invoke();
    }
}
