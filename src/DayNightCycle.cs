/*
 * Advances a clock by changeMin once every changeMin seconds of game time. Each step moves the
 * sky, fog, sun and ambient light a fixed amount toward dark or light. The clock starts halfway
 * through a cycle scaled by RoadManager.DifficultlyMod from the same object, and the lighting
 * captured in Start serves as the daylight level. Three extra cameras copy the main camera's
 * background color.
 */
using UnityEngine;

public class DayNightCycle : MonoBehaviour
{
    private RoadManager manager;
    private float ourTimeScale;
    public Light sun;
    public float changeMin = 30.0f;
    public float currentTimeOfDay = 43200;
    private bool updatingLight;
    private float fullDayLight;
    private float renderAmbientLight;
    public float previousTime = 0.0f;
    public float lengthOfDay = 0.0f;
    public Camera mainCam;
    public Camera otherCam2;
    public Camera otherCam3;
    public Camera otherCam4;
    private float fogStartingInt;
    private float r;
    private float g;
    private float b;

	// Use this for initialization
	void Start () {

        manager = gameObject.GetComponent<RoadManager>();
        
        ourTimeScale = manager.DifficultlyMod;

        fullDayLight = sun.intensity;
        renderAmbientLight = RenderSettings.ambientLight.r;
        fogStartingInt = RenderSettings.fogDensity;

        // lengthOfDay is twice this scaled start, so the cycle begins at its midpoint. With the
        // default and a mod of 1, the start is 43200 and lengthOfDay is 86400.
        currentTimeOfDay = currentTimeOfDay * ourTimeScale;

        lengthOfDay = currentTimeOfDay * 2;

        r = mainCam.backgroundColor.r;
        g = mainCam.backgroundColor.g;
        b = mainCam.backgroundColor.b;
	}
	
	// Update is called once per frame
	void Update () {
        // At most one step runs per frame, so after a long frame previousTime lags behind and
        // catches up over later frames.
        if (Time.time >= previousTime + changeMin)
        {
            previousTime += changeMin;
            currentTimeOfDay += changeMin;
            
                LerpTOD();
          
            
            // The reset comes after LerpTOD, so the step that reaches lengthOfDay still darkens
            // before the clock wraps to 0 and brightening begins.
            if(currentTimeOfDay >= lengthOfDay)
            {
                currentTimeOfDay = 0;
            }
        }	
	}

    void LerpTOD()
    {
        // Each step changes a value by its captured starting level divided by the number of steps
        // in half a cycle, so one full half removes or restores exactly that level. With a half of
        // 43200 and changeMin 30, there are 1440 steps, each worth 1/1440 of the starting value.
        if(currentTimeOfDay >= lengthOfDay / 2)
        {
            //night light down, brightness down, darken ambient by a % of night light denominator
            Color adjustColor = new Color((r / (lengthOfDay / 2)) * changeMin, (g / (lengthOfDay / 2)) * changeMin, (b / (lengthOfDay / 2)) * changeMin);
            mainCam.backgroundColor -= adjustColor;
            otherCam2.backgroundColor = mainCam.backgroundColor;
            otherCam3.backgroundColor = mainCam.backgroundColor;
            otherCam4.backgroundColor = mainCam.backgroundColor;
            RenderSettings.fogColor = mainCam.backgroundColor;
            sun.intensity -= (fullDayLight / (lengthOfDay / 2)) * changeMin;
            // Ambient is tracked through its red channel only and written back as grey.
            float newAmbient = RenderSettings.ambientLight.r - ((renderAmbientLight / (lengthOfDay / 2)) * changeMin);
            RenderSettings.ambientLight = new Color(newAmbient, newAmbient, newAmbient, 255);
            RenderSettings.fogDensity -= (fogStartingInt / (lengthOfDay / 2)) * changeMin;
        }
        else
        {
            Color adjustColor = new Color((r / (lengthOfDay / 2)) * changeMin, (g / (lengthOfDay / 2)) * changeMin, (b / (lengthOfDay / 2)) * changeMin);
            mainCam.backgroundColor += adjustColor;  
            RenderSettings.fogColor = mainCam.backgroundColor;
            otherCam2.backgroundColor = mainCam.backgroundColor;
            otherCam3.backgroundColor = mainCam.backgroundColor;
            otherCam4.backgroundColor = mainCam.backgroundColor;
            sun.intensity += (fullDayLight / (lengthOfDay / 2)) * changeMin;
            float newAmbient = RenderSettings.ambientLight.r + ((renderAmbientLight / (lengthOfDay / 2)) * changeMin);
            RenderSettings.ambientLight = new Color(newAmbient, newAmbient, newAmbient, 255);
            RenderSettings.fogDensity += (fogStartingInt / (lengthOfDay / 2)) * changeMin;
        }
    }
}
