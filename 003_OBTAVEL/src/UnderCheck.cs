/*
 * Acts as a trigger sensor under an Obstacle that sets the parent's lane when a line collider
 * named line_1 or line_2 enters. The line's height relative to this sensor picks the lane: line_2
 * below gives 2 and above gives 3, line_1 below gives 1 and above gives 2. Names must match
 * exactly, and a line at the same height changes nothing.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class UnderCheck : MonoBehaviour {
    private Obstacle parentBehaviour;

    void Awake () {
        // Keeps this sensor from reacting to its own parent's BoxCollider2D. Both objects need
        // one.
        Physics2D.IgnoreCollision (GetComponent<BoxCollider2D>(), transform.parent.GetComponent<BoxCollider2D>());
        // GetComponentInParent checks this object first, then its ancestors.
        parentBehaviour = transform.GetComponentInParent<Obstacle>();
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
		if (coll.name == "line_2"){ //2nd line
		
			// Example: line_2 at y = -1 with the sensor at y = 0 is below, so the parent moves to
			// lane 2.
			if (coll.transform.position.y < transform.position.y)
		    {
                parentBehaviour.SetLineLayer(2);
                parentBehaviour.SetCurrentLineNumber(2);
            }
		}
       
		if (coll.name == "line_2"){ //2nd line
		
			if (coll.transform.position.y > transform.position.y)
		    {
                parentBehaviour.SetLineLayer(3);
                parentBehaviour.SetCurrentLineNumber(3);
            }
		}
       

		if (coll.name == "line_1"){
		
			if (coll.transform.position.y < transform.position.y)
		    {
                parentBehaviour.SetLineLayer(1);
                parentBehaviour.SetCurrentLineNumber(1);
            }
		}
        if (coll.name == "line_1")
        {
            // Example: line_1 at y = 2 with the sensor at y = 0 is above, so lane 2 again, the
            // same lane as line_2 below.
            if (coll.transform.position.y > transform.position.y)
            {
                parentBehaviour.SetLineLayer(2);
                parentBehaviour.SetCurrentLineNumber(2);
            }
        }
    }
}
