/*
 * Drives an eyesight-check scene. Setting isPanelChooice makes Update start Pointer once; after a
 * second, Pointer sets the oculist's pointer flag and plays a voice line. SetTable shows the table
 * container plus the tables named by the argument. DandrufHide shrinks the dandruff, turns off the
 * camera effects and then plays another voice line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ControllerEyesightCheck : MonoBehaviour
{
    public Animator oculistAnim;
    public GameObject tableContainer;
    public GameObject[] tableList;
    public Dandruff dandruf;
    public CamEffects camEffects;
    public ParticleSystem clickParticle;
    public bool isPanelChooice = false;

    void Update()
    {
        if(isPanelChooice)
        {
            StartCoroutine(Pointer());
            isPanelChooice = false;
        }
    }


    /// <summary>
    /// Names must match exactly. Every matching table is activated, no match leaves only the
    /// container visible, and this method deactivates nothing.
    /// </summary>
    public void SetTable(string type)
    {
        tableContainer.SetActive(true);
        for (int i = 0; i < tableList.Length; i++)
        {
            if (tableList[i].name == type)
            {
                tableList[i].SetActive(true);
            }
        }
    }

    public IEnumerator DandrufHide()
    {
        yield return new WaitForSeconds(2);
        dandruf.transform.DOScale(new Vector2(0, 0), 0.5f);
        yield return new WaitForSeconds(0.5f);
        camEffects.EffectsOf();
        yield return new WaitForSeconds(1.5f);
        OBTAVEL.Audio.AudioControllerBase.PlayVoice("hp-14", 1, false);
    }

    IEnumerator Pointer()
    {
        yield return new WaitForSeconds(1f);
        oculistAnim.SetBool("isPointer1", true);
        OBTAVEL.Audio.AudioControllerBase.PlayVoice("hp-15", 1, false);
    }
}
