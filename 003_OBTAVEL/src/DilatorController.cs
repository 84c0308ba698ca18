/*
 * Controls the dilator scene. Start places the panel 7 world units right of the screen's left edge
 * and plays a voice clip. Other code reaches the static instance and sets isDone; Update then
 * starts Done once and clears the flag, and Done fades to the DripEyes scene after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using OBTAVEL;
using DG.Tweening;
using UnityEngine;
using OBTAVEL.Audio;
using Extensions;

public class DilatorController : MonoBehaviour {

    public static DilatorController instance;
    public GameObject panelDilator;
    public Animator eyeAnim;
    public bool isDone;
	
    void Awake()
    {
        instance = this;
    }
	
    void Start () {
        panelDilator.transform.position = new Vector2(OrthographicBounds(Camera.main).min.x + 7, panelDilator.transform.position.y);
        AudioControllerBase.PlayVoice("hp-53");
    }
	
	void Update () {
	    if (isDone)
	    {
			StartCoroutine (Done ());
		    isDone = false;
		}
	}

    public void EyeDilator()
    {
        eyeAnim.Play("Dilator");
    }
    
    public void panelDilatorHide()
    {
        panelDilator.transform.DOMoveX(-10, 1);
    }
    
    /// <summary>
    /// Returns world-space screen bounds for an orthographic camera: height is twice the size and
    /// width is height × aspect. For example, a size of 5 at 16:9 gives 10 × 17.78, centred on the
    /// camera with zero depth.
    /// </summary>
    public Bounds OrthographicBounds(Camera camera)
	{
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float worldscreenHeightFov = camera.orthographicSize * 2;
		return new Bounds(camera.transform.position, new Vector3(worldscreenHeightFov * screenAspect, worldscreenHeightFov, 0));
	}
	
    IEnumerator Done()
    {
		yield return new WaitForSeconds (1);
        SceneLoader.SwitchToScene(Scenes.DripEyes, OBTAVEL.SceneManagement.TransitionMethod.FADE, -1f, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }
}
