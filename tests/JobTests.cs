/*
 * Drive Program the way a console player would, with Open and Run, then read objects back through
 * GameObject.Find and Program's static fields. The engine stub keeps its object list, PlayerPrefs
 * and clock in statics, as PlayerTimer does its counters. So a test opens its level and sets the
 * prefs or counters it relies on before acting. The helpers at the top fetch a car's kinematic
 * flag, the position labels, the damage bar and a car's yaw.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the engine's shared state.
public class JobTests {
	static bool Kinematic(string car) {
		return GameObject.Find(car).GetComponent<Rigidbody>().isKinematic;
	}

	/// <summary>
	/// All colliders share the four labels, so PlayerCollider's copy gives them in Cars order:
	/// Player, car1, car2, car3.
	/// </summary>
	static string[] Labels() {
		MyCurrentPos pos = GameObject.Find("PlayerCollider").GetComponent<MyCurrentPos>();
		return new[] { pos._posLevel.text, pos._posLevelbot1.text, pos._posLevelbot2.text, pos._posLevelbot3.text };
	}

	static UISlider Bar() {
		return GameObject.Find("damageBar").GetComponent<UISlider>();
	}

	static float Turn(string car) {
		return GameObject.Find(car).transform.eulerAngles.y;
	}

	// Car choice menu

	[Fact]
	public void RightSlidesToTheSecondCarAndPlaySavesIt() {
		Program.Open("choose");
		Transform container = Program.chooser.container.transform;
		Program.Run("click right");
		// wait 0.05 runs four frames (0.0625 s), so the container is caught partway through its
		// slide.
		Program.Run("wait 0.05");
		Assert.InRange(container.localPosition.x, -1f, -0.01f);
		// Seven more frames (0.109375 s) bring it to its end position.
		Program.Run("wait 0.1");
		Assert.Equal(-4.11f, container.localPosition.x);
		Assert.True(Program.chooser.left.activeSelf);
		Assert.False(Program.chooser.right.activeSelf);
		Program.Run("click Play");
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void EdgesChangeNothingAndBackLoadsTheMenu() {
		Program.Open("choose");
		GameObject left = Program.chooser.left, right = Program.chooser.right;
		Assert.False(left.activeSelf);
		// The left button is hidden, and GameObject.Find and SendMessage both skip inactive
		// objects, so the listener's onClick is called directly to press it anyway.
		UIEventListener.Get(left).onClick(left);
		Program.Run("wait 0.2");
		Assert.Equal(0, Program.chooser.container.transform.localPosition.x);
		Program.Run("click right");
		Program.Run("wait 0.2");
		UIEventListener.Get(right).onClick(right);
		Program.Run("wait 0.2");
		Assert.Equal(-4.11f, Program.chooser.container.transform.localPosition.x);
		Assert.False(right.activeSelf);
		Program.Run("click back");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	// Loading screen

	[Fact]
	public void LoadingHoldsTheCarsThenGivesWayAfterASecond() {
		// PlayerPrefs is static in the stub and outlives tests, so the flag is set explicitly.
		PlayerPrefs.SetInt("loadingF", 0);
		Program.Open("race");
		Assert.All(Program.Cars, car => Assert.True(Kinematic(car)));
		// 58 frames (0.90625 s) after the opening frame keep the loading screen up; the next seven
		// frames take the total just past one second.
		Program.Run("wait 0.9");
		Assert.True(Program.loading.gameObject.activeSelf);
		Assert.False(Program.loading.otherUI.activeSelf);
		Program.Run("wait 0.1");
		Assert.False(Program.loading.gameObject.activeSelf);
		Assert.True(Program.loading.otherUI.activeSelf);
	}

	[Fact]
	public void LoadingFlagSkipsTheWaitOnce() {
		PlayerPrefs.SetInt("loadingF", 1);
		Program.Open("race");
		Assert.True(Program.loading.otherUI.activeSelf);
		Assert.False(Program.loading.gameObject.activeSelf);
		// Opening reset the flag to 0, so the second Open below shows the loading screen again.
		Assert.Equal(0, PlayerPrefs.GetInt("loadingF"));
		Program.Open("race");
		Assert.True(Program.loading.gameObject.activeSelf);
	}

	// Race countdown

	[Fact]
	public void CountDownPlaysEachStepAndReleasesTheCarsOnGo() {
		PlayerPrefs.SetInt("loadingF", 1);
		Program.Open("race");
		GameObject hud = Program.loading.otherUI;
		UILabel label = hud.GetComponent<UILabel>();
		AudioSource audio = hud.GetComponent<AudioSource>();
		string[] steps = { "3", "2", "1", "Go" };
		for (int i = 0; i < steps.Length; i++) {
			Assert.True(Kinematic("car2"));
			// Each step is 64 frames, one second.
			Program.Run("wait 1");
			Assert.Equal(steps[i], label.text);
			Assert.Equal(hud.GetComponent<RaceCountDown>().raceClips.Take(i + 1), audio.played);
		}
		Assert.All(Program.Cars, car => Assert.False(Kinematic(car)));
		Assert.True(label.enabled);
		Program.Run("wait 0.5");
		Assert.False(label.enabled);
		// Output is captured to show that two further seconds after Go write nothing to the
		// console.
		TextWriter output = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		Program.Run("wait 2");
		Console.SetOut(output);
		Assert.Equal("", log.ToString());
		Assert.Equal("Go", label.text);
		Assert.Equal(4, audio.played.Count);
	}

	// Race positions

	static void Cross(params string[] cars) {
		// Each crossing is its own enter command with a new Start-tagged object.
		foreach (string car in cars)
			Program.Run("enter " + car + "Collider Start");
	}

	[Fact]
	public void CrossingStartRanksTheLeaderFirstAndTheOthersByTheirPasses() {
		Program.Open("race");
		Cross("Player");
		Assert.Equal(new[] { "1", "2", "4", "3" }, Labels());
		Assert.True(MyCurrentPos._start);
		Cross("car1", "car2", "car3");
		Assert.Equal(new[] { "1", "2", "4", "3" }, Labels());
		Cross("car1");
		Assert.Equal(new[] { "3", "1", "2", "4" }, Labels());
		Cross("car3", "car3");
		Assert.Equal(new[] { "3", "2", "4", "1" }, Labels());
	}

	// Car damage

	[Fact]
	public void BoundaryAndCarHitsRaiseDamageAndBar() {
		// _damage is static and survives both tests and level loads, so it is zeroed first.
		PlayerTimer._damage = 0;
		Program.Open("race");
		Program.Run("hit Boundary");
		Assert.Equal(10, PlayerTimer._damage);
		Assert.Equal(0.1f, Bar().value, 5);
		Program.Run("hit AICar");
		Assert.Equal(20, PlayerTimer._damage);
		Assert.Equal(0.2f, Bar().value, 5);
	}

	[Fact]
	public void OtherTagsChangeNothing() {
		PlayerTimer._damage = 0;
		Program.Open("race");
		Program.Run("hit Wall");
		Program.Run("enter PlayerCollider Finish");
		Assert.Equal(0, PlayerTimer._damage);
		Assert.Equal(0, Bar().value);
		Assert.Equal("", Labels()[0]);
	}

	[Fact]
	public void DamageAndBarStopRisingPastTheirCaps() {
		Program.Open("race");
		// Set after Open because the bar exists only once the race scene is built.
		PlayerTimer._damage = 100;
		Bar().value = 1.05f;
		Program.Run("hit Boundary");
		Assert.Equal(110, PlayerTimer._damage);
		Assert.Equal(1.05f, Bar().value);
		Program.Run("hit AICar");
		Assert.Equal(110, PlayerTimer._damage);
	}

	[Fact]
	public void BarWithoutSliderLogsAnError() {
		PlayerTimer._damage = 0;
		// The test level has no scene in Program, so the player and wall are built by hand, and
		// one frame starts CarDamage before the hit.
		Application.LoadLevel("test");
		GameObject player = new GameObject("Player"), wall = new GameObject("wall");
		player.AddComponent<CarDamage>()._damageBar = new GameObject("bar");
		wall.tag = "Boundary";
		Application.Frame(Program.Step);
		// Console.Error is captured because the stub's Debug.LogError writes there.
		TextWriter error = Console.Error, log = new StringWriter();
		Console.SetError(log);
		player.SendMessage("OnCollisionEnter", new Collision { gameObject = wall });
		Console.SetError(error);
		Assert.Contains("Progress Object missing UISlider", log.ToString());
	}

	// Orbit camera

	[Fact]
	public void DragTurnsTheCameraAndIdleTurnsTheSelectedCar() {
		Program.Open("showroom");
		Program.Run("select 2");
		float car1 = Turn("car1");
		Program.Run("wait 1");
		Assert.Equal(10, Turn("car2"), 3);
		Assert.Equal(car1, Turn("car1"));
		Assert.Equal(0, Turn("car3"));
		// One frame of drag: 0.1 on Mouse X, nothing on Mouse Y.
		Program.Run("drag 0.1 0");
		Transform camera = Program.orbit.transform;
		Assert.Equal(1.2f, camera.eulerAngles.y, 3);
		Assert.True(camera.position.x < 0);
		// The camera stays five units from car1.
		Assert.Equal(5, Vector3.Distance(camera.position, Program.orbit.target.position), 3);
		Assert.Equal(10, Turn("car2"), 3);
		Program.Run("wait 1");
		Assert.InRange(camera.eulerAngles.y, 2f, 1.2f * 32);
	}

	[Fact]
	public void PitchIsClampedAfterASingleFullTurn() {
		Assert.Equal(20, DragMouseOrbit.ClampAngle(380, -20, 80));
		Assert.Equal(-10, DragMouseOrbit.ClampAngle(-370, -20, 80));
		Assert.Equal(80, DragMouseOrbit.ClampAngle(730, -20, 80));
		Program.Open("showroom");
		Program.Run("drag 0 -50");
		Assert.Equal(80, Program.orbit.transform.eulerAngles.x, 3);
		Program.Run("drag 0 100");
		Program.Run("wait 1");
		Assert.Equal(340, Program.orbit.transform.eulerAngles.x, 3);
	}

	[Fact]
	public void ObstacleOnTheLinePullsTheCameraIn() {
		Program.Open("showroom");
		GameObject.Find("wall").transform.position = new Vector3(0, 0, -3);
		// wait 0.01 runs a single frame, as the first frame already passes 0.01 s.
		Program.Run("wait 0.01");
		Assert.Equal(3, Program.orbit.distance, 3);
		Assert.Equal(3, Vector3.Distance(Program.orbit.transform.position, Program.orbit.target.position), 3);
	}
}
