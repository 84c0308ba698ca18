/*
 * Cabinet scene UI. One second after start, the skip button slides in. Skip alternates between the
 * Corridor and Lift scenes using ManagerMiniGame.isStrtCorridor.
 */
using System.Collections;
using OBTAVEL;
using OBTAVEL.SceneManagement;
using UnityEngine;

public class UICabinet : MonoBehaviour
{
    public RectTransform btnSkip;

    private void Start() => 
        StartCoroutine(ShowSkip());

    private void Update() {}

    public void BtnSkip()
    {
        // The flag is static and starts true, so it survives scene loads: the first skip goes to
        // Corridor, the next to Lift, and so on.
        if (ManagerMiniGame.isStrtCorridor)
        {
            SceneLoader.SwitchToScene(OBTAVEL.Scenes.Corridor);
            ManagerMiniGame.isStrtCorridor = false;
        }
        else
        {
            SceneLoader.SwitchToScene(OBTAVEL.Scenes.Lift);
            ManagerMiniGame.isStrtCorridor = true;
        }
    }

    private IEnumerator ShowSkip()
    {
        yield return new WaitForSeconds(1);
        UIController.instance.Move(btnSkip, new Vector2(-50, 0), 0.5f);
    }
}
