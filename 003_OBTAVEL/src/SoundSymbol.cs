/*
 * Exposes one public sound name string; Start and Update are empty.
 */
using UnityEngine;

public class SoundSymbol : MonoBehaviour
{
    public string nameSound;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
