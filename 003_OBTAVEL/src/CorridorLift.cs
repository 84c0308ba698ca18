/*
 * Places the lift at a door point and then polls until its stop anchor scrolls onto the screen, at
 * which point OnAnchorReachedScreen fires so that Corridor can halt play and send Evdavio in.
 */
using System.Collections;
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class CorridorLift : MonoBehaviour
{
	[SerializeField] private Animator _animator;

	[SerializeField] private Transform _waitingPoint;
	[SerializeField] private Transform _enterPoint;

	[SerializeField] private Transform _stopScrollingAnchor;

	public System.Action OnAnchorReachedScreen;

	public Transform WaitingPoint => _waitingPoint;
	public Transform EnterPoint => _enterPoint;

	public void SetLiftToPoint(Transform pointToSet)
	{
		transform.position = pointToSet.position;
		// Parenting to the door point makes the lift scroll along with that corridor segment.
		transform.SetParent(pointToSet);
		StartCoroutine(WaitAnchorReachedScreen());
	}

	/// <summary>
	/// Checks once per frame, and fires the event once for each SetLiftToPoint call.
	/// </summary>
	IEnumerator WaitAnchorReachedScreen()
	{
		while (_stopScrollingAnchor.position.x > GetScreen.right)
		{
			yield return null;
		}
		Debug.Log("Start moving to lift");
		OnAnchorReachedScreen?.Invoke();
	}

	public void PlayLiftAnimation(bool state)
	{
		AudioController.PlaySound("Лифт открылся2");
		_animator.SetBool("IsOpened", state);
	}
}
