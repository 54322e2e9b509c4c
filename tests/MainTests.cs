/*
 * xUnit checks of the Main level's driving game. Each test loads a fresh level through
 * Play.MainLevel, which saves full volume, a difficulty of 0.03 and the name Ann before loading
 * and then plays one frame. It then feeds typed commands such as press, release, wait and mouse to
 * Program.Run through Play.Do. Assertions read state back from scene objects found by name: the
 * road manager's speed, distance, heat and score, the bus transform and its animator triggers,
 * audio sources, lights, labels and cameras. Most expected numbers follow from per-second rates
 * over the waited time, such as speed rising 0.3 per second while W is held.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainTests
{
	/// <summary>
	/// One frame's time step; assertions that expect a value to lag by one frame, or to stay within
	/// a per-frame bound, scale by it.
	/// </summary>
	const float Frame = Program.FrameTime;

	[Fact]
	public void PedalsSpeedUpBrakeAndCoastWhileTheRoadMovesBackAndWraps()
	{
		Play.MainLevel();
		RoadManager road = Play.Road;
		// Holding W from rest raises speed by 0.3 per second, so after one second speed is 0.3;
		// the distance covered is the mean speed over that ramp, 0.15, times the factor 20.1168.
		Play.Do("press W", "wait 1");
		Assert.Equal(0.3f, road.Speed, 0.01f);
		Assert.Equal(20.1168f * 0.15f, road.DistanceTravelled, 0.1f);
		// The road moves back rather than the bus moving forward: the first segment starts at z
		// 100 and the Tuscon port at 0, and each is shifted back by the distance travelled.
		Assert.Equal(100 - road.DistanceTravelled, road.RoadSegments[0].transform.position.z, 0.01f);
		Assert.Equal(-road.DistanceTravelled, road.BusPortTuscon.transform.position.z, 0.01f);

		Play.Do("wait 3");
		// Four seconds at 0.3 per second would give 1.2, so speed stops at its cap of 1.
		Assert.Equal(1f, road.Speed);
		Play.Do("release W", "wait 1");
		// Coasting with no pedal loses 0.3 per second, taking 1 down to 0.7.
		Assert.Equal(0.7f, road.Speed, 0.01f);
		Play.Do("press S", "wait 0.2");
		// Braking takes 0.3 off in 0.2 s, which is 1.5 per second in all.
		Assert.Equal(0.4f, road.Speed, 0.01f);
		Play.Do("wait 1");
		// Another second of braking would go below zero, but speed stops at 0.
		Assert.Equal(0f, road.Speed);

		Play.Do("release S", "press W");
		// Each round lasts 1.2 s. At full speed the 0.2 s tap of A steers about 1 unit left (5 per
		// second, from the steering test), cancelling that second's drift of 1 to the right and
		// keeping the bus on the road.
		for (int i = 0; i < 24; i++)
			Play.Do("wait 1", "press A", "wait 0.2", "release A");
		// After more than 400 units, segments that fell behind have been moved ahead: all of them
		// lie between -300 and 1200, and one is past 700.
		Assert.True(road.DistanceTravelled > 400);
		Assert.All(road.RoadSegments, s => Assert.InRange(s.transform.position.z, -300, 1200));
		Assert.Contains(road.RoadSegments, s => s.transform.position.z > 700);
	}

	[Fact]
	public void SteeringMovesTheBusWithSpeedAndTurnsTheWheel()
	{
		Play.MainLevel();
		Transform bus = Play.Bus.transform;
		// At speed 0, steering does not move the bus at all.
		Play.Do("press A", "wait 0.5", "release A");
		Assert.Equal(0f, bus.position.x);

		// Four seconds of W reach the full speed of 1, the speed at which the rates below hold.
		Play.Do("press W", "wait 4");
		float x = bus.position.x;
		Play.Do("press A", "wait 0.5");
		// Half a second of A moves the bus 2.5 to the left, 5 units per second, and turns the
		// wheel until its quaternion x passes 0.3.
		Assert.Equal(x - 2.5f, bus.position.x, 0.01f);
		Assert.True(Play.Bus.steeringWheel.localRotation.x > 0.3f);

		Play.Do("release A", "press D", "wait 0.5");
		// D for the same time brings the bus back by 2.5 and turns the wheel the other way.
		Assert.Equal(x, bus.position.x, 0.01f);
		Assert.True(Play.Bus.steeringWheel.localRotation.x < -0.3f);

		Play.Do("release D", "wait 0.5");
		// With no steering key pressed, the bus drifts right by 0.5 in half a second.
		Assert.Equal(x + 0.5f, bus.position.x, 0.01f);
	}

	[Fact]
	public void HeatRisesStandingAndOffRoadAndCoolsDriving()
	{
		Play.MainLevel();
		RoadManager road = Play.Road;
		Play.Do("wait 1");
		Assert.Equal(-9.8f, road.HeatLevel, 0.01f);
		Play.Do("press W", "wait 1");
		Assert.Equal(0f, road.HeatLevel);
		Assert.False(road.OffRoad);

		// Four seconds of D carry the bus past x 8, off the road, where heat climbs above 0.
		Play.Do("press D", "wait 4");
		Assert.True(Play.Bus.transform.position.x > 8);
		Assert.True(road.OffRoad);
		Assert.True(road.HeatLevel > 0.05f);
		// Off road, speed is 1 minus the heat but lags by one frame of heat rise at 0.2 per
		// second: with heat at 0.3 now, speed is 0.7 plus 0.2 × Frame.
		Assert.Equal(1 - road.HeatLevel + 0.2f * Frame, road.Speed, 0.001f);

		Play.Do("wait 10");
		// Ten more seconds off road would take heat past 1, but it stops there.
		Assert.Equal(1f, road.HeatLevel);
	}

	[Fact]
	public void APressOfETogglesTheDoorsOnce()
	{
		Play.MainLevel();
		// Holding E for half a second toggles the door once, not once per frame, and fires one
		// switchDoor trigger along with the Door sound.
		Play.Do("press E", "wait 0.5");
		Assert.True(Play.Road.DoorOpen);
		Assert.Equal(1, Play.Triggers("switchDoor"));
		Assert.True(Play.Sounding("Door"));

		// A release and a new press are needed to toggle again; the door then closes and the
		// trigger count reaches 2.
		Play.Do("release E", "wait 0.02", "press E", "wait 0.02");
		Assert.False(Play.Road.DoorOpen);
		Assert.Equal(2, Play.Triggers("switchDoor"));
	}

	[Fact]
	public void PassengersWaitingAtAStopBoardOnceWhenHaltedWithTheDoorsOpen()
	{
		// A pool of 6 passengers is spread among the stops.
		Play.MainLevel(6);
		RoadManager road = Play.Road;
		Transform[] stops = road.RoadSegments.Select(s => s.transform.FindChild("Bus Stop")).ToArray();
		// Each stop holds 4 fixed children, so the rest are waiting passengers: 0 to 4 per stop,
		// adding up to the pool minus those not yet placed.
		int[] waiting = stops.Select(s => s.childCount - 4).ToArray();
		Assert.All(waiting, n => Assert.InRange(n, 0, 4));
		Assert.Equal(6 - road.NumPassengersLeftToSpawn, waiting.Sum());

		// Picks the first active stop that can still trigger; its segment is then moved to z 8,
		// just ahead of the bus.
		BusStop stop = stops.Select(s => s.GetComponent<BusStop>()).First(s => s.CanTrigger && s.gameObject.activeInHierarchy);
		int boarding = stop.transform.childCount - 4;
		Transform seats = Play.Bus.transform.FindChild("PassengerSlots");
		stop.transform.parent.position = new Vector3(0, 0, 8);
		Play.Do("press W", "wait 1");
		// PassengerSlots starts with 32 children, and boarded passengers are added beside them, so
		// any count above 32 is riders.
		Assert.Equal(32, seats.childCount);
		// Opening the door while the bus is moving boards nobody.
		Play.Do("press E", "wait 0.2");
		Assert.True(road.DoorOpen);
		Assert.Equal(32, seats.childCount);

		// Once the bus halts with the door open, everyone at the stop boards: the stop keeps only
		// its 4 fixed children and cannot trigger again, and each rider gets the sittingSwitch
		// trigger.
		Play.Do("release W", "wait 1");
		Assert.Equal(32 + boarding, seats.childCount);
		Assert.Equal(4, stop.transform.childCount);
		Assert.False(stop.CanTrigger);
		Assert.All(seats.GetComponentsInChildren<PassengerHandler>(), p => Assert.Contains("sittingSwitch", p.GetComponent<Animator>().triggers));

		// Passengers cleared from a stop are gone: nobody boards there.
		Play.MainLevel(6);
		stop = Play.Road.RoadSegments.Select(s => s.transform.FindChild("Bus Stop").GetComponent<BusStop>()).First(s => s.CanTrigger && s.gameObject.activeInHierarchy);
		stop.ClearPassengers();
		stop.transform.parent.position = new Vector3(0, 0, 8);
		// At a cleared stop, the bus halts with the door open from the start and the count stays
		// at 32.
		Play.Do("press E", "wait 1");
		Assert.Equal(32, Play.Bus.transform.FindChild("PassengerSlots").childCount);
	}

	[Fact]
	public void ReachingTheDestinationScoresAndTheHornDrivesOn()
	{
		Play.MainLevel();
		RoadManager road = Play.Road;
		// Two riders are seated and the distance is set 1 short of the goal, which a second of
		// driving covers.
		Play.Bus.transform.FindChild("PassengerSlots").GetComponent<PassengerManager>().AddPassenger(2);
		road.DistanceTravelled = road.DifficultyAdjustedDistance - 1;
		Play.Do("press W", "wait 1");
		// Arrival scores one point, shows GotPoint and stops the bus. It also puts the Tuscon port
		// at the goal distance and the Las Vegas port at 0, and empties the seats back to 32.
		Assert.Equal(1, road.PointsScored);
		Assert.True(road.GotPoint && Play.Shown("GotPoint"));
		Assert.Equal(0f, road.Speed);
		Assert.Equal(road.DifficultyAdjustedDistance, road.BusPortTuscon.transform.position.z);
		Assert.Equal(0f, road.BusPortLasVegas.transform.position.z);
		Assert.Equal(32, Play.Bus.transform.FindChild("PassengerSlots").childCount);

		// A tap of H hides GotPoint and the bus starts moving again.
		Play.Do("press H", "wait 0.02", "release H", "wait 0.5");
		Assert.False(road.GotPoint || Play.Shown("GotPoint"));
		Assert.True(road.Speed > 0);
	}

	/// <summary>
	/// Gives a dial's turn about z in degrees. For a rotation by angle a about z, z is sin(a/2) and
	/// w is cos(a/2), so the angle is twice atan2(z, w); z 0.5 and w 0.866 give 60.
	/// </summary>
	static float Needle(Transform dial) => (float)(2 * Math.Atan2(dial.rotation.z, dial.rotation.w) * 180 / Math.PI);

	[Fact]
	public void DialsFollowSpeedFuelAndHeat()
	{
		Play.MainLevel();
		RoadManager road = Play.Road;
		BusAnimHandler bus = Play.Bus;
		Assert.Equal(20f, Needle(bus.speedDial), 0.1f);
		Assert.Equal(-145f, Needle(bus.fuelDial), 0.1f);
		Assert.Equal(-55f, Needle(bus.heatDial), 0.1f);

		road.DistanceTravelled = road.DifficultyAdjustedDistance / 4;
		road.HeatLevel = 0.5f;
		Play.Do("wait 0.02");
		// The fuel needle is -90 times the fraction of the trip left, minus 55: a quarter
		// travelled leaves 0.75, giving -122.5, and the full trip at the start gives -145.
		Assert.Equal(-90 * 0.75f - 55, Needle(bus.fuelDial), 0.1f);
		// The heat needle is -90 times the heat, minus 55, so heat 0.5 gives -100.
		Assert.Equal(-90 * road.HeatLevel - 55, Needle(bus.heatDial), 0.1f);

		Play.Do("press W", "wait 1");
		// The speed needle is -120 times the speed, plus 20: 20 at rest and -16 at 0.3.
		Assert.Equal(-120 * road.Speed + 20, Needle(bus.speedDial), 0.1f);
	}

	[Fact]
	public void CabControlsWorkWipersVisorPedalsAndHorn()
	{
		Play.MainLevel();
		BusAnimHandler bus = Play.Bus;
		// Q toggles the wipers, with their loop at full volume or silent; each toggle fires
		// wiperSwitch, so two toggles give 2.
		Play.Do("press Q", "wait 0.1");
		Assert.True(bus.wipersOn);
		Assert.Equal(1f, bus.wiperLoopSource.volume);
		Play.Do("release Q", "wait 0.02", "press Q", "wait 0.1");
		Assert.False(bus.wipersOn);
		Assert.Equal(0f, bus.wiperLoopSource.volume);
		Assert.Equal(2, Play.Triggers("wiperSwitch"));

		Play.Do("press V", "wait 0.1");
		Assert.Equal(1, Play.Triggers("sunVisorSwitch"));
		Assert.True(Play.Sounding("Visor"));

		// A press and a release of a pedal each fire its trigger, so one tap of W and one of S
		// give 2 of each.
		Play.Do("press W", "wait 0.2", "release W", "wait 0.1", "press S", "wait 0.2", "release S", "wait 0.1");
		Assert.Equal(2, Play.Triggers("peddleSwitch"));
		Assert.Equal(2, Play.Triggers("brakeSwitch"));

		Play.Do("press H", "wait 0.1");
		Assert.True(Play.Sounding("Horn"));
	}

	[Fact]
	public void FAndLSwitchTheHeadlightAndInteriorLightsAndTheHornLeavesThem()
	{
		Play.MainLevel();
		LightManager lights = Play.Bus.GetComponent<LightManager>();
		Light[] interior = { lights.interiorLight1, lights.interiorLight2, lights.interiorLight3 };
		// The horn leaves the headlight and all three interior lights off.
		Play.Do("press H", "wait 0.1");
		Assert.False(lights.headLight1.enabled || interior.Any(l => l.enabled));

		// F and L each toggle only on a new press, like E does for the door; F also plays the
		// LightSwitch sound.
		Play.Do("press F", "wait 0.1");
		Assert.True(lights.headLight1.enabled);
		Assert.True(Play.Sounding("LightSwitch"));
		Play.Do("release F", "wait 0.02", "press F", "wait 0.1");
		Assert.False(lights.headLight1.enabled);

		Play.Do("press L", "wait 0.1");
		Assert.All(interior, l => Assert.True(l.enabled));
		Play.Do("release L", "wait 0.02", "press L", "wait 0.1");
		Assert.All(interior, l => Assert.False(l.enabled));
	}

	[Fact]
	public void EngineSoundsStartUpFollowSpeedAndOffRoad()
	{
		Play.MainLevel();
		BusAnimHandler bus = Play.Bus;
		// The engine start sound begins some 0.4 to 0.6 s into the level, and at rest the engine
		// plays at volume 0.1.
		Play.Do("wait 0.4");
		Assert.False(Play.Sounding("EngineStart"));
		Play.Do("wait 0.2");
		Assert.True(Play.Sounding("EngineStart"));
		Assert.Equal(0.1f, bus.engineSource.volume, 0.001f);

		Play.Do("press W", "press D", "wait 5");
		Assert.True(Play.Road.OffRoad);
		// Engine volume is speed plus 0.1, so at full speed it is 1.1.
		Assert.Equal(Play.Road.Speed + 0.1f, bus.engineSource.volume, 0.001f);
		float offRoad = bus.offRoadSource.volume;
		Assert.True(offRoad > 0.1f);

		// Moving the bus back to x 0 puts it on the road, and the off-road sound fades by 0.1 in
		// 0.25 s, about 0.4 per second.
		bus.transform.position = new Vector3(0, 0, 0);
		Play.Do("wait 0.25");
		Assert.False(Play.Road.OffRoad);
		Assert.Equal(offRoad - 0.1f, bus.offRoadSource.volume, 0.01f);
	}

	[Fact]
	public void RadioAlternatesSegmentsAndSongsAndRTogglesIt()
	{
		Play.MainLevel();
		RadioScript radio = Play.Get<RadioScript>("AudioManager");
		// The radio speaker is the last AudioSource under AudioManager.
		AudioSource speaker = Play.Get<AudioController>("AudioManager").GetComponentsInChildren<AudioSource>().Last();
		// By 0.6 s a talk segment from radioClips is playing, and 0.1 s after its length runs out
		// a song from songs follows.
		Play.Do("wait 0.6");
		AudioClip segment = speaker.playedClip;
		Assert.Contains(radio.radioClips, c => c.clip == segment);
		Assert.True(speaker.isPlaying);
		Play.Do("wait " + (segment.length + 0.1f));
		Assert.Contains(radio.songs, c => c.clip == speaker.playedClip);

		// R turns the radio off, mutes the speaker and plays RadioOff. A press 0.1 s later is
		// ignored, while one about 0.5 s after the first turns the radio back on at volume 1.
		Play.Do("press R", "wait 0.04", "release R");
		Assert.False(radio.radioOn);
		Assert.Equal(0f, speaker.volume);
		Assert.True(Play.Sounding("RadioOff"));
		Play.Do("wait 0.1", "press R", "wait 0.02", "release R");
		Assert.False(radio.radioOn);

		Play.Do("wait 0.4", "press R", "wait 0.04");
		Assert.True(radio.radioOn);
		Assert.Equal(1f, speaker.volume);
		Assert.True(Play.Sounding("RadioOn"));
	}

	[Fact]
	public void AudioControllerPoolsOneShotsLoopsAndPlacedSounds()
	{
		Play.MainLevel();
		AudioController audio = Play.Get<AudioController>("AudioManager");
		var beep = new AudioClipContainer { clip = new AudioClip { name = "Beep", length = 1 } };
		// Plays one more one-shot than sourceCap: no more than sourceCap sources play the clip at
		// once, and a container with no clip is accepted without error.
		for (int i = 0; i <= audio.sourceCap; i++)
			audio.PlayAudioOneShot(beep);
		Assert.Equal(audio.sourceCap, audio.sources.Count(s => s.playedClip == beep.clip && s.isPlaying));
		audio.PlayAudioOneShot(new AudioClipContainer());

		// A looped clip keeps playing for a while after it is switched off and has stopped within
		// 1.1 s; its source's clip is cleared by 1.4 s, and switching it on again restarts that
		// same source.
		audio.LoopedAudio(beep, true);
		AudioSource loop = audio.GetComponentsInChildren<AudioSource>().Single(s => s.clip == beep.clip);
		Assert.True(loop.loop && loop.isPlaying);
		Play.Do("wait 0.3");
		audio.LoopedAudio(beep, false);
		Assert.True(loop.isPlaying);
		Play.Do("wait 0.8");
		Assert.False(loop.isPlaying);
		Play.Do("wait 0.3");
		Assert.Null(loop.clip);
		audio.LoopedAudio(beep, true);
		Play.Do("wait 1.5");
		Assert.True(loop.isPlaying);

		// A placed sound gets its own object, named after the clip plus (AUDIO), at the given
		// position; the object is removed once the 1 s clip has ended.
		audio.PlayThreeDAudio(beep, new Vector3(1, 2, 3));
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Beep(AUDIO)").transform.position);
		Play.Do("wait 1.1");
		Assert.False(Play.Shown("Beep(AUDIO)"));
	}

	[Fact]
	public void DayDarkensThenWrapsAndBrightens()
	{
		Play.MainLevel();
		DayNightCycle cycle = Play.Get<DayNightCycle>("RoadMgr");
		// Sun intensity changes in 30 s steps, falling from 1 towards 0 over half a day: with
		// lengthOfDay 600, step is 0.1 and intensity goes from 1 to 0.9 at 30 s.
		float step = 30 / (cycle.lengthOfDay / 2);
		Play.Do("wait 29.9");
		Assert.Equal(1f, cycle.sun.intensity);
		Play.Do("wait 0.1");
		Assert.Equal(1 - step, cycle.sun.intensity, 0.0001f);
		// The sky colour's red is half the intensity, and the other camera and the fog share that
		// colour.
		Assert.Equal(0.5f * (1 - step), cycle.mainCam.backgroundColor.r, 0.0001f);
		Assert.Equal(cycle.mainCam.backgroundColor, cycle.otherCam4.backgroundColor);
		Assert.Equal(cycle.mainCam.backgroundColor, RenderSettings.fogColor);

		// Time is set 30 s before the day's end: the clock wraps to 0 and intensity falls once
		// more, then rises by a step 30 s later; fog density is 0.01 times the intensity.
		cycle.currentTimeOfDay = cycle.lengthOfDay - 30;
		Play.Do("wait 30");
		Assert.Equal(0f, cycle.currentTimeOfDay);
		Assert.Equal(1 - 2 * step, cycle.sun.intensity, 0.0001f);
		Play.Do("wait 30");
		Assert.Equal(1 - step, cycle.sun.intensity, 0.0001f);
		Assert.Equal(0.01f * (1 - step), RenderSettings.fogDensity, 0.00001f);
	}

	[Fact]
	public void HudShowsNameClockAndOdometer()
	{
		Play.MainLevel();
		Assert.Equal("Ann", Play.Get<UILabel>("NameLabel").text);
		Assert.Equal("12 : 00", Play.Get<UILabel>("TimeLabel").text);
		Assert.Equal("0", Play.Get<UILabel>("Odometer").text);

		// Time is counted in seconds scaled by DifficultlyMod, so 14 h 5 min shows as 2 : 05 on a
		// 12-hour clock. Half the trip reads 180 on the odometer, so the whole trip reads 360.
		Play.Get<DayNightCycle>("RoadMgr").currentTimeOfDay = (14 * 60 + 5) * 60 * Play.Road.DifficultlyMod;
		Play.Road.DistanceTravelled = Play.Road.DifficultyAdjustedDistance / 2;
		Play.Do("wait 0.02");
		Assert.Equal("2 : 05", Play.Get<UILabel>("TimeLabel").text);
		Assert.Equal("180", Play.Get<UILabel>("Odometer").text);
	}

	[Fact]
	public void HelpShowsWhileF1IsHeld()
	{
		Play.MainLevel();
		Assert.False(Play.Shown("HelpText"));
		// HelpText exists only while F1 is held.
		Play.Do("press F1", "wait 0.02");
		Assert.True(Play.Shown("HelpText"));
		Play.Do("release F1", "wait 0.02");
		Assert.False(Play.Shown("HelpText"));
	}

	[Fact]
	public void CameraFollowsTheBusAndShakesOnlyWhenMoving()
	{
		Play.MainLevel();
		Transform rig = GameObject.Find("CameraRig").transform;
		Transform bus = Play.Bus.transform;
		Vector3 offset = bus.GetComponent<CameraLock>().cam1Offset;
		// At rest the camera rig sits exactly at the bus position plus cam1Offset.
		Assert.Equal(bus.position + offset, rig.position);

		Play.Do("press W", "wait 1");
		// While the bus moves, the rig shakes in x and y by a nonzero amount no larger than 0.05 ×
		// Frame, and never in z.
		Vector3 shake = rig.position - (bus.position + offset);
		Assert.InRange(Math.Abs(shake.x), 1e-9, 0.05 * Frame);
		Assert.InRange(Math.Abs(shake.y), 1e-9, 0.05 * Frame);
		Assert.Equal(0f, shake.z);
	}

	[Fact]
	public void RightMouseAndMotionTurnTheCameraWithinLimitsThenItEasesBack()
	{
		Play.MainLevel();
		Transform cam = GameObject.Find("Main Camera").transform;
		// Mouse motion turns nothing until the right button, Mouse1, is held. Then 0.1 s of motion
		// 10, 5 turns the camera by 50 yaw and -25 pitch, and another second reaches the limits of
		// 140 and -90 instead of going further.
		Play.Do("mouse 10 5", "wait 0.1");
		Play.Near(Quaternion.identity, cam.localRotation);

		Play.Do("press Mouse1", "wait 0.1");
		Play.Near(Quaternion.Euler(-25, 50, 0), cam.localRotation);
		Play.Do("wait 1");
		Play.Near(Quaternion.Euler(-90, 140, 0), cam.localRotation);

		// After release the view eases back, partway by 0.5 s and all the way to the identity by
		// 1.1 s.
		Play.Do("release Mouse1", "wait 0.5");
		Assert.True(Math.Abs(cam.localRotation.w) > Math.Abs(Quaternion.Euler(-90, 140, 0).w) + 0.1f);
		Play.Do("wait 0.6");
		Play.Near(Quaternion.identity, cam.localRotation);
	}

	[Fact]
	public void EachFrameRendersThroughTheRampMaterial()
	{
		Play.MainLevel();
		ColorCorrectionEffect effect = Play.Get<ColorCorrectionEffect>("Main Camera");
		// The _RampTex of the material last rendered through follows textureRamp, a new ramp shows
		// up one frame later, and the material takes the shader's name.
		Assert.Same(effect.textureRamp, Graphics.lastMaterial.GetTexture("_RampTex"));
		effect.textureRamp = new Texture();
		Play.Do("wait 0.02");
		Assert.Same(effect.textureRamp, Graphics.lastMaterial.GetTexture("_RampTex"));
		Assert.Equal(effect.shader.name, Graphics.lastMaterial.name);
	}
}
