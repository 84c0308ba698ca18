/*
 * Keeps three inspector-filled lists of red, green and blue bacterium objects and exposes itself
 * through a static instance set in Awake. Each Delete method drops the first entry of its list.
 */
using System.Collections.Generic;
using GameScene;
using OBTAVEL;
using UnityEngine;

public class BacteriumsManager : MonoBehaviour
{
    public static BacteriumsManager instance;

    public List<GameObject> redBacteriums;
    public List<GameObject> greenBacteriums;
    public List<GameObject> blueBacteriums;
    public string bacteriumName;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// RemoveAt(0) throws ArgumentOutOfRangeException on an empty list, so callers must not delete
    /// more entries than the list holds.
    /// </summary>
    public void DeleteRed()
    {
        redBacteriums.RemoveAt(0);
    }

    public void DeleteGreen()
    {
        greenBacteriums.RemoveAt(0);
    }

    public void DeleteBlue()
    {
        blueBacteriums.RemoveAt(0);
    }
}
