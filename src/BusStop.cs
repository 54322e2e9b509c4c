/*
 * Manages the passengers waiting at one stop. ReGenerate adopts passenger children already
 * present, or otherwise spawns a random number drawn from RoadManager's remaining passenger
 * budget. Update boards them all at once when the bus is near, nearly stopped and has its door
 * open. It then passes the count to the bus's PassengerManager and destroys the waiting objects.
 */
using UnityEngine;

public class BusStop : MonoBehaviour
{
    private GameObject[] passengers;
    private int count;
    public GameObject passengerPrefab;
    public Transform[] spawns;
    public float BusStopLoadUpDistance = 15;
    private RoadManager m_roadMgr;
    public bool CanTrigger;

    private GameObject Bus;

    void Awake()
    {
        Bus = GameObject.Find("Bus");

        m_roadMgr = GameObject.Find("RoadMgr").GetComponent<RoadManager>();
        ReGenerate();
    }

    public void ReGenerate()
    {
        PassengerHandler[] passengerHandlers = transform.GetComponentsInChildren<PassengerHandler>();
		passengers = new GameObject[passengerHandlers.Length];

		int i = 0;
		foreach (PassengerHandler handler in passengerHandlers)
		{
			passengers[i] = handler.gameObject;
			++i;
		}
		
		if (passengers.Length <= 0)
		{
			// The integer Random.Range excludes its upper bound, giving 0 to 4. For example, a
			// roll of 3 with 2 left to spawn becomes 2, and the budget then drops to 0.
			count = Random.Range(0, 5);

			if(count > m_roadMgr.NumPassengersLeftToSpawn)
			{
				count = m_roadMgr.NumPassengersLeftToSpawn;
			}
			
			if(count < 0)
			{
				count = 0;
			}
			
			passengers = null;
			if(count != 0)
			{
				Debug.Log("Making " + count + " more Passengers!");
				passengers = new GameObject[count];
				for (int n = 0; n < count; ++n)
				{
					// Each spawned passenger takes the spawn point of the same index, so spawns
					// needs at least four entries to cover the largest count.
					passengers[n] = (GameObject)Instantiate(passengerPrefab, spawns[n].position, Quaternion.identity);
					passengers[n].transform.parent = gameObject.transform;
				}
				count = passengers.Length;
				CanTrigger = true;
			}

			// The budget is reduced by the final count, which is 0 when nothing was spawned.
			m_roadMgr.NumPassengersLeftToSpawn -= count;
		}
    }

    void Update()
    {
        if (count > 0)
        {
            if(CanTrigger == true)
            {
                if ((Bus.transform.position - transform.position).magnitude < BusStopLoadUpDistance)
                {
                    // Boarding needs a speed under 0.2 and open doors, and it moves every waiting
                    // passenger in a single frame.
                    if(m_roadMgr.Speed < 0.2 && m_roadMgr.DoorOpen == true)
                    {
                        Debug.Log("Passenger!");
                        Bus.transform.FindChild("PassengerSlots").GetComponent<PassengerManager>().AddPassenger(count);

                        for (int i = count - 1; i >= 0; --i)
                        {
                            // Each passenger is deactivated before Destroy because Unity defers
                            // destruction to the end of the frame, so the passengers vanish at
                            // once.
                            passengers[i].SetActive(false);
                            Destroy(passengers[i]);
                            passengers[i] = null;
                        }

                        Debug.Log("Added " + count + " Passengers!");
                        count = 0;
                        CanTrigger = false;
                    }
                }
            }
        }
    }

    public void ClearPassengers()
    {
        if (count > 0)
        {
            foreach (GameObject passenger in passengers)
            {
                Destroy(passenger);
            }

            count = 0;
        }
    }
}
