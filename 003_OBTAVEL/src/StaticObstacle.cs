/*
 * Obstacle that scrolls left at the corridor's scrolling speed once AllowMoving is called. When it
 * passes the left border it stops and reports itself to the corridor for removal. SetPosition
 * places it at the spawning x on a line. Its line number and drawing layer are what the player and
 * moving obstacles compare on collision.
 */
using UnityEngine;

public class StaticObstacle : MonoBehaviour {

	[SerializeField] public int CurrentLine;
	[SerializeField] public float[] StartYCoordinates;
	private Rigidbody2D rigidBody;
	private float leftBorder;
	private SpriteRenderer spriteRenderer;
	private Vector2 tempVector;
	private bool canMove;
	private float speed;

	public bool IsOnGameField { get; set; }

	private void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		rigidBody = GetComponent<Rigidbody2D>();
	}

	private void Start()
	{
		leftBorder = Corridor.Instance.LeftBorder;
		// Read once in Start, so later changes to the corridor's scrolling speed do not reach it.
		speed = Corridor.Instance.ScrollingSpeed;
	}

	private void Update()
	{
		if (canMove)
		{
			tempVector.Set(transform.position.x - speed * Time.deltaTime, transform.position.y);
			rigidBody.MovePosition(tempVector);
			if (transform.position.x <= leftBorder)
			{
				// Stopping first keeps Update from reporting the removal again on later frames.
				StopMoving();
				Corridor.Instance.RemoveStaticObstacle(this);
			}
		}
	}

	public void StopMoving()
	{
		canMove = false;
	}

	public void AllowMoving()
	{
		canMove = true;
	}

	public void SetPosition(int number, bool isStatic)
	{
		if (isStatic) 
		{
			// The static variant sits 1 unit left of the spawning x.
			transform.localPosition = new Vector2(Corridor.Instance.SpawningX - 1f, StartYCoordinates[number]);
		} 
		else 
		{
			transform.localPosition = new Vector2(Corridor.Instance.SpawningX, StartYCoordinates[number]);
		}
	}

	public void SetCurrentLineNumber(int number)
	{
		CurrentLine = number;
	}

	public void SetLineLayer(int layerIndex)
	{
		spriteRenderer.sortingLayerName = "Line_" + layerIndex;
	}
}
