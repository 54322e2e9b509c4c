/*
 * Mute checkbox: each click flips its own state and MainMenu.muted, swaps the checked and
 * unchecked visuals, and silences or restores the listener volume.
 */
using UnityEngine;

public class Checkbox : MonoBehaviour
{
	UIButton click;
	public bool toggled;


	public MainMenu men;
	public GameObject checkedVis, unCheckedVis;
	// Use this for initialization
	void Start ()
	{
		men = transform.root.GetComponent<MainMenu>();
		click = GetComponent<UIButton>();
	}
	
	void OnClick()
	{
		toggled = !toggled;
		// Flipped rather than copied, so it matches toggled only if both start out equal.
		men.muted = !men.muted;

		if(toggled)
		{
			checkedVis.SetActive(true);
			unCheckedVis.SetActive(false);
			AudioListener.volume = 0.0f;
		}
		else
		{
			checkedVis.SetActive(false);
			unCheckedVis.SetActive(true);
			AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume", 1.0f);
		}
	}
}
