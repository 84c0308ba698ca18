/*
 * Cybernetic-eye screen controls. Two EventManager events switch off Animators on its canvases,
 * and colour buttons pass a semi-transparent background colour to CyberneticEyeController.
 */
using UnityEngine;

public class UICyberneticEye : MonoBehaviour
{
    public GameObject canvasMain;
    public GameObject canvasCircleEye2;
    public GameObject canvasCircleEye1;
    public Transform circle;
    /// <summary>
    /// Set to true by the anim-disable event and back to false by the done event.
    /// </summary>
    bool isCirecleEyeHorizontal = false;
    bool isFollow = false;

    private void Awake()
    {
        // Listeners are registered in Awake, so they are in place before any Start call runs.
        EventManager.AddListener(MyEventType.EVENT_ON_ANIM_DISABLE, OnEventAnimDisable);
        EventManager.AddListener(MyEventType.EVENT_ON_DONE,OnEventDone);
    }

    private void OnEventDone(Message arg0)
    {
        isCirecleEyeHorizontal = false;
        canvasCircleEye2.GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Stops the main and first circle-eye Animators but leaves the second one running until the
    /// done event stops it.
    /// </summary>
    private void OnEventAnimDisable(Message arg0)
    {
        canvasMain.GetComponent<Animator>().enabled = false;
        canvasCircleEye1.GetComponent<Animator>().enabled = false;
        isFollow = true;
        isCirecleEyeHorizontal = true;
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void BtnRed()
    {
        // All four buttons use alpha 0.6, so the chosen colour is drawn at 60% opacity.
        CyberneticEyeController.instance.ColoeBackgroundChange(new Color(1, 0, 0, 0.6f));
    }
    public void BtnBlue()
    {
        CyberneticEyeController.instance.ColoeBackgroundChange(new Color(0, 0, 1, 0.6f));
    }
    public void BtnGreen()
    {
        CyberneticEyeController.instance.ColoeBackgroundChange(new Color(0, 1, 0, 0.6f));
    }
    public void BtnBlack()
    {
        CyberneticEyeController.instance.ColoeBackgroundChange(new Color(0, 0, 0, 0.6f));
    }
}
