using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a level through the start program's builders and plays it with its typed commands.
static class Play
{
	static Play() => Levels.Register();

	public static void MenuLevel()
	{
		Engine.Reset();
		Engine.LoadLevel("Menu");
		Do("wait 0.02");
	}

	// The Main level as the menu's start button leaves it; the first frame is played.
	public static void MainLevel(int pool = 32)
	{
		Engine.Reset();
		PlayerPrefs.SetFloat("MasterVolume", 1);
		PlayerPrefs.SetFloat("Difficulty", 0.03f);
		PlayerPrefs.SetString("PlayerName", "Ann");
		Engine.LoadLevel("Main");
		Road.NumPassengersLeftToSpawn = pool;
		Do("wait 0.02");
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public static bool Shown(string name) => GameObject.Find(name) != null;

	public static RoadManager Road => Get<RoadManager>("RoadMgr");

	public static BusAnimHandler Bus => Get<BusAnimHandler>("Bus");

	public static int Triggers(string name) => Bus.GetComponent<Animator>().triggers.Count(t => t == name);

	public static bool Sounding(string clip) => Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.playedClip?.name == clip);

	public static void Near(Quaternion expected, Quaternion actual)
	{
		Assert.Equal(expected.x, actual.x, 0.001f);
		Assert.Equal(expected.y, actual.y, 0.001f);
		Assert.Equal(expected.z, actual.z, 0.001f);
		Assert.Equal(expected.w, actual.w, 0.001f);
	}
}
