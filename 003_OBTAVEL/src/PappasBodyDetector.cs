/*
 * Player body trigger. A door, or a static obstacle on the player's line, counts as a hit. A
 * static obstacle counts only while the player is not hearing or going to a lift and the corridor
 * isn't lost. A hit plays one of two sounds at random, runs the player's Hit and stops corridor
 * spawning and scrolling.
 */
using UnityEngine;
using OBTAVEL;

public class PappasBodyDetector : MonoBehaviour 
{
	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.tag == "Door" || (coll.tag == "StaticObstacle" && 
			!PeppasControllerCorridor.Instance.IsHearing &&
			coll.GetComponent<StaticObstacle>().CurrentLine == PeppasControllerCorridor.Instance.CurrentLine &&
			!Corridor.Instance.isLoose && !PeppasControllerCorridor.Instance.IsGoingToLift))
		{
			if (Random.Range(0, 2) == 0)
			{
				AudioController.PlaySound("Удар с птичками");
			}
			else
			{
				AudioController.PlaySound("Удар со звездочками");
			}

			PeppasControllerCorridor.Instance.Hit();
			Corridor.Instance.StopSpawnAndScrolling();
		} 
	}
}
