/*
 * Runs a side-scrolling corridor level in which background segments scroll left and wrap around, a
 * coroutine alternates between spawning patient and static obstacles onto three lines, and up or
 * down swipes move Evdavio between those lines. Meeting a patient starts a hearing sequence (fade,
 * camera zoom, voice line, phonendoscope), after which spawning and scrolling resume. The hearing
 * panel's target types are chosen in InitHearingTarget, and InitializePatients splits the pooled
 * patients by those types, so the panel must be set first. When every target is heard, Win sets
 * IsFinishing. Scrolling then places the lift behind the nearest off-screen door, and the lift's
 * anchor event stops everything and sends Evdavio to it. Obstacles are pooled children of
 * containers that are switched on and off and flagged IsOnGameField, never created.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Extensions;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class Corridor : MonoBehaviour
{
	/// <summary>
	/// Generator flips between these two kinds on every spawning pass.
	/// </summary>
	public enum ObstacleType
	{
	    SickPatient,
	    StaticObstacle
	}
	
	/// <summary>
	/// InitHearingTarget casts the loop indexes 0 to count-1 to this enum, so the values must stay
	/// contiguous from zero.
	/// </summary>
	public enum ObstaclePatientType
	{
		CrutchHippo,
		CrutchJiraffe,
		CrutchLeo,
		KresloCat,
		KresloFox,
		KresloJiraffe,
		KatalkaLeo,
		KatalkaRacoon
	}

	/// <summary>
	/// Assigned only when no instance exists yet, so the first Corridor to wake keeps the slot.
	/// </summary>
	public static Corridor Instance;

	[SerializeField] private CorridorLift _lift;
	public Image Fader;
	public PeppasControllerCorridor Evdavio;
	public float SpawningX = 11;
	[Tooltip("Значення різниться в залежності від вибраної скрадності")]public float SpawningRate = 4;
	public float LeftBorder = -12;
	/// <summary>
	/// Background segments that Scrolling moves from the left edge to the right end of the chain
	/// once they scroll out of view.
	/// </summary>
	public List<ScrollingElement> ScrollingElements;
	
	[SerializeField] private Transform _patientsObstaclesContainer;
	private List<Obstacle> _allAvailablePetients;
	/// <summary>
	/// Patients whose type appears on the hearing panel; _otherPatients holds the rest, and
	/// _spawnPatientChance draws 1, 2 or 3, where 1 or 2 picks from this list.
	/// </summary>
	private RandomList<Obstacle> _targetPatients;
	private RandomList<Obstacle> _otherPatients;
	private RandomList<int> _spawnPatientChance;

	[SerializeField] private Transform _staticObstaclesContainer;
	private RandomizedCorridorObstaclesGroup<StaticObstacle> _randomizedStaticObstacles;

	public float ScrollingSpeed;

	/// <summary>
	/// LineCoordinates and CamPositions are indexed by line numbers 1 to 3, so each needs at least
	/// four entries; index 0 is not read here.
	/// </summary>
	public float[] LineCoordinates;
	public Vector3[] CamPositions;
	public Image[] Health;

	public int counterPhonendoscope;
	public bool isLoose;
	public bool isWin;
	private bool isLiftStarted;
	private bool stopScrolling;
	private bool stopSpawning;
	private int obstaclesToWin = 3;
	private int maxObstacle = 3;
	/// <summary>
	/// Extra distance past the cached left camera border that a segment's right edge must travel
	/// before it wraps.
	/// </summary>
	private float _scrollOffset = 2;
	public bool IsFinishing;
	public bool IsBuzy;
	[HideInInspector]
	public bool IsRelativeSpeed = true;

	/// <summary>
	/// Kept in the range 1 to 3 by LineControll; tempLineValue holds the value before a swipe so
	/// that a change can be detected.
	/// </summary>
	private int currentLineNumber;
	private int tempLineValue;
	private int prevSpawnLine;

	private List<Transform> spawningPoints;
	private float _leftCameraBorder;

	private ObstacleType _previousObstacleType;

	/// <summary>
	/// Set by StartHearing, then read by the fade callback and by EndHearing.
	/// </summary>
	private Obstacle hearingObstacle;

	/// <summary>
	/// Collects obstacles reported by WeAreMeeting until a pair is complete.
	/// </summary>
	private List<Obstacle> meetingContainer;

	private RandomList<string> _waitingPersons;
	private RandomList<int> _randomizedLinesIndexes;

	private Camera _camera;

	[SerializeField] private HearedPatientsPanel _patientsPanel;

	[SerializeField] private Pholendoscope _phonendoscope;

	private int _currentHearedPatient;

	private void Awake()
	{
		if (!Instance)
			Instance = this;

		// The left screen edge is cached once, so later camera moves such as the hearing zoom do
		// not shift the wrap point.
		_leftCameraBorder = OBTAVEL.GetScreen.left;
		_camera = Camera.main;

		Application.targetFrameRate = 60;

		// Both handlers run in subscription order, so spawning and scrolling are already stopped
		// when StartWalkToLift runs.
		_lift.OnAnchorReachedScreen += StopSpawnAndScrolling;
		_lift.OnAnchorReachedScreen += StartWalkToLift;
		_waitingPersons = new RandomList<string>(new List<string>
			                                         {
				                                         "Cat_mama",
														 "Fox_mama",
														 "Jiraffe_mama",
														 "Dog_mama",
														 "Racoon_mama"});
		_randomizedLinesIndexes = new RandomList<int>(new List<int>()
		                                              {
														  1,
														  2,
														  3
		                                              });
		// The integer Range gives 0, 1 or 2. With 0 the previous type is SickPatient, and
		// Generator's flip makes the first spawn a static obstacle: that is 1 chance in 3,
		// otherwise the first spawn is a patient.
		_previousObstacleType = Random.Range(0, 3) == 0 ? ObstacleType.SickPatient : ObstacleType.StaticObstacle;
	}

	void Start()
	{
		OBTAVEL.BufferManager.SetVar(BufferManagerVars.CabinetState, "Start");
		meetingContainer = new List<Obstacle>();
		spawningPoints = new List<Transform>();
		currentLineNumber = 1;
		// This must run before InitializePatients, which asks the panel which types are targets.
		InitHearingTarget();
		InitializePatients();
		InitializeStaticObstacles();
		StartCoroutine(Generator());
		foreach (ScrollingElement element in ScrollingElements)
		{
			element.PatientSet(_waitingPersons.Get());
		}
	}

	private void InitHearingTarget()
	{
		int personTypesCount = System.Enum.GetValues(typeof(ObstaclePatientType)).Length;
		List<ObstaclePatientType> availableTypes = new List<ObstaclePatientType>(personTypesCount);

		for (int i = 0; i < personTypesCount; i++)
		{
			availableTypes.Add((ObstaclePatientType) i);
		}

		// The panel is filled with ImagesCount draws from all enum values.
		RandomList<ObstaclePatientType> randomizedTypes = new RandomList<ObstaclePatientType>(availableTypes);

		List<ObstaclePatientType> typesToSet = new List<ObstaclePatientType>();
		for (int i = 0; i < _patientsPanel.ImagesCount; i++)
		{
			typesToSet.Add(randomizedTypes.Get());
		}

		_patientsPanel.SetPatientsToHear(typesToSet);
		// Hearing every target image ends the level through Win.
		_patientsPanel.OnAllPatientsHeared += Win;
	}

	void Update()
	{
		Scrolling();
	}

	/// <summary>
	/// Reads the swipe state every frame: up raises the line number and down lowers it.
	/// </summary>
	void LateUpdate()
	{
		if (InputController.SwipeState == SwipeStates.Up)
			LineControll(true);
		else if (InputController.SwipeState == SwipeStates.Down)
			LineControll(false);
	}



	/// <summary>
	/// The fade-out is scheduled 0.5 s after the call, whatever inDuration is.
	/// </summary>
	public void FadeScreen(float inDuration, float outDuration)
	{
		Fader.DOFade(1, inDuration);
		DelayedCallHandler.Invoke(this, () => Fader.DOFade(0, outDuration), 0.5f);
		
	}

    public void FadeScreen(float inDuration)
    {
        Fader.DOFade(1, inDuration);
    }

    public void EvdavioRepair()
    {
        if (isLoose)
            return;
        SetRelativeObstaclesSpeed();
        stopScrolling = false;
        stopSpawning = false;
        if (PeppasControllerCorridor.Instance.CurrentLine == 1)
            LineControll(true);
        else
            LineControll(false);
    }

	/// <summary>
	/// IsFinishing is picked up by Scrolling on the next Update, which places the lift.
	/// </summary>
	public void Win()
	{
		isWin = true;
		IsFinishing = true;
	}

	public void FadeScreenHearing(float inDuration, float outDuration)
	{
		// The zoom and the obstacle's hearing start only once the screen is fully faded, which
		// hides the camera jump.
		Fader.DOFade(1, inDuration).OnComplete(() =>
		{
			ZoomCamera();

			hearingObstacle.StartHearing();
			Fader.DOFade(0, outDuration);
		});
	}

	/// <summary>
	/// Stops play and fades in over 0.3 s. Two seconds later, if the patient's type is on the panel
	/// and not yet heard, Evdavio talks, a voice line plays, and when its duration has passed
	/// EndHearing runs and then sends the phonendoscope to that panel image. Otherwise EndHearing
	/// runs at once. patientImage is null for non-target types.
	/// </summary>
	public void StartHearing(Obstacle obstacleBehaviour)
	{
		hearingObstacle = obstacleBehaviour;
		StopSpawnAndScrolling();
		FadeScreenHearing(0.3f, 0.3f);
		ObstaclePatientType obstacleType = obstacleBehaviour.GetComponent<TypedCorridorPatient>().PatientType;
		HearedPatientImage patientImage = _patientsPanel.GetPatientImageByType(obstacleType);
		
		DelayedCallHandler.Invoke(this, () =>
		{
			Evdavio.AnimController.SetBool("Hearing", false);
			if (patientImage != null && patientImage.IsHeared == false)
			{
				Evdavio.AnimController.SetTrigger("Talk");
				// The integer Range picks one of the suffixes 47, 48 or 49.
				float duration = AudioController.PlayVoice("hp-" + Random.Range(47, 50));
				DelayedCallHandler.Invoke(this, () =>
				{
					EndHearing(() =>
					{
						_phonendoscope.MoveTo(Evdavio.transform, patientImage);
					});
				}, duration);
			}
			else
			{
				EndHearing();
			}
		}, 2f);
	}
	
	/// <summary>
	/// Tweens the camera back to ortho size 5 at (0, 0, -20) over 1 s. The obstacle is released,
	/// play resumes (skipped if isLoose) and the callback runs only after the move completes.
	/// </summary>
	public void EndHearing(System.Action onHearingComplete = null)
	{
		_camera.DOOrthoSize(5, 1);
		Evdavio.AnimController.SetTrigger("Idle");
		
		_camera.transform.DOMove(new Vector3(0, 0, -20), 1).OnComplete(() =>
		                                                               {
				                                                               hearingObstacle.EndHearing();
				                                                               StartSpawnAndScrolling();
				                                                               Evdavio.EndHearing();
				                                                               onHearingComplete?.Invoke();
		                                                               });
	}

	public void ZoomCamera()
	{
		_camera.orthographicSize = 3;
		// Size 3 is the close-up; EndHearing restores 5.
		_camera.transform.position = CamPositions[currentLineNumber];
	}

	/// <summary>
	/// Places the lift at the door with the smallest lift x among those whose NearestObject sprites
	/// all begin right of the screen. A door with no NearestObject entries also qualifies, because
	/// All is true on an empty set. At least one door must qualify, or First throws.
	/// </summary>
	private void SetLiftToClosestPoint()
	{
		List<CoridorDoor> availableDoors = new List<CoridorDoor>();
		for (int i = 0; i < ScrollingElements.Count; i++)
		        availableDoors.AddRange(ScrollingElements[i].Doors);
		IEnumerable<CoridorDoor> invisibleDoors = availableDoors.Where(door => door.NearestObject.All(sp => sp.bounds.min.x > GetScreen.right));
		
		CoridorDoor nearest = invisibleDoors.First(door => door.LiftPosition.position.x == invisibleDoors.Min(m => m.LiftPosition.position.x));
		
		foreach (SpriteRenderer spriteRenderer in nearest.NearestObject)
		{
			spriteRenderer.gameObject.SetActive(false);
		}
		
		_lift.SetLiftToPoint(nearest.LiftPosition);
		// Spawning stops and everything off-screen is disabled, so nothing appears between Evdavio
		// and the lift.
		stopSpawning = true;
		TurnOfInvisibleObstacles();
	}

	public void StartWalkToLift()
	{
		stopScrolling = true;
		Evdavio.LiftOpening(_lift);
		foreach (Obstacle patient in _allAvailablePetients)
		{
			if (patient.IsOnGameField)
			{
				patient.SetNonRelativeSpeed();
			}
		}
	}

	/// <summary>
	/// Obstacles right of the screen are only deactivated; their IsOnGameField flag is left
	/// unchanged.
	/// </summary>
	private void TurnOfInvisibleObstacles()
	{
		float rightBorder = GetScreen.right;
		foreach (Obstacle patient in _allAvailablePetients)
		{
			if (patient.transform.position.x > rightBorder)
				patient.gameObject.SetActive(false);
		}
		foreach (StaticObstacle obstacle in _randomizedStaticObstacles.AllPatients)
		{
			if (obstacle.transform.position.x > rightBorder)
				obstacle.gameObject.SetActive(false);
		}
	}

	public void StopSpawnAndScrolling()
	{
		stopScrolling = true;
		stopSpawning = true;
		SetNonRelativeObstaclesSpeed();
	}

	public void StartSpawnAndScrolling()
	{
		if (isLoose)
			return;
		stopScrolling = false;
		stopSpawning = false;
		SetRelativeObstaclesSpeed();
	}

	public void SetRelativeObstaclesSpeed()
	{
		if (isLoose)
			return;
		SetRelativePatientsSpeed();
		AllowStaticObstaclesMoving();
		IsRelativeSpeed = true;
	}
	
	public void SetNonRelativeObstaclesSpeed()
	{
		SetNonRelativePatientsSpeed();
		StopStaticObstacles();
		IsRelativeSpeed = false;
	}

	/// <summary>
	/// When spawning is stopped the type does not flip; while Evdavio heads to the lift it flips
	/// but nothing spawns. SpawningRate is read on each pass, so a change applies at the next wait.
	/// Each pass starts a new coroutine instead of looping.
	/// </summary>
	IEnumerator Generator()
	{
		if (!stopSpawning)
		{
			ObstacleType newSpawnType = _previousObstacleType == ObstacleType.SickPatient
				                            ? ObstacleType.StaticObstacle
				                            : ObstacleType.SickPatient;
			_previousObstacleType = newSpawnType;
			
			if (newSpawnType == ObstacleType.SickPatient && !Evdavio.IsGoingToLift)
			{
				SpawnPatientObstacle();
			}
			else if (!Evdavio.IsGoingToLift)
			{
				SpawnStaticObstacle();
			}
		}
		yield return new WaitForSeconds(SpawningRate);
		StartCoroutine(Generator());
	}

	public void LineControll(bool isIncreasing)
	{
		if (stopScrolling)
			return;
		tempLineValue = currentLineNumber;
		if (isIncreasing)
		{
            if (currentLineNumber != 3)
                currentLineNumber++;
		}
		else
		{
            if (currentLineNumber != 1)
                currentLineNumber--;
		}
		if (currentLineNumber != tempLineValue)
		{
			Evdavio.ChangeLine(LineCoordinates[currentLineNumber]);
			Evdavio.SetLineLayer(currentLineNumber);
		}
	}

	private ScrollingElement GetRightestScrollingElement()
	{
		// When positions tie, the first element in list order wins.
		return ScrollingElements.First(element => element.transform.position.x ==
			ScrollingElements.Max(el => el.transform.position.x));
	}

	public void Scrolling()
	{
		if (!IsFinishing)
		{
			for (int i = 0; i < ScrollingElements.Count; i++)
			{
				ScrollingElement element = ScrollingElements[i];
				// A wrapped segment's center is placed half its width past the rightmost segment's
				// right edge. For example, a right edge at 20 and a width of 10 give a new x of
				// 25, so the two segments touch.
				if (element.SpriteRenderer.bounds.max.x + _scrollOffset < _leftCameraBorder)
				{
					ScrollingElement rightestElement = GetRightestScrollingElement();
					element.transform.position =
						new Vector3(
							rightestElement.SpriteRenderer.bounds.max.x + element.SpriteRenderer.bounds.extents.x,
							element.transform.position.y, element.transform.position.z);
					
				        element.PatientSet(_waitingPersons.Get());
				}

				if (!stopScrolling)
					element.Moving(ScrollingSpeed);
			}
		}
		else
		{
			// isLiftStarted makes sure the lift is placed only once.
			if (!isLiftStarted)
			{
				isLiftStarted = true;
				SetLiftToClosestPoint();
			}
		}
        if (!stopScrolling)
        {
            for (int i = 0; i < ScrollingElements.Count; i++)
            {
                ScrollingElements[i].Moving(ScrollingSpeed);
            }
        }
    }

	public void AddSpawningPoint(Transform position)
	{
		spawningPoints.Add(position);
	}

	public void RemoveSpawningPoint(Transform position)
	{
		spawningPoints.Remove(position);
	}

	/// <summary>
	/// Returns the list itself, so callers that change it change the pool of free door points.
	/// </summary>
	public List<Transform> GetAvailableSpawningPoints()
	{
		return spawningPoints;
	}

	/// <summary>
	/// Every child must carry Obstacle and TypedCorridorPatient components. A patient is a target
	/// when its type is on the panel.
	/// </summary>
	private void InitializePatients()
	{
		_allAvailablePetients = new List<Obstacle>();
		List<Obstacle> otherPatients = new List<Obstacle>();
		List<Obstacle> targetPatients = new List<Obstacle>();
		for (int i = 0; i < _patientsObstaclesContainer.childCount; i++)
		{
			Obstacle patient = _patientsObstaclesContainer.GetChild(i).GetComponent<Obstacle>();
			_allAvailablePetients.Add(patient);
			if (_patientsPanel.IsAnyPatientOfType(patient.GetComponent<TypedCorridorPatient>().PatientType))
			{
				targetPatients.Add(patient);
			}
			else
			{
				otherPatients.Add(patient);
			}
		}

		_targetPatients = new RandomList<Obstacle>(targetPatients);
		_otherPatients = new RandomList<Obstacle>(otherPatients);

		_spawnPatientChance = new RandomList<int>(new List<int>()
		                                          {
			                                          1,
			                                          2,
			                                          3
		                                          });
	}

    private void SpawnPatientObstacle()
    {
        // Nothing spawns while spawning is stopped, while no door point is free, or while any
        // active patient is still ahead of Evdavio.
        if (stopSpawning || spawningPoints.Count <= 0 || IsAnyPatientObstacleOnField())
	        return;

        int randomNumb = _spawnPatientChance.Get();
        Obstacle patientToSpawn = null;
		if (randomNumb == 1 || randomNumb == 2)
		{
			patientToSpawn = _targetPatients.Get();
		}
		else
		{
			patientToSpawn = _otherPatients.Get();
		}
        // If the drawn patient is already active, the first free patient in pool order is used
        // instead, or nothing spawns when none is free.
        if (patientToSpawn.IsOnGameField)
        {
            patientToSpawn = GetAnyPatientObstacle();
            if (patientToSpawn == null)
				return;
        }
        int lineNumber = 0;
        if (patientToSpawn.type == ObsType.Crutch)
        {
            lineNumber = UnityEngine.Random.Range(1, 3);
            patientToSpawn.SetLineLayer(4);
	        int doorPosition = Random.Range(0, spawningPoints.Count);
            patientToSpawn.SetCrunchExitDoorPosition(spawningPoints[doorPosition]);
	        spawningPoints.RemoveAt(doorPosition);
            patientToSpawn.SetTempLinePosition(patientToSpawn.StartYCoordinates[lineNumber]);
            StartCoroutine(patientToSpawn.StartToCrutch());
        }
        else
        {
            lineNumber = UnityEngine.Random.Range(1, 4);
            patientToSpawn.transform.position = new Vector2(SpawningX, patientToSpawn.StartYCoordinates[lineNumber]);
            patientToSpawn.SetLineLayer(lineNumber);
            patientToSpawn.gameObject.SetActive(true);
        }
        patientToSpawn.SetCurrentLineNumber(lineNumber);
        patientToSpawn.IsOnGameField = true;
    }

    private bool IsAnyPatientObstacleOnField()
    {
	    bool anyObstacleOnField = false;
	    foreach (Obstacle obstacle in _allAvailablePetients)
        {
            if (obstacle.IsOnGameField)
            {
                // A patient stops blocking new spawns once it is more than one unit behind
                // Evdavio.
                if (obstacle.transform.position.x > Evdavio.transform.position.x - 1)
                {
	                anyObstacleOnField = true;
	                return anyObstacleOnField;
                }
            }
        }

	    return anyObstacleOnField;
    }

    private Obstacle GetAnyPatientObstacle()
	{
		return _allAvailablePetients.FirstOrDefault(gr => !gr.IsOnGameField);
	}
	
	public void SetNonRelativePatientsSpeed()
	{
		foreach (Obstacle patient in _allAvailablePetients)
		{
			if (patient.IsOnGameField)
			{
				patient.SetNonRelativeSpeed();
			}
		}
	}

	private void SetRelativePatientsSpeed()
	{
		foreach (Obstacle patient in _allAvailablePetients)
		{
			if (patient.IsOnGameField)
			{
				patient.SetRelativeSpeed();
			}
		}
	}

    public void RemovePatientObstacle(Obstacle item)
    {
        item.gameObject.SetActive(false);
        item.IsOnGameField = false;
    }

    /// <summary>
    /// When a second obstacle arrives, only the first is changed: it gains 30 order-layer points,
    /// turns around and picks a new speed. The list is then cleared for the next pair.
    /// </summary>
    public void WeAreMeeting(Obstacle item)
    {
        meetingContainer.Add(item);
        if (meetingContainer.Count > 1)
        {
            meetingContainer[0].AddPointsToOrderLayer(30);
            meetingContainer[0].isFacingRight = !meetingContainer[0].isFacingRight;
            meetingContainer[0].ChooseSpeedAndDirection();
            meetingContainer.Clear();
        }
    }

    private void InitializeStaticObstacles()
    {
	    _randomizedStaticObstacles = new RandomizedCorridorObstaclesGroup<StaticObstacle>();
	    // Every child must carry a StaticObstacle component.
	    for (int i = 0; i < _staticObstaclesContainer.childCount; i++)
	    {
		    StaticObstacle obstacle = _staticObstaclesContainer.GetChild(i).GetComponent<StaticObstacle>();
		    _randomizedStaticObstacles.AddObstacle(obstacle);
	    }
    }

    private void SpawnStaticObstacle()
    {
	 	if(stopSpawning)
	 		return;

	 	if (_randomizedStaticObstacles.AllPatients.Any(obstacle => !obstacle.IsOnGameField))
        {
            // The line comes from the 1 to 3 list, and one value sets the line number, the sort
            // layer and the position.
            int lineNumber = _randomizedLinesIndexes.Get();
			 StaticObstacle staticObstacle = _randomizedStaticObstacles.GetRandomizedObstacle();
            staticObstacle.IsOnGameField = true;
            staticObstacle.gameObject.SetActive(true);
            staticObstacle.SetCurrentLineNumber(lineNumber);
            staticObstacle.SetLineLayer(lineNumber);
            staticObstacle.SetPosition(lineNumber, true);
	        staticObstacle.AllowMoving();
        }
    }

    private void AllowStaticObstaclesMoving()
    {
	    foreach (StaticObstacle obstacle in _randomizedStaticObstacles.AllPatients)
	    {
		    // The check does not depend on the obstacle, so either every obstacle is allowed to
		    // move or none is.
		    if(PeppasControllerCorridor.Instance.IsGoingToLift)
			    break;
		    obstacle.AllowMoving();
	    }
    }

    public void StopStaticObstacles()
    {
	    foreach (StaticObstacle obstacle in _randomizedStaticObstacles.AllPatients)
		    obstacle.StopMoving();
    }

    public void RemoveStaticObstacle(StaticObstacle item)
    {
	    item.gameObject.SetActive(false);
	    item.IsOnGameField = false;
    }
}
