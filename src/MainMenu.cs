/*
 * Holds the menu panels and the settings edited on them, and switches between the panels on
 * request. StartGame saves the volume, mute flag, difficulty and player name to PlayerPrefs and
 * then loads the Main scene, where RoadManager reads Difficulty and PlayerName back.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public GameObject mainMenuContent, creditsContent, optionsContent, startingOptions;
	public string playerName = "Roscoe";
	public bool muted;
	public float volume = 1.0f;
	public float difficulty;


	public void SwitchState()
	{
		if(mainMenuContent.activeSelf == true)
		{
			mainMenuContent.SetActive(false);
			creditsContent.SetActive(true);
		}
		else
		{
			mainMenuContent.SetActive(true);
			creditsContent.SetActive(false);
		}
	}

	public void OptionsState()
	{
		if(mainMenuContent.activeSelf == true)
		{
			mainMenuContent.SetActive(false);
			optionsContent.SetActive(true);
		}
		else
		{
			mainMenuContent.SetActive(true);
			optionsContent.SetActive(false);
		}
	}

	/// <summary>
	/// Both branches hide the options panel, so this path never leaves options visible.
	/// </summary>
	public void StartingUpState()
	{
		if(mainMenuContent.activeSelf == true)
		{
			mainMenuContent.SetActive(false);
			optionsContent.SetActive(false);
			startingOptions.SetActive(true);
		}
		else
		{
			mainMenuContent.SetActive(true);
			optionsContent.SetActive(false);
			startingOptions.SetActive(false);
		}
	}

	public void StartGame()
	{
		PlayerPrefs.SetFloat("MasterVolume", volume);
		if(muted == true)
		{
			PlayerPrefs.SetInt("Muted", 0);
		}
		else
		{
			PlayerPrefs.SetInt("Muted", 1);
		}

		// difficulty stays 0 unless a MenuSettings slider has set it, and RoadManager then falls
		// back to 1.
		PlayerPrefs.SetFloat("Difficulty", difficulty);
		PlayerPrefs.SetString("PlayerName", playerName);
		Application.LoadLevel("Main");
	}

	public void ExitGame()
	{

		Application.Quit();
	}

}
