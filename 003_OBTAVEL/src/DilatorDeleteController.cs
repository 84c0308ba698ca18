/*
 * Starts the dilator-removal scene with alternating audio through the static counterEye, which
 * persists across scene loads. The first visit plays the two-clip sound array and sets the counter
 * to 1; the next visit plays only the "hp-56" voice and resets it. Update hides the dilator once
 * other code sets isClose.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class DilatorDeleteController : MonoBehaviour {

    public static DilatorDeleteController instance;
    public GameObject panelDilator;
    public GameObject dilator;
    public bool isClose;
    public Animator eyeAnimator;
    private string[] sound = { "hp-55", "hp-56" };
    public static int counterEye;
	
    void Awake()
    {
        instance = this;
    }
	
    void Start () {
        if (counterEye < 1) {
            AudioController.PlaySound(sound, StreamGroup.FX, 0);
            counterEye++;
        } else {
            AudioControllerBase.PlayVoice("hp-56");
            counterEye = 0;
        }
    }

    public void EyeAnimRevertPlay()
    {
        eyeAnimator.Play("diltorDelete");
        AudioController.PlaySound("Razkrivayt glaz", StreamGroup.FX, 1);
    }
	
    void Update () {
        if (isClose)
        {
            dilator.SetActive(false);
            isClose = false;
        }
    }
}
