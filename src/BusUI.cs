using UnityEngine;

public class BusUI : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel timeLabel;
    public UILabel odometre;
    

    private RoadManager manager;
    private DayNightCycle tod;

    public float hour;
    public float minute;
    public float currentMinutesTotal;
	// Use this for initialization
	void Start ()
    {
        //Get RoadMgr
        manager = GameObject.Find("RoadMgr").GetComponent<RoadManager>();
        tod = manager.transform.GetComponent<DayNightCycle>();

        //Set Player's Name
        nameLabel.text = PlayerPrefs.GetString("PlayerName");
	}
	
	// Update is called once per frame
	void Update ()
    {
        //Get Our Current Time and Convert it to Minutes, as that is easier to convert to hours/minutes
		currentMinutesTotal = Mathf.RoundToInt(tod.currentTimeOfDay / manager.DifficultlyMod / 60);

        //Get Hour by Dividing Total Number of Minutes by 60
        hour = currentMinutesTotal / 60f;

        //Round it down to get the whole hours
        hour = Mathf.Floor(currentMinutesTotal / 60f);

        //Find the minutes remaining after taking away the whole hours
        minute = Mathf.Abs(currentMinutesTotal - (hour * 60));

        //Round our distance in miles and show it on the odometer
        odometre.text = Mathf.RoundToInt(manager.ProportionalDistanceInMiles).ToString();
        // Twelve-hour display: hour 13 shows as 1, while hour 0 stays 0.
        if(hour >= 13)
        {
            hour = hour - 12;
        }

        //Put Into the Clock
        if(minute.ToString().Length == 1)
        {
            timeLabel.text = hour.ToString() + " : 0" + minute.ToString(); 
        }
        else
        {
            timeLabel.text = hour.ToString() + " : " + minute.ToString(); 
        }
	}
}
