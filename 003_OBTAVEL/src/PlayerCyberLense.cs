using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCyberLense : MonoBehaviour
{
    public Animator animEvdavio;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(EvdavioAnim());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator EvdavioAnim()
    {
        while (true)
        {
            // Every 2.4 s plays a random "Row1" to "Row4" animation at half speed, forever.
            yield return new WaitForSeconds(2.4f);
            animEvdavio.speed = 0.5f;
            animEvdavio.Play("Row" + Random.Range(1, 5));
        }
    }
}
