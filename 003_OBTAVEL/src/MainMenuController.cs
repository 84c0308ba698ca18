/*
 * Menu intro cutscene. Start clears pause, loops the background music at volume 0.4 and starts
 * StartCartoon. StartCartoon sets the camera zoom from the aspect ratio, then runs the door,
 * patient, doctor and EYES steps in a fixed order, with waits between them. Waiter delays a
 * callback without blocking that sequence. OnDestroy stops the "Shagi" sound.
 */
using System;
using System.Collections;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    public Animator doorAnim;
    public Animator doctorAnim;
    public Animator patient;
    public GameObject pointer;
    public GameObject nameEyeDoctor;
    
    private string BackMusic = "Kid lounge 1 Loop";

    private void Start()
    {
        PauseManager.SetPause(false);
        AudioControllerBase.PlayMusic(BackMusic, 0.4f, loop: true);
        StartCoroutine(StartCartoon());
    }
    private IEnumerator StartCartoon()
    {
        // The aspect checks only print a label and have no effect on what follows.
        print(Camera.main.aspect);
        if(Camera.main.aspect >= 1.7f)
            print("16:9");
        else if (Camera.main.aspect.Equals(1.6f))
            print("16:10");
        else if (Camera.main.aspect > 1.6f)
            print("5:3");
        else if (Camera.main.aspect >= 1.5f)
            print("3:2");
        else
            print("4:3");

        // Truncates aspect × 100; for example 4:3 gives 1.333 → 133, which falls in 130–140 and
        // gives ortho size 7, while 16:9 gives 177 and gives size 5.
        var asp = (int) (Camera.main.aspect * 100);

        if (asp == 133 || asp <= 140 && asp >= 130)
            Camera.main.DOOrthoSize(7, 3);
        else
            Camera.main.DOOrthoSize(5, 3);

        Camera.main.transform.DOMove(new Vector3(0f, 0f, -10f), 3f);
        // The waits overlap the tweens: the door opens at 2 s while the 3 s camera move is still
        // running.
        yield return new WaitForSeconds(2f);
        
        
        nameEyeDoctor.transform.DOMoveY(3.44f, 1f);
        doorAnim.SetTrigger("FastOpen");
        yield return new WaitForSeconds(0.5f);

        patient.SetFloat("Speed", 1f);
        patient.speed = 1f;
        var anim = patient.transform.DOMoveX(-0.3f, 2.5f);
        anim.SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.7f);

        doorAnim.SetTrigger("Close");
        // Runs as a separate coroutine so the sound plays 0.9 s after the close trigger without
        // delaying the 1.8 s wait.
        StartCoroutine(Waiter(0.9f, () => AudioController.PlaySound("Xlop")));
        yield return new WaitForSeconds(1.8f);
        
        doctorAnim.SetBool("isHeadUp", true);
        EYES.instance.target = patient.transform;
        patient.Play("PatientsIdle");
        yield return new WaitForSeconds(1f);
        
        EYES.instance.target = pointer.transform;
        doctorAnim.SetBool("isHeadUp", false);
        doctorAnim.Play("pepa_zastolom");
        
    }
    
    
    
    private IEnumerator Waiter(float secondsToWait, Action onWaitingEnd)
    {
        yield return new WaitForSeconds(secondsToWait);
        // The null-conditional call skips a null callback instead of throwing.
        onWaitingEnd?.Invoke();
    }

    private void OnDestroy()
    {
        AudioControllerBase.StopSound("Shagi");
    }
}
