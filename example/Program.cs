// The start: does the engine's host part with the engine stand-in. It builds the levels, loads
// "Menu" and plays typed commands from standard input, one a line, until the input ends or the
// game quits.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Each Step advances the clock by this much, so "wait 1" runs 50 frames and "wait 0.5" runs
	/// 25.
	/// </summary>
	public const float FrameTime = 0.02f;

	public static void Main()
	{
		Levels.Register();
		Engine.LoadLevel("Menu");
		string line;
		// quitting is checked before each read, so a command that quits ends the session without
		// reading another line.
		while (!Engine.quitting && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("cannot do: " + line);
			}
		}
	}

	public static void Run(string line)
	{
		// This gives at most three words, the third keeping the rest of the line, so "type
		// NameField John Smith" gives words[2] = "John Smith".
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// A name to click or show may hold spaces ("Bus Stop").
		string rest = line.Trim().Substring(words[0].Length).TrimStart();
		switch (words[0])
		{
			case "click":
				Target(rest).SendMessage("OnClick");
				break;
			case "slide":
				Target(words[1]).GetComponent<UISlider>().value = Number(words[2]);
				break;
			case "type":
				// "type" with no text empties the field.
				Target(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
				break;
			case "press":
			case "release":
				Input.SetKey(Enum.Parse<KeyCode>(words[1]), words[0] == "press");
				break;
			case "mouse":
				// The motion stays set for every later frame until the next mouse command changes
				// it.
				Input.mouseMotion = new Vector2(Number(words[1]), Number(words[2]));
				break;
			case "wait":
				for (int frames = Mathf.RoundToInt(Number(words[1]) / FrameTime); frames > 0 && !Engine.quitting; frames--)
					Engine.Step(FrameTime);
				break;
			case "show":
				Show(rest == "" ? null : rest);
				break;
			case "quit":
				// In the menu level, quitting goes through MainMenu's ExitGame. Elsewhere
				// Application.Quit just raises Engine.quitting.
				var menu = (MainMenu)Object.FindObjectOfType(typeof(MainMenu));
				if (menu != null)
					menu.ExitGame();
				else
					Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static GameObject Target(string name) => GameObject.Find(name) ?? throw new FormatException();

	// The player's view: the level's active objects, or one object's position and its components'
	// public fields and properties.
	static void Show(string name)
	{
		GameObject[] active = Object.FindObjectsOfType<GameObject>();
		if (name == null)
		{
			Console.WriteLine("level " + Engine.loadedLevel + ": " + string.Join(", ", active.Select(go => go.name)));
			return;
		}
		foreach (GameObject go in active.Where(go => go.name == name))
		{
			Console.WriteLine(name + " at " + go.transform.position);
			// Transform is left out, and properties declared on Object and Component, such as name
			// and gameObject, are skipped.
			foreach (Component component in Object.FindObjectsOfType<Component>().Where(c => c.gameObject == go && !(c is Transform)))
			{
				Type type = component.GetType();
				var values = type.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + Format(f.GetValue(component)))
					.Concat(type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
						.Where(p => p.DeclaringType != typeof(Object) && p.DeclaringType != typeof(Component))
						.Select(p => p.Name + "=" + Format(p.GetValue(component))));
				Console.WriteLine("  " + type.Name + ": " + string.Join(", ", values));
			}
		}
	}

	static string Format(object value)
	{
		if (value == null)
			return "null";
		if (value is Object named)
			return named.name;
		// Strings are enumerable too and would print as characters. Engine objects print by name,
		// so a reference to another object does not expand it.
		if (value is IEnumerable items && !(value is string))
			return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
