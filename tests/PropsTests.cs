/*
 * Each test builds game objects by hand, advances the engine with Engine.Frame, Engine.Run and
 * Engine.PressKey, then checks what the components leave behind: playing audio sources,
 * notifications, materials, transforms and log lines. Static state such as Engine.Log,
 * MasterAudio.SoundsPlayed, MasterAudio.PlaylistMasterVolume, PersistentAudioSettings.MixerMuted
 * and NotificationCenter.DefaultCenter is shared across steps, so tests clear or reset it where a
 * later assertion counts on a clean value. Most tests end with NoErrors, which fails if anything
 * logged an error line.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using JointItems;
using Stubs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// What hears the ride notifications in the level (the host's listener).
public class RideListener : MonoBehaviour
{
	/// <summary>
	/// One entry per notification received, in arrival order; the ride test compares it against
	/// exact sequences.
	/// </summary>
	public List<string> heard = new List<string>();
	/// <summary>
	/// The cast needs data["RideCar"] to hold a Component, and the recorded name is that
	/// component's object name, so a trigger on the child "Door" yields "RideCar Door".
	/// </summary>
	void RideCar(NotificationCenter.Notification n) => heard.Add("RideCar " + ((Component)n.data["RideCar"]).name);
	void UnRideCar(NotificationCenter.Notification n) => heard.Add("UnRideCar " + ((Component)n.data["RideCar"]).name);
}

public class PropsTests : GameTest
{
	/// <summary>
	/// Scans the whole log, so an error logged at any step of the test fails it.
	/// </summary>
	static void NoErrors() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));

	/// <summary>
	/// Inclusive range check; with expected 0.8 and the default 0.02, any value from 0.78 to 0.82
	/// passes.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 0.02f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

	/// <summary>
	/// Compares each channel, alpha included, with a wider tolerance of 0.05.
	/// </summary>
	static void Near(Color expected, Color actual)
	{
		Near(expected.r, actual.r, 0.05f);
		Near(expected.g, actual.g, 0.05f);
		Near(expected.b, actual.b, 0.05f);
		Near(expected.a, actual.a, 0.05f);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the child's local transform at its defaults, so positions the tests
		// set later are local to the parent.
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static Renderer Painted(string name, Color color)
	{
		MeshRenderer renderer = new GameObject(name).AddComponent<MeshRenderer>();
		// A new Material per call means two painted renderers never start out sharing one.
		renderer.sharedMaterial = new Material { color = color };
		return renderer;
	}

	[Fact]
	public void ButtonsClickAndSourcesFollowTheMixerAndTheBusDoor()
	{
		ButtonSoundOnClick button = new GameObject("Button").AddComponent<ButtonSoundOnClick>();
		button.click = new AudioClip();
		// Lets the button set itself up; after this frame the test expects an AudioSource on the
		// same object.
		Engine.Frame();
		AudioSource click = button.GetComponent<AudioSource>();
		Assert.False(click.isPlaying);
		button.OnPointerDown(new PointerEventData());
		Assert.True(click.isPlaying);
		Assert.Same(button.click, click.clip);

		// MixerMuted is static, so it is switched back off once the muted source has been checked.
		PersistentAudioSettings.MixerMuted = true;
		AudioSource engine = new GameObject("Engine").AddComponent<AudioSource>();
		engine.loop = true;
		engine.Play();
		engine.gameObject.AddComponent<SoundVolumeCheck>();
		Engine.Frame();
		Assert.True(engine.mute);
		Assert.False(engine.isPlaying);
		PersistentAudioSettings.MixerMuted = false;

		SoundsStmosphere bus = new GameObject("Bus").AddComponent<SoundsStmosphere>();
		bus.humanSounds = Child(bus.gameObject, "Crowd").AddComponent<AudioSource>();
		// Starting the crowd at zero makes the fade toward doorOpenHumanSoundVolume measurable.
		bus.humanSounds.volume = 0;
		bus.doorOpenHumanSoundVolume = 0.8f;
		bus.soundVolumeLerpSpeed = 5;
		bus.randomGetOnSoundInterval = new Vector2(0.5f, 1f);
		for (int i = 0; i < 2; i++)
		{
			bus.getOnBusSounds.Add(Child(bus.gameObject, "On" + i).AddComponent<AudioSource>());
			bus.getOffBusSounds.Add(Child(bus.gameObject, "Off" + i).AddComponent<AudioSource>());
		}
		// Sets the playlist level to 0.8; opening the door is expected to lower it to 0.2, and
		// closing brings it back to 0.8 at once.
		bus.SetMusicVolue(0.8f);
		Engine.Frame();
		bus.OpenBusDoor();
		bus.PlayRandomGetOnSounds();
		bus.PlayRandomGetOnSounds();
		// Two calls in quick succession leave only one get-on sound playing, counted across both
		// the unused and used lists.
		Assert.Equal(1, bus.getOnBusSounds.Concat(bus.useGetOnBusSounds).Count(s => s.isPlaying));
		// Over three seconds at lerp speed 5, the crowd volume should settle within 0.02 of 0.8;
		// by then both get-on sources have moved into the used list.
		Engine.Run(3);
		Near(0.8f, bus.humanSounds.volume);
		Near(0.2f, MasterAudio.PlaylistMasterVolume);
		Assert.Equal(2, bus.useGetOnBusSounds.Count(s => s.isPlaying));
		Assert.Empty(bus.getOnBusSounds);

		bus.PlayRandomGetOffSounds();
		bus.CloseBusDoor();
		Assert.Equal(0.8f, MasterAudio.PlaylistMasterVolume);
		Engine.Run(3);
		Near(0, bus.humanSounds.volume);
		Assert.Equal(2, bus.useGetOffBusSounds.Count(s => s.isPlaying));
		Near(0.8f, MasterAudio.PlaylistMasterVolume, 0.001f);
		NoErrors();
	}

	[Fact]
	public void TriggersLetThePlayerRideAndLeaveAVehicle()
	{
		RideListener listener = new GameObject("Level").AddComponent<RideListener>();
		NotificationCenter.DefaultCenter.AddObserver(listener, "RideCar");
		NotificationCenter.DefaultCenter.AddObserver(listener, "UnRideCar");
		Collider player = new GameObject("Player").AddComponent<Collider>();
		// The same boarding and leaving scenario runs once with GoUpTriger and once with
		// RideTriger.
		foreach (bool boardWithRideTriger in new[] { false, true })
		{
			listener.heard.Clear();
			// Both records are shared, so they are cleared each pass before the new car is
			// checked.
			MasterAudio.SoundsPlayed.Clear();
			GameObject car = new GameObject("Loader");
			RCCCarControllerV2 controller = car.AddComponent<RCCCarControllerV2>();
			// Starting at false lets the test see boarding switch it on.
			car.AddComponent<VehicleController>().isCanUse = false;
			GameObject door = Child(car, "Door");
			if (boardWithRideTriger)
				door.AddComponent<RideTriger>().car = car;
			else
				door.AddComponent<GoUpTriger>().car = car;
			// V does nothing until the player walks into the trigger.
			Engine.PressKey(KeyCode.V);
			// Pressing V before the player enters the trigger must neither play a sound nor enable
			// the vehicle.
			Engine.Run(0.6f);
			Assert.Empty(MasterAudio.SoundsPlayed);
			Assert.False(car.GetComponent<VehicleController>().isCanUse);
			// Calls the trigger's OnTriggerEnter directly with the player collider, standing in
			// for physics.
			door.SendMessage("OnTriggerEnter", player);
			Engine.PressKey(KeyCode.V);
			Engine.Frame();
			Assert.Contains("Ride", MasterAudio.SoundsPlayed);
			// Right after boarding the sound plays but control is still off; within 0.6 s both
			// control and isCanUse are on.
			Assert.False(controller.canControl);
			Engine.Run(0.6f);
			Assert.True(car.GetComponent<VehicleController>().isCanUse);
			Assert.True(controller.canControl);
			Assert.Equal(new[] { "RideCar Door" }, listener.heard);

			Engine.PressKey(KeyCode.C);
			// After C, control must be off and exactly one UnRideCar heard within 1.2 s.
			Engine.Run(1.2f);
			Assert.False(controller.canControl);
			Assert.Equal(new[] { "RideCar Door", "UnRideCar Door" }, listener.heard);
			// Destroying the car and running a frame removes it before the next pass builds
			// another.
			Object.Destroy(car);
			Engine.Frame();
		}
		NoErrors();
	}

	[Fact]
	public void WorldPropsSpinPulseFaceAndClearThemselves()
	{
		WheelsControl wheels = new GameObject("Truck").AddComponent<WheelsControl>();
		wheels.wheels = new[] { Child(wheels.gameObject, "Wheel").transform };
		wheels.wheelDirection = Vector3.up;
		wheels.wheelRotationSpeed = 45;

		GameObject body = new GameObject("Car");
		Rigidbody rigidbody = body.AddComponent<Rigidbody>();
		rigidbody.isKinematic = true;
		WheelCollider wheelCollider = Child(body, "WheelFL").AddComponent<WheelCollider>();
		RigidbodyisKinematicChecker checker = body.AddComponent<RigidbodyisKinematicChecker>();
		// Matches the checker's remembered state to the body, which starts kinematic.
		checker.Reset();
		checker.preIskinematicState = true;

		Renderer door = Painted("ColorDoor", Color.white);
		door.gameObject.AddComponent<ColorDoor>();
		Renderer pai = Painted("Pai", Color.white);
		pai.gameObject.AddComponent<Pai>();

		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 10, 10);
		FaceCamera sign = new GameObject("Sign").AddComponent<FaceCamera>();
		RoadPoint point = new GameObject("RoadPoint").AddComponent<RoadPoint>();

		Engine.Frame();
		// Unity's overloaded == reports a destroyed object as null, so the road point removes
		// itself within the first frame.
		Assert.True(point == null);
		Assert.True(wheelCollider.enabled);
		// Turning kinematic off should disable the wheel collider by 0.3 s and re-enable it by 1.1
		// s.
		rigidbody.isKinematic = false;
		Engine.Run(0.3f);
		Assert.False(wheelCollider.enabled);
		// The door is expected to read half red at 0.3 s and half green at 0.6 s; the Pai reaches
		// half white at 0.8 s and full white at 1.6 s.
		Near(Color.red * 0.5f, door.material.color);
		// The vectors are compared as formatted strings, so float differences below the printed
		// precision are ignored.
		Assert.Equal(new Vector3(0, 5, 10).normalized.ToString(), sign.transform.forward.ToString());
		Engine.Run(0.3f);
		Near(Color.green * 0.5f, door.material.color);
		Engine.Run(0.2f);
		Near(Color.white * 0.5f, pai.material.color);
		Engine.Run(0.3f);
		Assert.True(wheelCollider.enabled);
		Engine.Run(0.5f);
		Near(Color.white, pai.material.color);
		// The wheel turns at 45 degrees per second about y; around 1.6 s that is about 72 degrees,
		// judged within 1.5.
		Near(45 * Time.time, wheels.wheels[0].localEulerAngles.y, 1.5f);
		Assert.NotSame(door.sharedMaterial, pai.sharedMaterial);
		NoErrors();
	}

	[Fact]
	public void EditorToolsGiveTheirResults()
	{
		AngleTest angle = new GameObject("AngleTest").AddComponent<AngleTest>();
		angle.gameobject1 = new GameObject("A");
		angle.gaemobject2 = new GameObject("B");
		angle.gaemobject2.transform.eulerAngles = new Vector3(0, 90, 0);
		angle.transform.position = new Vector3(1, 2, 3);
		UITween debug = new GameObject("debug").AddComponent<UITween>();
		angle.GetAngle();
		angle.GetTransform();
		// The angle line comes just before the three transform lines; B is turned 90 degrees about
		// y while A is not.
		Near(90, float.Parse(Engine.Log[Engine.Log.Count - 4]), 0.001f);
		Assert.Equal(new[] { "(0.0, 90.0, 0.0)", "(0.0, 0.0, 0.0)", "(1.0, 2.0, 3.0)" }, Engine.Log.TakeLast(3));
		angle.Hide();
		// Hide and Show act on the UITween object named "debug".
		Assert.False(debug.isShown);
		angle.Show();
		Assert.True(debug.isShown);

		GetColorData colors = new GameObject("Colors").AddComponent<GetColorData>();
		colors.nowColor = new Color(0.5f, 1, 0);
		colors.GetColor();
		// A second call must not add another line; 0.5 × 255 = 127.5 is shown as 127, and the
		// default alpha of 1 as 255.
		colors.GetColor();
		Assert.Equal("127,255,0,255\n", colors.colordata);

		Renderer parent = Painted("Bin", Color.blue);
		GameObject lid = Child(parent.gameObject, "Lid");
		Renderer lidRenderer = lid.AddComponent<MeshRenderer>();
		CopyMaterial copy = lid.AddComponent<CopyMaterial>();
		// The lid takes the parent's very material object, not a copy.
		copy.CopyFatherMaterial();
		Assert.Same(parent.sharedMaterial, lidRenderer.sharedMaterial);
		copy.sonName = "Handle";
		copy._material = new Material();
		Renderer handle = Child(lid, "Handle").AddComponent<MeshRenderer>();
		// The child to paint is found by sonName, here "Handle".
		copy.SetSonMaterial();
		Assert.Same(copy._material, handle.sharedMaterial);

		CreateCarParkPosition park = new GameObject("Park").AddComponent<CreateCarParkPosition>();
		park.createObjectes.Add(new GameObject("ParkedCar"));
		park.autoGenerate.Add(new AutoCreatePosition());
		// With no recorded points this logs the one error that the last assertion of the test
		// allows.
		park.CreatePos();
		Assert.Equal("Error: 请先记录点!", Engine.Log.Last());
		for (int i = 0; i < 2; i++)
		{
			Transform marker = Child(park.gameObject, "Marker" + i).transform;
			marker.localPosition = new Vector3(i * 4, 0, 0);
			park.CurrentRecoverPos.Add(marker);
		}
		park.RecoverPos();
		// Only the second marker is selected, so a single car is created at its local position (4,
		// 0, 0) under the park.
		park.SelectPos.AddRange(new[] { false, true });
		park.CreatePos();
		GameObject parked = park.autoGenerate[0].CreatePosition.Single();
		Assert.Same(park.transform, parked.transform.parent);
		Assert.Equal(new Vector3(4, 0, 0), parked.transform.localPosition);
		park.ClearPos();
		Assert.True(parked == null);

		GameObject placeholder = new GameObject("Tree");
		// Kept inactive until replaceObj is set; once activated and a frame runs, the placeholder
		// is gone and the clone sits at its x and z with y set to 0.
		placeholder.SetActive(false);
		placeholder.transform.position = new Vector3(5, 3, 5);
		placeholder.AddComponent<Replace>().replaceObj = new GameObject("RealTree");
		placeholder.SetActive(true);
		Engine.Frame();
		Assert.True(placeholder == null);
		Assert.Equal(new Vector3(5, 0, 5), GameObject.Find("RealTree(Clone)").transform.position);

		GameObject arm = new GameObject("Arm");
		GameObject target = Child(arm, "JointTarget");
		target.transform.eulerAngles = new Vector3(0, 30, 0);
		TowardSupportItem toward = Child(arm, "JointRoot").AddComponent<TowardSupportItem>();
		toward.Reset();
		// The root is expected to take the target's 30-degree yaw; with InverseRotation the target
		// is instead turned to 30 + 180 = 210.
		toward.FreshItem();
		Near(30, toward.transform.eulerAngles.y, 0.1f);
		toward.targetRotaitonOption = ConnectItemRotaitonOption.InverseRotation;
		toward.TowardLookAtForward();
		Near(210, target.transform.eulerAngles.y, 0.1f);

		ScaleLocalItem piston = new GameObject("Piston").AddComponent<ScaleLocalItem>();
		Child(piston.gameObject, "PistonTarget").transform.localPosition = new Vector3(0, 0, 3);
		piston.Reset();
		piston.unitLength = 1.5f;
		piston.actionCurrentValue = Vector3.one;
		piston.FreshItem();
		// Target distance 3 divided by unit length 1.5 gives a z scale of 2, while x and y stay at
		// the action value of 1.
		Assert.Equal(new Vector3(1, 1, 2), piston.transform.localScale);
		piston.CaculateUnitLength();
		Near(3, piston.unitLength, 0.001f);
		// A rod that scales another object takes its value from that object's scale.
		ScaleLocalItem rod = new GameObject("Rod").AddComponent<ScaleLocalItem>();
		Child(rod.gameObject, "RodTarget").transform.localPosition = new Vector3(0, 0, 3);
		rod.Reset();
		rod.itemRoot = Child(rod.gameObject, "Barrel").transform;
		rod.itemRoot.localScale = new Vector3(1, 1, 2);
		rod.CaculateUnitLength();
		// The target distance of 3 over the barrel's z scale of 2 gives 1.5.
		Near(1.5f, rod.unitLength, 0.001f);

		ShowTestInfo info = new GameObject("TestInfo").AddComponent<ShowTestInfo>();
		Bind(info);
		// Half time scale must still read about 60 FPS after 1.1 s, and the time-scale label shows
		// 0.5.
		Time.timeScale = 0.5f;
		Engine.Run(1.1f);
		Assert.Matches("^(58|60|62) FPS$", info.info.text);
		Assert.Equal("Timescale 0.5", info.timescaleInfo.text);
		Assert.Single(Engine.Log, l => l.StartsWith("Error:"));
	}
}
