/*
 * Corridor player controller, reached through a static Instance set in Awake. It moves the player
 * between lines with a y tween plus a sorting layer change. It keeps IsHearing and Corridor.IsBuzy
 * in step through Hit/IsNotBuzy and StartHearing/EndHearing. It scripts two exits: a walk into a
 * lift that loads the Lift scene, and a walk back to the left that loads the Cabinet scene after a
 * voice line. Collisions with doors and same-line static obstacles count as hits.
 */
using System;
using System.Collections;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PeppasControllerCorridor : MonoBehaviour
{
	[SerializeField] public SpriteRenderer[] SpritesToReorder;

	[SerializeField] public Animator AnimController;
	[SerializeField] public int CurrentLine = 1;
	[SerializeField] public bool IsHearing;
	[SerializeField] public bool IsGoingToLift;
	[SerializeField] public Transform PositionController;
	[SerializeField] public SpriteRenderer Shadow;

	/// <summary>
	/// Each Awake overwrites it, so the last controller awakened is the one other classes reach.
	/// </summary>
	public static PeppasControllerCorridor Instance;
	private bool stepInverse;

#region Callbacks
	public Action<Corridor.ObstaclePatientType> OnPatientHeared;
#endregion

	private void Awake()
	{
		Instance = this;
	}

	private void OnEnable()
	{
		// Only in the Lift scene does enabling force the Idle trigger.
		if (SceneManager.GetActiveScene().name == Scenes.Lift.ToString())
			AnimController.SetTrigger("Idle");
	}
	public void ChangeLine(float yCoordinate)
	{
		// Moves y only. SetLineLayer must also be called to update CurrentLine and the drawing
		// layer.
		transform.DOMoveY(yCoordinate, 0.2f).SetEase(Ease.OutBack);
		AudioController.PlaySound("UpDownPepa");
	}

	public void SetLineLayer(int layerIndex)
	{
		foreach (var spriteRenderer in SpritesToReorder)
			spriteRenderer.sortingLayerName = "Line_" + layerIndex;
		// CurrentLine changes here rather than in ChangeLine, so line checks on collision follow
		// the sorting layer.
		CurrentLine = layerIndex;
	}

	public void LiftOpening(CorridorLift liftToEnter)
	{
		Corridor.Instance.StopStaticObstacles();

		// The flag and the disabled collider keep hits and hearings from starting during the lift
		// walk.
		IsGoingToLift = true;
		GetComponent<Collider2D>().enabled = false;
		// Sequence: a 4 s walk to the waiting point, then the lift opens and the player idles and
		// flips. After a 1 s delay it walks, shrinks and moves into the enter point over 1 s. Then
		// the shadow hides, the layer becomes 4, the lift closes and the Lift scene loads 1 s
		// later.
		transform.DOMove(liftToEnter.WaitingPoint.position, 4f).OnComplete(() => 
		{
			liftToEnter.PlayLiftAnimation(true);
			AnimController.SetTrigger("Idle");
			Flip(true);
			DOVirtual.DelayedCall(1f, ()=> {AnimController.SetTrigger("Walk");});
			transform.DOScale(0.6689783f, 1).SetDelay(1f);
			SetLineLayer(3);
			transform.DOMove(liftToEnter.EnterPoint.position, 1f).SetDelay(1f).OnComplete(() => {
				Shadow.enabled = false;
				AnimController.SetTrigger("Idle");
				SetLineLayer(4);
				liftToEnter.PlayLiftAnimation(false);
				DOVirtual.DelayedCall(1f, () => {SceneLoader.SwitchToScene(Scenes.Lift);});
			});
		});
	}

	/// <summary>
	/// Called by an event of the hit animation; with Hit it marks the player busy during that
	/// animation.
	/// </summary>
	public void IsNotBuzy()
	{
		Corridor.Instance.IsBuzy = false;
		Instance.IsHearing = false;
	}

	public void Hit()
	{
		Corridor.Instance.IsBuzy = true;
		AnimController.SetTrigger("Hit");
		// IsHearing doubles as a busy flag, so further hits and hearings are blocked until
		// IsNotBuzy clears it.
		Instance.IsHearing = true;
	}

	public void Step()
	{
		// Alternates the two step sounds on each call, starting with the first.
		stepInverse = !stepInverse;
		if (stepInverse)
		{
			AudioController.PlaySound("Г_Шаг1");
		}
		else
		{
			AudioController.PlaySound("Г_Шаг2");
		}
	}

	public void BeginSad()
	{
		// Drops 0.3 units and kills running tweens before the sad animation starts.
		transform.position = new Vector3(transform.position.x, transform.position.y - 0.3f);
		transform.DOKill();
		AnimController.SetBool("BeginSad", true);
	}

	public void GoAway()
	{
		transform.rotation = Quaternion.identity;
		StartCoroutine(GoBack());
	}

	public void FixPosition()
	{
		transform.position = new Vector3(-4f, transform.position.y, transform.position.z);
	}

	public IEnumerator GoBack()
	{
		// The voice length returned by PlayVoice is the wait before the Cabinet scene loads.
		// Meanwhile the screen fades over 5 s and the player walks to x = -12 over 10 s.
		float delay = AudioControllerBase.PlayVoice("hp-8");
		StartCoroutine(LoadCabinet(delay));
		Corridor.Instance.FadeScreen(5f);
		yield return new WaitForSeconds(0.1F);
		transform.DOMoveX(-12f, 10f);
	}

	public IEnumerator LoadCabinet(float delay)
	{
		yield return new WaitForSeconds(delay);
		SceneLoader.SwitchToScene(Scenes.Cabinet);
	}

	public void StartHearing()
	{
		Corridor.Instance.IsBuzy = true;
		IsHearing = true;
		AnimController.SetBool("Hearing", true);
	}

	public void EndHearing()
	{
		Corridor.Instance.IsBuzy = false;
		IsHearing = false;
		AnimController.SetTrigger("Walk");
		if (!Corridor.Instance.isLoose)
		{
			// Drops 0.3 for the walk. After 1.7 s, y snaps to the current line's coordinate unless
			// the corridor was lost in the meantime.
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.3f);
			DOVirtual.DelayedCall(1.7f, () => 
				{
					if(!Corridor.Instance.isLoose)
						transform.position = new Vector2(transform.position.x, Corridor.Instance.LineCoordinates[CurrentLine]);
				});
		}
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		// Same hit rule as PappasBodyDetector, applied to this object's own collider.
		if (coll.tag == "Door" || (coll.tag == "StaticObstacle" && 
			!IsHearing && 
			coll.GetComponent<StaticObstacle>().CurrentLine == CurrentLine && 
			!Corridor.Instance.isLoose && !IsGoingToLift))
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				AudioController.PlaySound("Удар с птичками");
			}
			else
			{
				AudioController.PlaySound("Удар со звездочками");
			}
			Hit();
			Corridor.Instance.StopSpawnAndScrolling();
		} 
	}

	private void Flip(bool flipLeft)
	{
		var pos = transform.position;
		// Shifts x by twice the scale. At localScale.x 0.5, turning left moves 1 unit left and
		// turning right moves 1 unit right.
		pos.x = flipLeft ? transform.position.x - transform.localScale.x * 2 : transform.position.x + transform.localScale.x * 2;
		transform.position = pos;
		transform.rotation = flipLeft ? Quaternion.identity : Quaternion.Euler(0, 180f, -0.705f);
	}

	[ContextMenu("TestRotationLeft")]
	public void TestRotationLeft()
	{
		Flip(true);
	}

	[ContextMenu("TestRotationRight")]
	public void TestRotationRight()
	{
		Flip(false);
	}
}
