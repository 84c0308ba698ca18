/*
 * Moves two pupils toward a target and blinks the eyes, using coroutines instead of Update.
 * LookAtStart, called from Start, starts a loop that every 0.02 s offsets each pupil from its eye
 * center. The offset points from adjustmentPoint toward the target and is clamped to that eye's
 * radius. When canToBlink is set, LookAtStart also starts an endless blink loop. LookAtStop stops
 * every coroutine on this component and puts the pupils back where Awake found them.
 */
using System.Collections;
using UnityEngine;

public class EyesAdjuster : MonoBehaviour
{
    [SerializeField][Tooltip("Ціль погляду")]
    private Transform target;

    public Transform rightEye;
    public Transform rightPupil;
    public Transform leftEye;
    public Transform leftPupil;
    [Tooltip("Допоміжний об'єкт для корекції позицій зрачків, ставиться між зрачками")]
    public Transform adjustmentPoint;

    public SpriteRenderer eyesHalfClosed;
    public SpriteRenderer eyesClosed;
    [Range(0, 0.1f)] public float rightBorderRadius = 0.08f;
    [Range(0, 0.1f)] public float leftBorderRadius = 0.08f;

    public bool canToBlink = true;
    public float blinkingInterval = 5;

    private Vector3 delta;
    private Vector3 direction;
    private Vector3 startRightPupilPosition;
    private Vector3 startLeftPupilPosition;

    private void Awake()
    {
        // Taken before anything moves, so LookAtStop restores the scene's starting positions.
        startRightPupilPosition = rightPupil.position;
        startLeftPupilPosition = leftPupil.position;
    }

    private void Start()
    {
        LookAtStart();
    }

    private IEnumerator UpdatePupilsPosition()
    {
        while (true)
        {
            direction = target.position - adjustmentPoint.position;

            // The direction is not scaled, so any target farther than the radius pins the pupil to
            // the border. For example, a target 1 unit right gives 0.08.
            delta = Vector3.ClampMagnitude(direction, rightBorderRadius);
            rightPupil.transform.position = rightEye.position + delta;

            delta = Vector3.ClampMagnitude(direction, leftBorderRadius);
            leftPupil.transform.position = leftEye.position + delta;

            yield return new WaitForSeconds(0.02f);
        }
    }

    private IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(blinkingInterval);
            eyesHalfClosed.enabled = true;
            yield return new WaitForSeconds(0.04f);
            eyesHalfClosed.enabled = false;
            eyesClosed.enabled = true;
            yield return new WaitForSeconds(0.04f);
            eyesClosed.enabled = false;
        }
    }

    /// <summary>
    /// The running loop reads target on its next tick, so nothing needs restarting.
    /// </summary>
    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    public void LookAtStop()
    {
        StopAllCoroutines();
        rightPupil.position = startRightPupilPosition;
        leftPupil.position = startLeftPupilPosition;
    }

    public void LookAtStart()
    {
        // Each call starts new loops, so calling it again without LookAtStop runs duplicates.
        StartCoroutine(UpdatePupilsPosition());

        if (canToBlink)
        {
            StartCoroutine(Blink());
        }
    }

    private void Update()
    {
    }
}
