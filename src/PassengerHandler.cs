/*
 * Flips a passenger's seated flag and fires its sittingSwitch animation trigger.
 */
using UnityEngine;

public class PassengerHandler : MonoBehaviour {

    bool onBus;
    Animator anims;

	// Use this for initialization
	void Awake () {
        // Awake runs during Instantiate, so the Animator is ready before PassengerManager calls
        // SwitchState.
        anims = gameObject.GetComponent<Animator>();
    }
	
	public void SwitchState () {
        onBus = !onBus; 
        anims.SetTrigger("sittingSwitch");
	}
}
