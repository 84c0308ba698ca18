using UnityEngine;
using OBTAVEL.Audio;
public class UIChooiceContactLens : MonoBehaviour
{
    public static UIChooiceContactLens instance;
    private void Awake()
    {
        // Each Awake overwrites the shared reference, so the last instance loaded wins.
        instance = this;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
