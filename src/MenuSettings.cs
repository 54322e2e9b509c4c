/*
 * Drives one menu slider. With difficulty set, it maps the slider to a difficulty, a label and the
 * player name on MainMenu; otherwise it writes MainMenu.volume and the live listener volume every
 * frame.
 */
using UnityEngine;

public class MenuSettings : MonoBehaviour
{
	UISlider slide;
	public UIInput playerInputField;
	public float value;
	public MainMenu men;
	public bool difficulty;
	public UILabel relatedLabel;

	void Start ()
	{
		men = transform.root.GetComponent<MainMenu>();


		slide = GetComponent<UISlider>();
		if(difficulty == false)
		{
			slide.value = PlayerPrefs.GetFloat("MasterVolume", 1.0f);

		}
	}

	void Update ()
	{
		value = slide.value;

		if(difficulty == true)
		{
			men.playerName = playerInputField.value;

			// Only these five exact values change anything; any other value keeps the last label
			// and difficulty.
			if(value == 0.0f)
			{
				men.difficulty = 0.03f;
				relatedLabel.text = "Very Easy";
			}
			if(value == 0.25f)
			{
				relatedLabel.text = "Easy";
				men.difficulty = 0.1f;
			}
			if(value == 0.5f)
			{
				relatedLabel.text = "Normal";
				men.difficulty = 0.2f;
			}
			if(value == 0.75f)
			{
				relatedLabel.text = "Slow";
				men.difficulty = 0.5f;
			}
			if(value == 1.0f)
			{
				relatedLabel.text = "Realtime";
				men.difficulty = 1.0f;
			}
		}
		else
		{
			men.volume = value;
			AudioListener.volume = value;

		}
	}
}
