using UnityEngine;

public class LightManager : MonoBehaviour {
    /// Public references to the light objects in engine. This is to allow
    /// the toggling of the lights.
    public Light headLight1;
    public Light interiorLight1;
    public Light interiorLight2;
    public Light interiorLight3;

    /// The state of the headlights
    bool headLightsOn;
    bool interiorLightsOn;

    public AudioController manager;
    public AudioClipContainer lightSwitchSound;

    private void Start() {
        headLight1.enabled = false;
        interiorLight1.enabled = false;
        interiorLight2.enabled = false;
        interiorLight3.enabled = false;
        manager = GameObject.Find("AudioManager").GetComponent<AudioController>();
    }

    /// This handles toggling the status of the lights
    public void ToggleHeadLights() {
        if (!headLightsOn) {
            headLight1.enabled = true;
            headLightsOn = true;
        }
        else {
            headLight1.enabled = false;
            headLightsOn = false;
        }
        manager.PlayAudioOneShot(lightSwitchSound);
    }

    public void ToggleInteriorLights () {
        if (!interiorLightsOn) {
            interiorLight1.enabled = true;
            interiorLight2.enabled = true;
            interiorLight3.enabled = true;
            interiorLightsOn = true;
        }
        else {
            interiorLight1.enabled = false;
            interiorLight2.enabled = false;
            interiorLight3.enabled = false;
            interiorLightsOn = false;
        }
    }
}
