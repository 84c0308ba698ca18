/*
 * Shows or hides a touch blocker over an environment by switching its own GameObject on or off.
 */
using UnityEngine;

public class EnvironmentBlocker : MonoBehaviour
{
    [SerializeField] private GameObject _paidLocker;
    private Collider2D _collider;

    public void ActivateBlocker()
    {
        gameObject.SetActive(true);
    }

    public void EnbaleTouchBlocker(bool enableState)
    {
        gameObject.SetActive(enableState);
    }
}
