/*
 * Seats passenger instances in fixed slots taken from this object's first children. fullCheck
 * marks the taken slots and currentPassengers holds the instance in each. ClearAll is called
 * whenever RoadManager starts a leg.
 */
using UnityEngine;

public class PassengerManager : MonoBehaviour {

    public GameObject passengerPrefab;
    Transform[] slots = new Transform[32];
    public int currentCount = 32;
    bool[] fullCheck = new bool[32];

    GameObject[] currentPassengers = new GameObject[32];

	// Use this for initialization
	void Start () {
        // Needs at least currentCount children, and currentCount must stay within the 32-entry
        // arrays.
        for (int i = 0; i < currentCount; i++)
        {
            slots[i] = gameObject.transform.GetChild(i);
        }

        for (int i = 0; i < currentCount; i++)
        {
            fullCheck[i] = false;
        }
	}
	
	public void AddPassenger (int newCount) {

        // Each request takes the lowest free slot; once every slot is full, the remaining requests
        // spawn nothing.
        for(int j=0; j < newCount; j++)
        {
            for (int i = 0; i < currentCount; i++)
            {
                if (fullCheck[i] == false)
                {
                    fullCheck[i] = true;
                    GameObject temp = (GameObject)Instantiate(passengerPrefab, slots[i].position, Quaternion.identity);
                    temp.transform.parent = gameObject.transform;
                    temp.GetComponent<PassengerHandler>().SwitchState();
                    currentPassengers[i] = temp;
                    break;
                }
            }
        }
	}

    public void ClearAll()
    {
        for (int i = 0; i < currentCount; i++)
        {
            Destroy(currentPassengers[i]);
            fullCheck[i] = false;
            currentPassengers[i] = null;
        }
    }
}
