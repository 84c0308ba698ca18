/*
 * Moving corridor obstacle. Each Update moves it left by speedTemp through its Rigidbody2D until
 * it passes the corridor's left border, where it is removed from the corridor and sent back to its
 * start. Speed and facing come from isFacingRight combined with the corridor's scrolling speed.
 * Crutch obstacles start still, and StartToCrutch walks them out of a door and tweens them onto a
 * line. Contacts with other obstacles cause a meeting, a turn-around or a line change. CurrentLine
 * indexes StartYCoordinates and HearingPositions and names the "Line_" sorting layer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Obstacle : MonoBehaviour
{
	/// <summary>
	/// Local y per line, indexed by CurrentLine. ChangeLine can move to index 1 or 2, so those
	/// entries must exist.
	/// </summary>
	[SerializeField] public float[] StartYCoordinates;
	[SerializeField] public int CurrentLine;
	[SerializeField] public ObsType type;
	[SerializeField] public bool isFacingRight;
	[SerializeField] public bool isGoingToLine;
	[SerializeField] public bool isUnderRewiew;
	/// <summary>
	/// Awake sets this true, but OnEnable runs after Awake and clears it, so each activation allows
	/// one hearing.
	/// </summary>
	[SerializeField] public bool isRewiewed;
	[SerializeField] public bool isDoorOpened;
	/// <summary>
	/// Together with currentCrossObstacle, records the single obstacle this one is drawn 25 orders
	/// above while crossing it.
	/// </summary>
	[SerializeField] public bool isReordered;
	[SerializeField] public bool isColideWithHearing;
	[SerializeField] public Vector2 HearingPosition;
	[SerializeField] public Vector2[] HearingPositions;
	[SerializeField] public SpriteRenderer[] SpritesToReorder;
	private Vector2 startPosition;
	private Vector2 tempVector;
	private Transform tempExitPosition;
	private Transform startParent;
	private Rigidbody2D rigidBody;
	private Corridor corridor;
	private float speedTemp;
	private float tempLinePosition;
	private float leftBorder;
	public float speed = 1.5f;
	private bool canMove;
	private Quaternion test;

	private string currentCrossObstacle;

	public bool IsOnGameField { get; set; }

	private void Awake()
	{
		isRewiewed = true;
		corridor = Corridor.Instance;
		startParent = transform.parent;
		rigidBody = GetComponent<Rigidbody2D>();
	}

	private void Start()
	{
		leftBorder = Corridor.Instance.LeftBorder;
		startPosition = transform.position;
		if (type != ObsType.Crutch)
			canMove = true;
		else
			AddPointsToOrderLayer(40);
	}

	private void OnEnable()
	{
		if (type == ObsType.Crutch) 
		{
			canMove = false;
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			isDoorOpened = false;
		} 
		else 
		{
			isFacingRight = Random.Range(0, 2) == 1 ? true : false;
			ChooseSpeedAndDirection();
		}
		isRewiewed = false;
		isColideWithHearing = false;

	}

	private void Update()
	{
		if (canMove)
		{
			// A positive speedTemp moves it left and a negative one moves it right. For example,
			// ScrollingSpeed 2 and speed 1.5 facing left give 3.5 units per second leftward.
			tempVector.Set(transform.position.x - speedTemp * Time.deltaTime, transform.position.y);
			rigidBody.MovePosition(tempVector);
			if (transform.position.x <= leftBorder)
			{
				corridor.RemovePatientObstacle(this);
				Reset();
			}
		}
	}

	/// <summary>
	/// Own speed only, ignoring scrolling. Facing right gives -speed, so x grows.
	/// </summary>
	public void SetNonRelativeSpeed()
	{
		if (isFacingRight)
			speedTemp = -speed;
		else
			speedTemp = speed;
	}

	/// <summary>
	/// Facing right subtracts its own speed from the scroll, and facing left adds it. With
	/// ScrollingSpeed 2 and speed 1.5 this gives 0.5 and 3.5.
	/// </summary>
	public void SetRelativeSpeed()
	{
		if (isFacingRight)
			speedTemp = corridor.ScrollingSpeed - speed;
		else
			speedTemp = corridor.ScrollingSpeed + speed;
	}

	/// <summary>
	/// Same speeds as SetRelativeSpeed, plus rotation: identity faces right and 180° about y faces
	/// left.
	/// </summary>
	public void ChooseSpeedAndDirection()
	{
		if (isFacingRight)
		{
			transform.rotation = Quaternion.identity;
			speedTemp = corridor.ScrollingSpeed - speed;
		}
		else
		{
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			speedTemp = corridor.ScrollingSpeed + speed;
		}
	}

	private void Reset()
	{
		// Returns to the world position recorded in Start. Crutch obstacles also lose any running
		// tweens on the transform.
		transform.position = startPosition;
		if (type == ObsType.Crutch)
			transform.DOKill();
		if (!Corridor.Instance.IsRelativeSpeed)
			SetRelativeSpeed();
	}

	public void ResetPosition()
	{
		// Keeps x and snaps local y to the current line without a tween.
		transform.localPosition = new Vector2(transform.localPosition.x, StartYCoordinates[CurrentLine]);
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		// An obstacle on the same line starts a meeting in the corridor unless either side is
		// under hearing.
		if (coll.tag == "Obstacle" && coll.GetComponent<Obstacle>().CurrentLine == CurrentLine)
		{
			if (isUnderRewiew || coll.GetComponent<Obstacle>().isUnderRewiew)
				return;

			corridor.WeAreMeeting(this);
		}
		else if (coll.tag == "Obstacle" && isGoingToLine && !coll.GetComponent<Obstacle>().isUnderRewiew)
		{
			Obstacle other = coll.GetComponent<Obstacle>();
			other.isFacingRight = !other.isFacingRight;
			other.ChooseSpeedAndDirection();
			if (!isReordered)
			{
				isReordered = true;
				currentCrossObstacle = coll.name;
				AddPointsToOrderLayer(25);
			}
		}
		else if (coll.tag == "Obstacle" && coll.GetComponent<Obstacle>().isUnderRewiew && coll.GetComponent<Obstacle>().CurrentLine == CurrentLine)
		{
			ChangeLine();
		}
		if (coll.tag == "Door" && !isGoingToLine && CurrentLine == 3)
		{
			ChangeLine();
		}
	}

	private void OnTriggerStay2D(Collider2D coll)
	{
		// Catches overlap with an obstacle already under hearing on this line. isColideWithHearing
		// allows one such line change per activation, since OnEnable clears it.
		if (coll.tag == "Obstacle" && coll.GetComponent<Obstacle>().isUnderRewiew && coll.GetComponent<Obstacle>().CurrentLine == CurrentLine && !isColideWithHearing)
		{
			isColideWithHearing = true;
			ChangeLine();
		}
	}

	private void OnTriggerExit2D(Collider2D coll)
	{		
		// Only the collider whose name was stored when the bonus was added removes it, so the +25
		// and -25 stay paired.
		if (isReordered && coll.tag == "Obstacle" && coll.name == currentCrossObstacle)
		{
			isReordered = false;
			AddPointsToOrderLayer(-25);
		}
	}

	public void SetLineLayer(int layerIndex)
	{
		foreach (var spriteRenderer in SpritesToReorder)
			spriteRenderer.sortingLayerName = "Line_" + layerIndex;
	}

	public void AddPointsToOrderLayer(int points)
	{
		foreach (var spriteRenderer in SpritesToReorder)
			spriteRenderer.sortingOrder += points;
	}

	public void AllowMoving()
	{
		canMove = true;
	}

	public void SetCrunchExitDoorPosition(Transform position)
	{
		tempExitPosition = position;
	}

	public void SetTempLinePosition(float yCoordinate)
	{
		tempLinePosition = yCoordinate;
	}

	public void SetCurrentLineNumber(int number)
	{
		CurrentLine = number;
	}

	public void ChangeLine()
	{
		switch (CurrentLine)
		{
			case 3:
				CurrentLine = 2;
				transform.DOLocalMoveY(StartYCoordinates[CurrentLine], 0.5f);
				break;
			case 2:
				CurrentLine = 1;
				transform.DOLocalMoveY(StartYCoordinates[CurrentLine], 0.5f);
				break;
			case 1:
				CurrentLine = 2;
				transform.DOLocalMoveY(StartYCoordinates[CurrentLine], 0.5f);
				break;
		}
		SetLineLayer(CurrentLine);
	}

	/// <summary>
	/// Coroutine that reads tempExitPosition and, through Crutching, tempLinePosition, so
	/// SetCrunchExitDoorPosition and SetTempLinePosition must run first.
	/// </summary>
	public IEnumerator StartToCrutch()
	{
		gameObject.SetActive(true);
		isGoingToLine = true;
		// Subtracting (0.7, -0.4) puts it 0.7 left of and 0.4 above the exit transform. Parenting
		// to the exit then makes the later local tweens door-relative.
		transform.position = tempExitPosition.position - new Vector3(0.7f, -0.4f);
		transform.SetParent(tempExitPosition);
		yield return new WaitForSeconds(0.38f);
		transform.DOLocalMove(new Vector3(-0.787f, -0.5f), 1f);
		// Drawn 150 orders higher while passing the door, and the completion callback removes this
		// again.
		AddPointsToOrderLayer(150);
		// When the walk-out ends, it switches to layer 3, returns to its original parent, picks a
		// random facing and starts moving.
		transform.DOLocalMoveX(-1.33f, 1f).OnComplete(() => {
			isDoorOpened = true;
			SetLineLayer(3);
			AddPointsToOrderLayer(-150);
			transform.SetParent(startParent);
			isFacingRight = Random.Range(0, 2) == 1 ? true : false;
			canMove = true;
			Crutching();
		});
	}

	private void Crutching()
	{
		// Length of the vertical walk by line: 7 s for 0, 6 s for 1, 3 s for 2, and 0 for any
		// other line.
		var duration = 0f;
		switch (CurrentLine)
		{
			case 0:
				duration = 7f;
				break;
			case 1:
				duration = 6f;
				break;
			case 2:
				duration = 3f;
				break;
		}
		ChooseSpeedAndDirection();
		// isGoingToLine stays true until this world-y tween completes, unless StopCrutching kills
		// it first.
		transform.DOMoveY(tempLinePosition, duration).OnComplete(() => {
			isGoingToLine = false;
		});
	}

	public void SetNewLine(int lineIndex)
	{
		SetCurrentLineNumber(lineIndex);
		SetLineLayer(lineIndex);
		transform.DOMoveY(StartYCoordinates[lineIndex], 0.5f);
	}

	public void StopCrutching()
	{
		isGoingToLine = false;
		// DOKill cancels every tween on this transform, including one started by ChangeLine.
		transform.DOKill();
	}

	public void StartHearing()
	{
		canMove = false;
		isFacingRight = false;
		GetComponent<Animator>().SetBool("IsHearing", true);
		transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		// Jumps to the hearing spot of the current line, so HearingPositions needs an entry for
		// each line used.
		transform.localPosition = HearingPositions[CurrentLine];
	}

	public void EndHearing()
	{
		// Movement resumes with the last speedTemp, which StartHearing does not change.
		canMove = true;
		isUnderRewiew = false;
		GetComponent<Animator>().SetBool("IsHearing", false);
	}
}
