/*
 * Hides the blur object and fades the border sprite linearly to transparent over two seconds.
 */
using UnityEngine;
using DG.Tweening;

public class CamEffects : MonoBehaviour
{
    public GameObject blur;
    public SpriteRenderer border;
    public void EffectsOf()
    {
        blur.SetActive(false);
        border.DOFade(0,2).SetEase(Ease.Linear);
    }


}
