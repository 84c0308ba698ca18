/*
 * Flies an effect from a start point to a patient image with DOTween particles, marks the image as
 * healed on arrival, and returns to the start one second later.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;

public class Pholendoscope : MonoBehaviour
{
    public RectTransform[] pointsPholendoscope;
    [SerializeField] private ParticleSystem particleMove;
    [SerializeField] private ParticleSystem particlesBurn;
    int counterIndex;

    /// <summary>
    /// Grows to full size in 0.2 s while moving for 1 s; on arrival it collapses to zero scale and
    /// counts the arrival in counterIndex.
    /// </summary>
    public void MoveTo(Transform startPoint, HearedPatientImage patientImage)
    {
        transform.position = startPoint.position;

        AudioController.PlaySound("Magic_1");
        particleMove.Play();

        transform.DOScale(1, 0.2f);
        transform.DOMove(patientImage.transform.position, 1).OnComplete(() => 
        {
            particleMove.Stop();
            transform.localScale = Vector3.zero;

            counterIndex++;
            particlesBurn.Play();
            patientImage.SetHeared();

            DelayedCallHandler.Invoke(this, () => transform.position = startPoint.position, 1f);
        });
    }
}
