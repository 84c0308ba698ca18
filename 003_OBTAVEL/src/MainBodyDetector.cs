/*
 * Child trigger of an Obstacle that reacts to the player and to static obstacles on the same line.
 * While the player overlaps it, it starts a hearing between the obstacle and the player once per
 * activation. When it touches a StaticObstacle, it moves the obstacle to another line. All state
 * it reads and writes lives on the parent Obstacle and the player controller.
 */
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;

public class MainBodyDetector : MonoBehaviour
{
	private Obstacle mainBehaviour;

	private void Awake()
	{
		// Looked up once in the parent hierarchy and used by both trigger handlers, so this object
		// must sit under an Obstacle.
		mainBehaviour = GetComponentInParent<Obstacle>();
	}

	private void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.tag == "Player")
		{
			var evdavio = coll.gameObject.GetComponent<PeppasControllerCorridor>();
			// isRewiewed limits this to one hearing per activation, since Obstacle.OnEnable clears
			// it.
			if (mainBehaviour.CurrentLine == evdavio.CurrentLine && !evdavio.IsHearing && !mainBehaviour.isRewiewed && !evdavio.IsGoingToLift)
			{
				if (mainBehaviour.CurrentLine == 3 && mainBehaviour.type == ObsType.Crutch)
					return;

				if (mainBehaviour.isGoingToLine)
				{
					mainBehaviour.StopCrutching();
				}

				AudioControllerBase.PlayVoice("hp-" + Random.Range(5, 8));
				Corridor.Instance.StartHearing(mainBehaviour);
				evdavio.StartHearing();
				// isUnderRewiew is cleared by Obstacle.EndHearing, while isRewiewed stays set
				// until the obstacle is enabled again.
				mainBehaviour.isUnderRewiew = true;
				mainBehaviour.isRewiewed = true;
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.tag == "StaticObstacle" && mainBehaviour.CurrentLine == coll.GetComponent<StaticObstacle>().CurrentLine)
		{
			if (mainBehaviour.isGoingToLine && mainBehaviour.CurrentLine != 3 && mainBehaviour.CurrentLine != 4)
			{
				mainBehaviour.StopCrutching();
				mainBehaviour.ResetPosition();
			}
			mainBehaviour.ChangeLine();
		}
	}
}
