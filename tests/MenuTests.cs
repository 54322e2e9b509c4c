/*
 * xUnit checks of the Menu level. The first five tests load it fresh through Play.MenuLevel, then
 * click buttons, slide sliders and type into fields by object name. They read back which panels
 * are shown, the MainMenu fields, AudioListener.volume and PlayerPrefs. The last test instead runs
 * Program.Main on a scripted console to check that quit ends its command loop.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ButtonsOpenTheirPanelAndBackButtonsReturn()
	{
		Play.MenuLevel();
		// Each button must swap the main menu for its panel, and the matching back button must
		// swap them back, so only one of the two is shown.
		foreach ((string button, string panel, string back) in new[] { ("CreditsButton", "creditsContent", "CreditsBack"), ("OptionsButton", "optionsContent", "OptionsBack"), ("PlayButton", "startingOptions", "StartBack") })
		{
			Play.Do("click " + button);
			Assert.True(Play.Shown(panel));
			Assert.False(Play.Shown("mainMenuContent"));
			Play.Do("click " + back);
			Assert.True(Play.Shown("mainMenuContent"));
			Assert.False(Play.Shown(panel));
		}
	}

	[Fact]
	public void VolumeSliderStartsAtTheSavedVolumeOrFullAndSetsIt()
	{
		Play.MenuLevel();
		Play.Do("click OptionsButton", "wait 0.02");
		// With no saved volume the slider starts at full; a saved 0.6, set before the panel opens,
		// is read when it opens.
		Assert.Equal(1f, Play.Get<UISlider>("VolumeSlider").value);

		Play.MenuLevel();
		PlayerPrefs.SetFloat("MasterVolume", 0.6f);
		Play.Do("click OptionsButton", "wait 0.02");
		Assert.Equal(0.6f, Play.Get<UISlider>("VolumeSlider").value);

		// Sliding to 0.3 sets both the menu's volume and AudioListener.volume.
		Play.Do("slide VolumeSlider 0.3", "wait 0.02");
		Assert.Equal(0.3f, Play.Get<MainMenu>("MainMenu").volume);
		Assert.Equal(0.3f, AudioListener.volume);
	}

	[Fact]
	public void MuteCheckboxSilencesAndRestoresTheSavedVolume()
	{
		Play.MenuLevel();
		PlayerPrefs.SetFloat("MasterVolume", 0.6f);
		// Muting shows the Checked image, hides Unchecked and silences the listener; unmuting
		// brings back the saved 0.6, not full volume.
		Play.Do("click OptionsButton", "wait 0.02", "click MuteCheckbox");
		Assert.True(Play.Shown("Checked"));
		Assert.False(Play.Shown("Unchecked"));
		Assert.True(Play.Get<MainMenu>("MainMenu").muted);
		Assert.Equal(0f, AudioListener.volume);

		Play.Do("click MuteCheckbox");
		Assert.False(Play.Shown("Checked"));
		Assert.True(Play.Shown("Unchecked"));
		Assert.False(Play.Get<MainMenu>("MainMenu").muted);
		Assert.Equal(0.6f, AudioListener.volume);
	}

	[Fact]
	public void NameFieldAndEachDifficultyStepReachTheMenu()
	{
		Play.MenuLevel();
		Play.Do("click PlayButton", "type NameField Ann Lee", "wait 0.02");
		MainMenu menu = Play.Get<MainMenu>("MainMenu");
		Assert.Equal("Ann Lee", menu.playerName);

		// The difficulty slider has five steps, 0 to 1 in quarters. Each step has its own label
		// and a modifier, from 0.03 to 1, that reaches MainMenu.difficulty.
		foreach ((string value, string label, float difficulty) in new[] { ("0", "Very Easy", 0.03f), ("0.25", "Easy", 0.1f), ("0.5", "Normal", 0.2f), ("0.75", "Slow", 0.5f), ("1", "Realtime", 1f) })
		{
			Play.Do("slide DifficultySlider " + value, "wait 0.02");
			Assert.Equal(label, Play.Get<UILabel>("DifficultyLabel").text);
			Assert.Equal(difficulty, menu.difficulty);
		}
	}

	[Fact]
	public void StartSavesTheChoicesAndLoadsMainWithThem()
	{
		Play.MenuLevel();
		Play.Do("click OptionsButton", "wait 0.02", "slide VolumeSlider 0.7", "wait 0.02", "click MuteCheckbox", "click OptionsBack");
		Play.Do("click PlayButton", "type NameField Ann", "slide DifficultySlider 0.25", "wait 0.02", "click StartButton", "wait 0.04");

		// Start loads Main and saves the volume and difficulty. The road takes the saved 0.1 as
		// DifficultlyMod with a trip length that is a multiple of 200, and the name label shows
		// the typed name.
		Assert.Equal("Main", Engine.loadedLevel);
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("MasterVolume"));
		Assert.Equal(0, PlayerPrefs.GetInt("Muted"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("Difficulty"));
		Assert.Equal(0.1f, Play.Road.DifficultlyMod);
		Assert.Equal(0, Play.Road.DifficultyAdjustedDistance % 200);
		Assert.Equal("Ann", Play.Get<UILabel>("NameLabel").text);
	}

	[Fact]
	public void ExitEndsTheProgram()
	{
		// The console is swapped for a script and restored in finally, so later tests keep the
		// real streams even if Main throws.
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		var seen = new StringWriter();
		try
		{
			Console.SetIn(new StringReader("show\nquit\nshow\n"));
			Console.SetOut(seen);
			Engine.Reset();
			Program.Main();
		}
		finally
		{
			Console.SetIn(input);
			Console.SetOut(output);
		}
		// quit stops the loop before the second show, so level Menu appears once in the output and
		// splitting on it gives two parts.
		Assert.Equal(2, seen.ToString().Split("level Menu").Length);
	}
}
