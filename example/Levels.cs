// The game's two levels as the start program builds them in place of the engine's scenes: the
// objects the scripts find by name and every public reference they use. Art and sound are blank
// placeholders: clips with a name and a length, an empty ramp texture and a named shader.
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Only registers the builders. Nothing is built until Engine.LoadLevel names a level, and the
	/// builder runs again on every load, so each visit gets fresh objects. This must run before the
	/// first LoadLevel, which looks the name up in its dictionary.
	/// </summary>
	public static void Register()
	{
		Engine.AddLevel("Menu", BuildMenu);
		Engine.AddLevel("Main", BuildMain);
	}

	/// <summary>
	/// Every object here is made while LoadLevel is building, so Awaken does nothing until the
	/// builder returns; no Awake runs before all the references set below are in place.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the component rather than the object, so callers reach its gameObject or transform
	/// to add more.
	/// </summary>
	static T Make<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component => Make(name, parent, x, y, z).AddComponent<T>();

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	static AudioClipContainer Sound(string name, float length) => new AudioClipContainer { clip = Clip(name, length) };

	/// <summary>
	/// The button's own object carries the ButtonEventHandler, so the start program's click, which
	/// sends OnClick to the object found by name, is delivered to it.
	/// </summary>
	static void Button(string name, GameObject panel, ButtonEventHandler.menInput target)
	{
		Make<UIButton>(name, panel.transform).gameObject.AddComponent<ButtonEventHandler>().target = target;
	}

	static void BuildMenu()
	{
		MainMenu menu = Make<MainMenu>("MainMenu");
		menu.mainMenuContent = Make("mainMenuContent", menu.transform);
		menu.creditsContent = Make("creditsContent", menu.transform);
		menu.optionsContent = Make("optionsContent", menu.transform);
		menu.startingOptions = Make("startingOptions", menu.transform);

		Button("PlayButton", menu.mainMenuContent, ButtonEventHandler.menInput.startOptions);
		Button("CreditsButton", menu.mainMenuContent, ButtonEventHandler.menInput.credits);
		Button("OptionsButton", menu.mainMenuContent, ButtonEventHandler.menInput.options);
		// Each back button carries the same input as the button that opens its panel: CreditsBack
		// and CreditsButton both send credits, and StartBack and PlayButton both send
		// startOptions.
		Button("CreditsBack", menu.creditsContent, ButtonEventHandler.menInput.credits);
		Button("OptionsBack", menu.optionsContent, ButtonEventHandler.menInput.options);
		Button("StartBack", menu.startingOptions, ButtonEventHandler.menInput.startOptions);
		Button("StartButton", menu.startingOptions, ButtonEventHandler.menInput.start);

		// This MenuSettings leaves difficulty at its default. Only the slider below sets it to
		// true and is given the name field and label.
		Make<UISlider>("VolumeSlider", menu.optionsContent.transform).gameObject.AddComponent<MenuSettings>();
		Checkbox mute = Make<UIButton>("MuteCheckbox", menu.optionsContent.transform).gameObject.AddComponent<Checkbox>();
		mute.checkedVis = Make("Checked", mute.transform);
		mute.unCheckedVis = Make("Unchecked", mute.transform);
		mute.checkedVis.SetActive(false);

		UIInput nameField = Make<UIInput>("NameField", menu.startingOptions.transform);
		// The field starts with the menu's playerName as it stands when the level is built, before
		// MainMenu has woken.
		nameField.value = menu.playerName;
		MenuSettings difficulty = Make<UISlider>("DifficultySlider", menu.startingOptions.transform).gameObject.AddComponent<MenuSettings>();
		difficulty.difficulty = true;
		difficulty.playerInputField = nameField;
		difficulty.relatedLabel = Make<UILabel>("DifficultyLabel", menu.startingOptions.transform);

		// These panels are hidden before the builder returns, so Awaken skips them and the
		// behaviours under them do not wake at load. Only mainMenuContent and its buttons do.
		menu.creditsContent.SetActive(false);
		menu.optionsContent.SetActive(false);
		menu.startingOptions.SetActive(false);
	}

	static void BuildMain()
	{
		// One sky colour serves as the fog colour and as every camera's background.
		var sky = new Color(0.5f, 0.7f, 1f);
		RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f);
		RenderSettings.fogColor = sky;
		RenderSettings.fogDensity = 0.01f;

		// Assets: the passenger and the road segment with its stop beside the road.
		GameObject passenger = Make("Passenger");
		passenger.AddComponent<PassengerHandler>();
		passenger.AddComponent<Animator>();
		// MakeAsset takes the passenger and its behaviours out of the scene, so its own
		// PassengerHandler never wakes or updates. It serves only as the prefab handed to the stop
		// and the passenger slots.
		Engine.MakeAsset(passenger);
		GameObject segment = Make("RoadSeg1");
		BusStop stop = Make<BusStop>("Bus Stop", segment.transform, 9);
		stop.passengerPrefab = passenger;
		stop.spawns = new Transform[4];
		// Four spawns at x 10, beside the stop at x 9. The expression i - 1.5 gives z of -1.5,
		// -0.5, 0.5 and 1.5.
		for (int i = 0; i < stop.spawns.Length; i++)
			stop.spawns[i] = Make("Spawn" + i, stop.transform, 10, 0, i - 1.5f).transform;
		// Register makes the segment an asset, and MakeAsset recurses through children, so the
		// stop and its spawns leave the scene with it.
		Resources.Register("RoadSeg1", segment);

		Make<InputManager>("InputMgr");

		GameObject road = Make("RoadMgr");
		road.AddComponent<RoadManager>();
		DayNightCycle cycle = road.AddComponent<DayNightCycle>();
		cycle.sun = Make<Light>("Sun", null, 0, 100);
		GameObject rig = Make("CameraRig");
		Camera[] cameras = { Make<Camera>("Main Camera", rig.transform), Make<Camera>("Camera2"), Make<Camera>("Camera3"), Make<Camera>("Camera4") };
		foreach (Camera camera in cameras)
			camera.backgroundColor = sky;
		cycle.mainCam = cameras[0];
		cycle.otherCam2 = cameras[1];
		cycle.otherCam3 = cameras[2];
		cycle.otherCam4 = cameras[3];
		// Engine.Step sends OnRenderImage to the enabled behaviours on enabled cameras, so this
		// effect runs each frame while the main camera is enabled.
		ColorCorrectionEffect effect = cameras[0].gameObject.AddComponent<ColorCorrectionEffect>();
		effect.shader = new Shader { name = "Hidden/Color Correction Effect" };
		effect.textureRamp = new Texture { name = "Ramp" };
		rig.AddComponent<FreeLook>().cam = cameras[0].gameObject;

		BusAnimHandler bus = Make<BusAnimHandler>("Bus");
		bus.gameObject.AddComponent<Animator>();
		bus.steeringWheel = Make("ik_SteeringWheel", bus.transform, -0.5f, 1.2f, 2).transform;
		bus.speedDial = Make("SpeedDial", bus.transform, -0.6f, 1.4f, 2.2f).transform;
		bus.heatDial = Make("HeatDial", bus.transform, -0.4f, 1.4f, 2.2f).transform;
		bus.fuelDial = Make("FuelDial", bus.transform, -0.2f, 1.4f, 2.2f).transform;
		bus.doorSound = Sound("Door", 1);
		bus.visorSound = Sound("Visor", 0.5f);
		bus.engineStartSound = Sound("EngineStart", 2);
		bus.hornSound = Sound("Horn", 0.5f);
		bus.wiperLoop = Clip("WiperLoop", 1);
		bus.engineLoop = Clip("EngineLoop", 1);
		bus.offRoadLoop = Clip("OffRoadLoop", 1);
		PassengerManager slots = Make<PassengerManager>("PassengerSlots", bus.transform);
		slots.passengerPrefab = passenger;
		// Two columns: i % 2 - 0.5 puts even slots at x -0.5 and odd slots at 0.5, and the integer
		// i / 2 gives rows 0.5 apart. Slot5 sits at (0.5, 1, 1) and Slot31 at (0.5, 1, 7.5).
		for (int i = 0; i < 32; i++)
			Make("Slot" + i, slots.transform, i % 2 - 0.5f, 1, i / 2 * 0.5f);

		LightManager lights = bus.gameObject.AddComponent<LightManager>();
		lights.headLight1 = Make<Light>("Headlight", bus.transform, 0, 1, 6);
		lights.interiorLight1 = Make<Light>("InteriorLight1", bus.transform, 0, 2.5f, 1);
		lights.interiorLight2 = Make<Light>("InteriorLight2", bus.transform, 0, 2.5f, 3);
		lights.interiorLight3 = Make<Light>("InteriorLight3", bus.transform, 0, 2.5f, 5);
		lights.lightSwitchSound = Sound("LightSwitch", 0.2f);
		bus.gameObject.AddComponent<BusComfortControls>();
		CameraLock cameraLock = bus.gameObject.AddComponent<CameraLock>();
		cameraLock.cam1 = rig.transform;
		cameraLock.cam1Offset = new Vector3(-0.5f, 2, 1.5f);

		RadioScript radio = Make<AudioController>("AudioManager").gameObject.AddComponent<RadioScript>();
		radio.radioClips = new[] { Sound("News", 4), Sound("Weather", 3), Sound("Traffic", 5) };
		radio.songs = new[] { Sound("Song1", 8), Sound("Song2", 9), Sound("Song3", 10) };
		radio.radioOnSound = Sound("RadioOn", 0.3f);
		radio.radioOffSound = Sound("RadioOff", 0.3f);

		BusUI ui = Make<BusUI>("HUD");
		ui.nameLabel = Make<UILabel>("NameLabel", ui.transform);
		ui.timeLabel = Make<UILabel>("TimeLabel", ui.transform);
		ui.odometre = Make<UILabel>("Odometer", ui.transform);

		// Plain objects at the origin with no component besides their Transform.
		foreach (string name in new[] { "busStationTuscon", "busStationVegas", "HelpText", "GameOver", "GotPoint" })
			Make(name);
	}
}
