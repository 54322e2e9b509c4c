/*
 * Routes a button click to one action of the root MainMenu, chosen by the target set in the
 * inspector.
 */
using UnityEngine;

public class ButtonEventHandler : MonoBehaviour
{
    public menInput target;

	MainMenu menScript;

    public enum menInput
    {
        start, credits, options, startOptions
    };

	public void OnClick()
    {
		// Fetched again on every click, so a root object without a MainMenu makes each call below
		// throw.
		menScript = transform.root.GetComponent<MainMenu>();
        if (target == menInput.start)
        {
 			menScript.StartGame();
		}

        if (target == menInput.credits)
        {
			menScript.SwitchState();

		}

        if (target == menInput.options)
        {
		    menScript.OptionsState(); 
        }

        if (target == menInput.startOptions)
        {
			menScript.StartingUpState();
        }
    }
}
