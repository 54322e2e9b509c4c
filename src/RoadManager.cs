/*
 * Runs the driving loop. The bus only moves sideways, while road segments, bus stops and both
 * terminal ports slide toward -z by the distance covered each frame. Update turns InputManager
 * state into speed, heat and steering, recycles seven road segments in a ring and spaces bus stops
 * evenly. On reaching the destination it scores a point and waits for the horn. SetEndPointBusPort
 * needs the RoadSegments array filled in Start; it swaps the destination city each leg and resets
 * segments, stop spacing and passengers.
 */
using UnityEngine;

public class RoadManager : MonoBehaviour
{
	public const float ListToTheLeftRate = 1f;
	public const float LeftRightTurnRate = 5f;
	private const float c_TucsonToLasVegas = 579363.8f; // Drivetime (30 hours -> 8 hOurs)
    private const float c_TucsonToLasVegasInMiles = 360f;
	private const int c_NumRoadSegments = 7; // Number of road segments to use.
	InputManager m_inputMgr;
	GameObject m_roadSeg1;
	GameObject m_bus;
	public GameObject[] RoadSegments;
	public GameObject BusPortTuscon;
	public GameObject BusPortLasVegas;
	public float DifficultlyMod = 1f;
	public bool OffRoad;
	public float DistanceTravelled;
    public float Speed;
    public int NumPassengersLeftToSpawn = 32;
    public float SteeringWheel;
	public Transform StartWheelTransform;
	Quaternion m_startWheelQuaternion;
	BusAnimHandler m_busAnim;
	public int PointsScored;
    public float ProportionalDistanceInMiles;
    public float DifficultyAdjustedDistance;
    public bool DoorOpen;
	bool m_isPaused = false;
    public float BusStopSpawnDistance;
    public double BusStopNextPosition;
    int m_numPassengersToSpawnThisRun;
    public bool GameOver { get; private set; }
    public string PlayerName;

    /// Heat level between 0 and 1
    public float HeatLevel = -10.0f;

    /// Used to track if the scene was loaded.
    public bool SceneWasLoaded = true;

    private GameObject m_gotPointText;
    public bool GotPoint { get; private set; }

	void Start ()
	{
		if (SceneWasLoaded)
		{
            // With no saved Difficulty, GetFloat returns 0, which the guard further down replaces
            // with 1.
            DifficultlyMod = PlayerPrefs.GetFloat("Difficulty");
            PlayerName = PlayerPrefs.GetString("PlayerName");
        }
        Screen.lockCursor = true;
		m_inputMgr = GameObject.Find("InputMgr").GetComponent<InputManager>();
		m_bus = GameObject.Find("Bus");
		StartWheelTransform = GameObject.Find("ik_SteeringWheel").transform;
		m_roadSeg1 = Resources.Load<GameObject>("RoadSeg1");
		m_busAnim = m_bus.GetComponent<BusAnimHandler>();
		BusPortTuscon = GameObject.Find("busStationTuscon");
		BusPortLasVegas = GameObject.Find("busStationVegas");
        m_gotPointText = GameObject.Find("GotPoint");
        // Found while it is still active, since GameObject.Find skips inactive objects, and hidden
        // until a point is scored.
        m_gotPointText.SetActive(false);
		DistanceTravelled = 0;
		RoadSegments = new GameObject[c_NumRoadSegments];
		for (int nSeg = 0; nSeg < RoadSegments.Length; ++nSeg)
		{
			Instantiate(m_roadSeg1, new Vector3(0, 0, nSeg * 200), Quaternion.identity);
		}
        
        // Setup the RoadSegments array.
		GameObject[] objList = Object.FindObjectsOfType<GameObject>();
		// ctr follows the order FindObjectsOfType returns, so a segment's index need not match its
		// spawn z; SetEndPointBusPort repositions the segments by index afterwards.
		int ctr = 0;
		foreach (GameObject go in objList)
		{
			if (go.name.StartsWith("RoadSeg1"))
			{
				go.name = go.name + " #" + ctr;
				RoadSegments[ctr++] = go;
			}
		}
		m_startWheelQuaternion = StartWheelTransform.localRotation;
		Speed = 0f;

        // Make sure difficulty gets set.
        if (DifficultlyMod <= 0)
        {
            Debug.LogError("DifficultlyMod set below or equal to 0. Shouldn't be possible.");
            DifficultlyMod = 1;
        }
        DifficultyAdjustedDistance = c_TucsonToLasVegas*DifficultlyMod;

        // Make it an even multiple of 100 (a multiple of 200)
        int convertToInt = (int)(DifficultyAdjustedDistance / 100.0f);
        // For example, difficulty 0.2 gives 115872.76, which truncates to 1158 and stays as
        // 115800; difficulty 0.03 gives 173, bumped to 174, which becomes 17400.
        if (convertToInt % 2 != 0)
        {
            convertToInt++;
        }
        DifficultyAdjustedDistance = convertToInt*100;

        SetEndPointBusPort();
	}

	void Update ()
	{
        
		if (!GameOver && !GotPoint)
		{
            if (m_inputMgr.Accelerate)
            {
                if (!m_isPaused)
                {
                    Screen.lockCursor = true;
                }
                // Acceleration adds 0.3 per second, so full speed 1 takes about 3.3 s from rest;
                // braking removes 1.5 per second and coasting removes 0.3.
                Speed += Time.deltaTime * 0.3f;
            }
            if (m_inputMgr.Brake)
            {
                Speed -= Time.deltaTime * 1.5f;
            }
            else if (!m_inputMgr.Accelerate)
            {
                Speed -= Time.deltaTime * 0.3f;
            }
            if (Speed > 1f)
            {
                Speed = 1f;
            }
            if (Speed < 0f)
            {
                Speed = 0f;
            }

            // Adjust heat level
            if (Speed <= 0.1)
            {
                // HeatLevel starts at -10, so about 50 s at or below 0.1 speed pass before it
                // turns positive; driving faster clamps any negative value to 0 at once.
                HeatLevel += Time.deltaTime * 0.2f;
            }
            else if (Speed > 0.1)
            {
                HeatLevel -= Time.deltaTime * 0.05f;
                if (HeatLevel < 0)
                {
                    HeatLevel = 0;
                }
            }

            // Check for bus offroad
            if (m_bus.transform.position.x > 8f)
            {
                // More than 8 units to either side, Speed is replaced by the distance of HeatLevel
                // from 1, so heat 0.3 gives 0.7, and heat keeps rising.
                Speed = System.Math.Abs(1f - HeatLevel);
                HeatLevel += Time.deltaTime*0.2f;
                OffRoad = true;
            }
            else if (m_bus.transform.position.x < -8f)
            {
                Speed = System.Math.Abs(1f - HeatLevel);
                HeatLevel += Time.deltaTime * 0.2f;
                OffRoad = true;
            }
            else
            {
                OffRoad = false;
            }


			// At Speed 1 this covers 20.1168 units per second, so a 115800-unit leg takes about
			// 5756 s.
			DistanceTravelled += FortyFiveMPHInMs() * Time.deltaTime * Speed;
			// Shows again the last segment that SetEndPointBusPort hid, during the 100 to 110
			// window early in a leg.
			if (DistanceTravelled > 100 && DistanceTravelled < 110)
			{
				RoadSegments[c_NumRoadSegments - 1].SetActive(true);
			}
			
            
			BusPortLasVegas.transform.position = BusPortLasVegas.transform.position - new Vector3(0, 0, FortyFiveMPHInMs() * Time.deltaTime * Speed);
			BusPortTuscon.transform.position = BusPortTuscon.transform.position - new Vector3(0, 0, FortyFiveMPHInMs() * Time.deltaTime * Speed);
            
			for (int i = 0; i < c_NumRoadSegments; i++)
			{
				RoadSegments[i].transform.position = RoadSegments[i].transform.position - new Vector3(0, 0, FortyFiveMPHInMs() * Time.deltaTime * Speed);
				// DistanceTravelled plus z is a segment's place along the route; more than 100
				// past the destination port, the segment is hidden so no road shows beyond it.
				if (DistanceTravelled + RoadSegments[i].transform.position.z > DifficultyAdjustedDistance + 100)
				{
					RoadSegments[i].SetActive(false);
				}
				else if (RoadSegments[i].transform.position.z <= -300)
				{
					// A segment 300 behind the bus jumps forward 1400, the length of seven
					// 200-unit segments, which keeps the ring continuous ahead.
					RoadSegments[i].transform.position = RoadSegments[i].transform.position + new Vector3(0, 0, 1400);
                    // Move stop here.
                    if (DistanceTravelled + RoadSegments[i].transform.position.z > BusStopNextPosition)
                    {
                        RoadSegments[i].transform.FindChild("Bus Stop").gameObject.SetActive(true);
                        RoadSegments[i].transform.FindChild("Bus Stop").GetComponent<BusStop>().ReGenerate();
                        Debug.Log("Rengerating Bus Stop");
                        BusStopNextPosition += BusStopSpawnDistance;
                    }
                    else
                    {
                        if (!RoadSegments[i].transform.FindChild("Bus Stop").gameObject.activeSelf)
                        {
                            RoadSegments[i].transform.FindChild("Bus Stop").gameObject.SetActive(true);
                        }
                        RoadSegments[i].transform.FindChild("Bus Stop").GetComponent<BusStop>().ClearPassengers();
                        RoadSegments[i].transform.FindChild("Bus Stop").gameObject.SetActive(false);

                        Debug.Log("Clearing Bus Stop");
                    }
				}

                // Right after SetEndPointBusPort, the segment placed at 1300 meets this test and
                // is moved by -1400 to about -100, still inactive until the reveal above.
                if (RoadSegments[i].transform.position.z >= 1200)
                    RoadSegments[i].transform.FindChild("Bus Stop").gameObject.SetActive(true);

				if ((RoadSegments[i].transform.position.z) >= 1200)
				{
					RoadSegments[i].transform.position = RoadSegments[i].transform.position + new Vector3(0, 0, -1400);
				}
			}
			ReactToInputs();
            // Whole legs count through PointsScored, plus the current fraction, so halfway through
            // the first leg gives 180 miles.
            ProportionalDistanceInMiles = c_TucsonToLasVegasInMiles*((DistanceTravelled / DifficultyAdjustedDistance) + PointsScored);

            // Can't Overheat.
            if (HeatLevel >= 1.0)
            {
                HeatLevel = 1.0f;
            }

			// The overshoot carries into the next leg instead of resetting to 0, and GotPoint then
			// freezes driving until the horn.
			if (DistanceTravelled >= DifficultyAdjustedDistance)
			{
				PointsScored++;
				DistanceTravelled -= DifficultyAdjustedDistance;
				Speed = 0.0f;
				SetEndPointBusPort();
                GotPoint = true;
                m_gotPointText.SetActive(true);
                
			}
        }
		else if(GameOver)
		{
			if (m_inputMgr.Horn)
			{
				Application.LoadLevel("Menu");
			}
		}
        else if(GotPoint)
        {
            if (m_inputMgr.Horn)
            {
                m_gotPointText.SetActive(false);
                GotPoint = false;
            }
        }

        UpdateDials();
    }

	float FortyFiveMPHInMs()
	{
		return 20.1168f;
	}

    void ReactToInputs()
    {
		// SteeringWheel is the Slerp blend factor; a turn being released or newly pressed restarts
		// it at 0, and it then grows by one per second.
		if (m_inputMgr.TurnRightWasReleased || m_inputMgr.TurnLeftWasReleased)
		{
			SteeringWheel = 0;
		}
		if( SteeringWheel >= 1)
		{
			SteeringWheel = 1;
		}

		if (m_inputMgr.TurnLeft)
		{
			if (m_inputMgr.TurnLeftWasPressed)
			{
				SteeringWheel = 0;
			}
            // The wheel blends toward 45 degrees about local x on the turn side and reaches it
            // once SteeringWheel hits 1, since ListToTheLeftRate is 1.
            m_bus.GetComponent<BusAnimHandler>().steeringWheel.localRotation = Quaternion.Slerp(
				m_bus.GetComponent<BusAnimHandler>().steeringWheel.localRotation,
				m_startWheelQuaternion * Quaternion.Euler(45.0f, 0.0f, 0.0f),
				SteeringWheel / ListToTheLeftRate);
			SteeringWheel += Time.deltaTime;
			// At full speed a held turn moves the bus 5 units per second along -x for left and +x
			// for right.
			m_bus.transform.position = m_bus.transform.position + new Vector3(-LeftRightTurnRate * Time.deltaTime * Speed, 0.0f);
        }
        else if (m_inputMgr.TurnRight)
        {
			if (m_inputMgr.TurnRightWasPressed)
			{
				SteeringWheel = 0;
			}
            m_bus.GetComponent<BusAnimHandler>().steeringWheel.localRotation = Quaternion.Slerp(
				m_bus.GetComponent<BusAnimHandler>().steeringWheel.localRotation,
				m_startWheelQuaternion * Quaternion.Euler(-45.0f, 0.0f, 0.0f),
				SteeringWheel / ListToTheLeftRate);
			SteeringWheel += Time.deltaTime;
			m_bus.transform.position = m_bus.transform.position + new Vector3(LeftRightTurnRate * Time.deltaTime * Speed, 0.0f);
        }
        else if (!m_inputMgr.TurnRight && !m_inputMgr.TurnLeft)
        {
            // With no turn held, the wheel eases back to its start rotation and the bus drifts
            // along +x by ListToTheLeftRate per second at full speed.
            m_bus.GetComponent<BusAnimHandler>().steeringWheel.localRotation = Quaternion.Slerp(
				m_bus.GetComponent<BusAnimHandler>().steeringWheel.localRotation,
				m_startWheelQuaternion,
				SteeringWheel / ListToTheLeftRate);
			SteeringWheel += Time.deltaTime;
			m_bus.transform.position = m_bus.transform.position + new Vector3((Time.deltaTime * Speed) * ListToTheLeftRate, 0.0f);
        }

		if (m_inputMgr.OperateDoor)
		{
			DoorOpen = !DoorOpen;
			m_busAnim.OpenCloseDoors();
		}
    }

    void UpdateDials()
    {
		// Speed 0..1 maps to 0..120 degrees; fuel falls from 90 to 0 across a leg, and heat reads
		// 90 per unit but 0 while negative.
		m_busAnim.dialRot = Speed * 120;
		m_busAnim.fuelDialRot = (90 * (1 - (DistanceTravelled / DifficultyAdjustedDistance)));		
		if (HeatLevel < 0)
		{
			m_busAnim.heatDialRot = 0;
		}
		else
		{
			m_busAnim.heatDialRot = 90 * HeatLevel;
		}
    }

    void SetEndPointBusPort()
    {
        // An odd score makes Tucson the far port, an even one makes Las Vegas the far port, so
        // each leg heads to the other city; the far port is turned 180 degrees.
        if (PointsScored % 2 != 0)
        {
            BusPortTuscon.SetActive( true);
            BusPortLasVegas.SetActive(true);

            BusPortTuscon.transform.position = new Vector3(0, 0, DifficultyAdjustedDistance);
            BusPortTuscon.transform.rotation = Quaternion.Euler(0, 180, 0);

            BusPortLasVegas.transform.position = new Vector3(0, 0, 0);
            BusPortLasVegas.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            BusPortTuscon.SetActive(true);
            BusPortLasVegas.SetActive(true);

            BusPortLasVegas.transform.position = new Vector3(0, 0, DifficultyAdjustedDistance);
            BusPortLasVegas.transform.rotation = Quaternion.Euler(0, 180, 0);

            BusPortTuscon.transform.position = new Vector3(0, 0, 0);
            BusPortTuscon.transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        for (int i = 0; i < c_NumRoadSegments; i++)
        {
            RoadSegments[i].SetActive(true);
            // Segments restart 100 units ahead at 200 spacing, from z 100 to 1300, with the last
            // one hidden until the reveal in Update.
            RoadSegments[i].transform.position = new Vector3(0, 0, (i * 200)+100);
		}
        RoadSegments[c_NumRoadSegments - 1].SetActive(false);


        // Int Range excludes its max, giving 20 to 31 stops per leg; for example, 25 stops over
        // 115800 gives a spacing of 4632.
        m_numPassengersToSpawnThisRun = UnityEngine.Random.Range(20, 32);
        BusStopSpawnDistance = DifficultyAdjustedDistance / m_numPassengersToSpawnThisRun;
        BusStopNextPosition = BusStopSpawnDistance;


        Debug.Log("Player Name: " + PlayerName + " Difficulty: " + DifficultlyMod);
        Debug.Log("Distance to Destination: " + DifficultyAdjustedDistance);

        m_bus.GetComponentInChildren<PassengerManager>().ClearAll();

    }

    void PauseGame() {
		m_isPaused = !m_isPaused;
		if(m_isPaused)
		{
			// timeScale 0 makes Time.deltaTime 0, which freezes speed, heat, distance and road
			// motion in Update.
			Time.timeScale = 0;
			Screen.lockCursor = false;
		}
		else
		{
			Time.timeScale = 1f;
			Screen.lockCursor = true;
		}
    }

}
