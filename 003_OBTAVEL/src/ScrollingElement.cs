/*
 * Scrolling corridor background piece. Every 0.3 s it registers with the corridor each spawn point
 * whose world x lies between 4 and twice the camera's half-width, and unregisters the others.
 * Moving shifts it left by speed × deltaTime through its Rigidbody2D, and Reset returns it to its
 * start. PatientSet shows only the patients whose names contain a given name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScrollingElement : MonoBehaviour
{
	public List<Transform> SpawningPoints;
	public GameObject[] patients;
	private Corridor corridorController;
	private Rigidbody2D cashedRigidbody;
	private Vector2 startPosition;
	private Vector2 tempVector;
	private float spawningBorder;
	public SpriteRenderer SpriteRenderer { get; private set; }
	[SerializeField] private List<CoridorDoor> _doors;

	public List<CoridorDoor> Doors { get { return _doors; } }

	public Bounds ElementBounds { get { return SpriteRenderer.bounds; } }

	private void Awake()
	{
		// Half the visible width in world units, orthographic size times aspect. Size 5 at
		// 1920×1080 gives about 8.89, so points register for x between 4 and about 17.78.
		spawningBorder = Camera.main.orthographicSize * Screen.width / Screen.height;
		cashedRigidbody = GetComponent<Rigidbody2D>();
		startPosition = transform.position;
		SpriteRenderer = GetComponent<SpriteRenderer>();
	}

	private void Start()
	{
		corridorController = Corridor.Instance;
		// Called by method name, so renaming CheckingAvailablePoints stops the polling without an
		// error.
		InvokeRepeating("CheckingAvailablePoints", 0f, 0.3f);
	}

	private void CheckingAvailablePoints()
	{
		foreach (var spawningPosition in SpawningPoints)
		{
			if (spawningPosition.position.x < 2 * spawningBorder && spawningPosition.position.x > 4f)
			{
				if (!corridorController.GetAvailableSpawningPoints().Contains(spawningPosition))
				{
					corridorController.AddSpawningPoint(spawningPosition);
				}
			}
			else
			{
				if (corridorController.GetAvailableSpawningPoints().Contains(spawningPosition))
				{
					corridorController.RemoveSpawningPoint(spawningPosition);
				}
			}
		}
	}

	public void PatientSet(string waitingPatientName)
	{
		for (int i = 0; i < patients.Length; i++)
		{
			// Substring match, so several patients can be shown at once, and all others are
			// hidden.
			if (patients[i].name.Contains(waitingPatientName))
				patients[i].SetActive(true);
			else
				patients[i].SetActive(false);
		}
	}

	public void Reset()
	{
		transform.position = startPosition;
	}

	public void Moving(float speed)
	{
		tempVector.Set(transform.position.x - speed * Time.deltaTime, transform.position.y);
		cashedRigidbody.MovePosition(tempVector);
	}

	public Rigidbody2D GetCashedRigidbody()
	{
		return cashedRigidbody;
	}
}

/// <summary>
/// Serialized per-door data: nearby sprites and a lift position, read-only from code.
/// </summary>
[System.Serializable]
public class CoridorDoor
{
	[SerializeField] private List<SpriteRenderer> _nearestObject;
	public List<SpriteRenderer> NearestObject
	{
		get{return _nearestObject;}
	}

	[SerializeField] private Transform _liftPosition;
	public Transform LiftPosition
	{
		get{return _liftPosition;}
	}
}
