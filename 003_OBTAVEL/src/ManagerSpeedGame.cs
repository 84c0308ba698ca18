/*
 * Persistent debug control of Time.timeScale. The wheel steps the speed up or down by speedValue,
 * the middle button resets it to 1, and a red label shows the speed whenever the scale is not 1.
 */
using UnityEngine;

public class ManagerSpeedGame : MonoBehaviour
{
    public float speedValue;
   
    private GUIStyle styleGUI = new GUIStyle();
    private float speed = 1;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        
        styleGUI.fontSize = 60;
        styleGUI.fontStyle = FontStyle.Bold;
        styleGUI.normal.textColor = Color.red;

        Time.timeScale = speed;
    }
    
    private void Update()
    {
        // Scrolling down stops one step above zero, since Unity takes no zero or negative scale
        // here.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
            speed += speedValue;
        else if (Input.GetAxis("Mouse ScrollWheel") < 0 && speed > speedValue)
            speed -= speedValue;
        else if (Input.GetMouseButtonDown(2))
            speed = 1;

        // Written every frame, so any other write to Time.timeScale is replaced on the next frame.
        Time.timeScale = speed;
    }

    private void OnGUI()
    {
        if (Time.timeScale != 1)
            GUI.Label(new Rect(Screen.width / 2 - 150, 10, 200, 100), "Scale tyme: " + speed, styleGUI);
    }
}
