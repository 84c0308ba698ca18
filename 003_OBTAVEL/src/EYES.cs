/*
 * Moves two pupil transforms toward a target, offsetting each from its alignment anchor by a
 * quarter of the target's offset from a reference point and clamping that to a radius set per eye.
 * Awake points the target at this object's own transform and publishes the component in a static
 * field. Start reads the four transforms from Pupils by position, so that list needs at least four
 * entries. A coroutine blinks by showing a half-closed renderer and then a closed one after a
 * wait, and a flag keeps Blinking from starting a second one while one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EYES : MonoBehaviour
{

    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static EYES instance;

    public Transform reference;
    public Transform target;

    public List<Transform> Pupils;

    Vector3 center_pr;
    Vector3 center_pl;
    Transform pupil_r;
    Transform pupil_l;
    Transform alignR;
    Transform alignL;

    [Range(0.0f, 0.100f)] public float limit_pr = 0.082f;
    [Range(0.0f, 0.100f)] public float limit_pl = 0.080f;

    float factor = 0.25f;


    [SerializeField] Renderer eyes_half;
    [SerializeField] Renderer eyes_closed;

    [Range(4, 0)] public float time_blinking = 4;

    public bool CanLookAtTarget = true;
    bool isBlink = false;
    

    private void Awake()
    {
        // The pupils follow this object itself until target is reassigned.
        target = GetComponent<Transform>();
        instance = this;
    }

    private void Start()
    {
        // Pupils order is fixed: 0 right pupil, 1 left pupil, 2 right anchor, 3 left anchor.
        pupil_r = Pupils[0];
        pupil_l = Pupils[1];

        alignR = Pupils[2];
        alignL = Pupils[3];

        center_pr = Vector2.zero;
        center_pl = Vector2.zero;
    }



    private void Update()
    {
        if (CanLookAtTarget)
        {
            Pupil_R();
            Pupil_L();
        }
    }


    void Pupil_R()
    {
        Vector3 targetPosition = target.position;
        targetPosition.z = 0f;

        // Example: a target 0.4 to the right of reference gives 0.1, which clamps to 0.082, so the
        // pupil sits 0.082 right of alignR.
        Vector3 delta_r = (targetPosition - reference.position) * factor;

        delta_r = Vector3.ClampMagnitude(delta_r, limit_pr);

        pupil_r.transform.position = alignR.position + delta_r;
    }

    void Pupil_L()
    {
        Vector3 targetPosition = target.position;
        targetPosition.z = 0f;

        Vector3 delta_l = (targetPosition - reference.position) * factor;

        delta_l = Vector3.ClampMagnitude(delta_l, limit_pl);

        pupil_l.transform.position = alignL.position + delta_l;
    }

    void Blinking()
    {
        if (!isBlink)
        {
            StartCoroutine(Blink()); 
            isBlink = true;
        }
        
    }

    public IEnumerator Blink()
    {
        // The wait runs before the blink, so the first blink comes time_blinking seconds after the
        // start.
        yield return new WaitForSeconds(time_blinking);
        eyes_half.enabled = true;
        yield return new WaitForSeconds(0.04f);
        eyes_half.enabled = false;
        eyes_closed.enabled = true;
        yield return new WaitForSeconds(0.04f);
        eyes_closed.enabled = false;
        // Clearing the flag lets Blinking start the next cycle.
        isBlink = false;
    }
}
