/*
 * Singleton whose PanelShow spawns the win panel prefab at the origin and starts its "Show"
 * animation with isIdle set.
 */
using UnityEngine;

public class ManagerWinLevel : MonoBehaviour
{
    public static ManagerWinLevel instance;
    
    public GameObject panel;
    
    private void Awake() => 
        instance = this;
    
    private void Start() {}

    private void Update() {}

    public void PanelShow()
    {
        GameObject clone = Instantiate(panel, new Vector2(0f, 0f), Quaternion.identity);
        // The prefab must carry an Animator, or GetComponent returns null and these calls throw.
        clone.GetComponent<Animator>().Play("Show");
        clone.GetComponent<Animator>().SetBool("isIdle", true);
    }
}
