/*
 * Drives the bus interior's sound and animation. Start begins three looping AudioSources (wipers,
 * engine, off-road) at volume 0, and Update makes them audible only by setting their volumes each
 * frame from RoadManager state; it also rotates the dials from public angle fields. Public methods
 * called by other components fire Animator triggers, each guarded by its own animator layer being
 * out of transition. They route one-shot sounds through the AudioController found on the
 * "AudioManager" object. A start-up sound plays half a second after Start.
 */
using UnityEngine;
using System.Collections;

public class BusAnimHandler : MonoBehaviour
{
    private Animator anims;
    private RoadManager bus;
    private AudioController manager;
    public Transform steeringWheel;
    public Transform speedDial;
    public Transform heatDial;
    public Transform fuelDial;
    public float dialRot;
    public float heatDialRot;
    public float fuelDialRot;
    public AudioClipContainer doorSound;
    public AudioClipContainer visorSound;
    public AudioClipContainer engineStartSound;
    public AudioClipContainer hornSound;
    public AudioClip wiperLoop;
    public AudioClip engineLoop;
    public AudioClip offRoadLoop;
    public AudioSource wiperLoopSource;
    public AudioSource engineSource;
    public AudioSource offRoadSource;
    public bool wipersOn;
    /// <summary>
    /// Current off-road rumble volume, ramped in Update rather than switched on and off.
    /// </summary>
    public float targetVol;

    // Use this for initialization
    void Start()
    {

        bus = GameObject.Find("RoadMgr").GetComponent<RoadManager>();
        
        wiperLoopSource = gameObject.AddComponent<AudioSource>();
        wiperLoopSource.clip = wiperLoop;
        wiperLoopSource.loop = true;
        wiperLoopSource.volume = 0;
        // Each loop keeps playing at volume 0, so turning it on or off later is only a volume
        // change.
        wiperLoopSource.Play();

        engineSource = gameObject.AddComponent<AudioSource>();
        engineSource.clip = engineLoop;
        engineSource.loop = true;
        engineSource.volume = 0;
        engineSource.Play();

        offRoadSource = gameObject.AddComponent<AudioSource>();
        offRoadSource.clip = offRoadLoop;
        offRoadSource.loop = true;
        offRoadSource.volume = 0;
        offRoadSource.Play();

        anims = gameObject.GetComponent<Animator>();
        manager = GameObject.Find("AudioManager").GetComponent<AudioController>();

        StartCoroutine(PlayEngineStartUp());
    }

    // Update is called once per frame
    void Update()
    {
        // Engine volume follows speed with a floor of 0.1, so a bus at speed 0 still hums at 0.1.
        engineSource.volume = bus.Speed + 0.1f;

        if(wipersOn == true)
        {
            wiperLoopSource.volume = 1.0f;
        }
        else
        {
            wiperLoopSource.volume = 0.0f;
        }

        if(bus.OffRoad == true && targetVol <= 0.5f)
        {
            // The volume rises by 0.2 per second scaled by speed. At speed 1 it takes about 2.5 s
            // to go from 0 to 0.5, and a bus standing off road gains nothing.
            targetVol += 0.2f * Time.deltaTime * bus.Speed;
        }
        else if(targetVol >= 0)
        {
            // The volume decays at a fixed 0.4 per second whenever the bus is on the road or the
            // 0.5 ceiling was passed. The checks run before each step, so the value can end a
            // little past 0.5 or below 0.
            targetVol -= 0.4f * Time.deltaTime;
        }

        offRoadSource.volume = targetVol;

        // This check runs after the volume calculations, so game over silences all three loops for
        // the frame.
        if(bus.GameOver == true)
        {
            offRoadSource.volume = 0.0f;
            wiperLoopSource.volume = 0.0f;
            engineSource.volume = 0.0f;
        }


        // Each dial's z rotation is offset from its angle field: dialRot 0 gives 20 degrees, and
        // heat or fuel at 0 give -55. The x and y angles are kept from the current rotation.
        speedDial.rotation = Quaternion.Euler(speedDial.eulerAngles.x, speedDial.eulerAngles.y, -dialRot + 20);
        heatDial.rotation = Quaternion.Euler(heatDial.eulerAngles.x, heatDial.eulerAngles.y, -heatDialRot - 55);
        fuelDial.rotation = Quaternion.Euler(fuelDial.eulerAngles.x, fuelDial.eulerAngles.y, -fuelDialRot - 55);
    }

    public void OpenCloseDoors()
    {
        // A press during a layer 0 transition is ignored entirely, including the sound, so
        // triggers cannot stack up.
        if (!anims.IsInTransition(0))
        {
            manager.PlayAudioOneShot(doorSound);
            anims.SetTrigger("switchDoor");
        }
    }

    public void OnOffWipers()
    {
        if (!anims.IsInTransition(1))
        {
            // wipersOn flips together with the trigger, and Update switches the wiper loop fully
            // on or off from it.
            wipersOn = !wipersOn;
            anims.SetTrigger("wiperSwitch");
        }
    }

    public void UpDownVisor()
    {
        if (!anims.IsInTransition(2))
        {
            manager.PlayAudioOneShot(visorSound); 
            anims.SetTrigger("sunVisorSwitch");
        }
    }

    public void PeddleDownUp()
    {
        if (!anims.IsInTransition(3))
        {
            anims.SetTrigger("peddleSwitch");
        }
    }

    public void HornTrigger()
    {
        // Unlike the other controls, the horn has no animator guard and plays on every call.
        manager.PlayAudioOneShot(hornSound);
    }

    public void BrakePeddleDownUp()
    {
        if (!anims.IsInTransition(4))
        {
            anims.SetTrigger("brakeSwitch");
        }
    }

    private IEnumerator PlayEngineStartUp ()
    {
        yield return new WaitForSeconds(0.5f);

        manager.PlayAudioOneShot(engineStartSound);
    }   
}
