/*
 * Draws smoothed frame time and FPS on screen and survives scene loads.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    GUIStyle styleGUI = new GUIStyle();

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        styleGUI.fontSize = 40;
        styleGUI.normal.textColor = Color.blue;
    }

    void Update()
    {
        // Moves 10% of the way toward each new frame time, which smooths spikes; an average of
        // 0.02 s shows 20.0 ms (50 fps).
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);

        GUI.Label(new Rect(10, 10, 0, 0), text, styleGUI);
    }
}
