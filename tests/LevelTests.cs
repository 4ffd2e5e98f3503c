/*
 * Exercises a level scene end to end. Tests set PlayerPrefs and load Level1 or Level3, feed input
 * through simulated axes, keys, acceleration and sent messages, and advance simulated time with
 * Engine.Run. They then check shown objects, component fields, stored keys and log lines. Timed
 * checks often bracket a delay, asserting just before and just after a threshold. The helpers
 * below enter the car, read a transform's position and name a group's one active child.
 */
using System;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.PlayerPrefs;

/// JOBS.md 10-27 and 30-33, 39: a level.
public class LevelTests : GameTest {
	/// <summary>
	/// Entering the car takes two messages in order: the car's trigger sees the Player, then
	/// Driving on the Player switches into the car.
	/// </summary>
	static void EnterCar() {
		Send("Vehicles/Car", "OnTriggerEnter", "Player");
		Send("Player", "Driving");
	}

	static Vector3 Position(string path) { return Find(path).transform.position; }

	/// <summary>
	/// Single throws unless exactly one direct child is active, so a call also asserts that the
	/// group shows one member. It returns that member's name.
	/// </summary>
	static string ShownChild(string path) {
		return Find(path).transform.Cast<Transform>().Single(t => t.gameObject.activeSelf).name;
	}

	[Fact]
	public void LevelOpensWithAdAndClearedControls() {
		// CarControl picks the scheme: 2 shows the on-screen buttons, 0 the steering camera, and 1
		// sets tilt. Race starts non-zero so the check below shows the load resets it to 0.
		SetInt("CarControl", 2);
		SetFloat("Race", 1f);
		Load("Level1");
		Assert.True(Printed("Chartboost: interstitial shown (Default)") && Printed("AdMob: banner destroyed"));
		Assert.Equal(0f, GetFloat("Race"));
		Assert.True(Shown("UIControl/3") && Shown("UIControl/4") && !Shown("Steering Camera"));
		SetInt("CarControl", 0);
		Load("Level1");
		Assert.True(Shown("Steering Camera") && !Shown("UIControl/3"));
		SetInt("CarControl", 1);
		Load("Level1");
		Assert.True(Get<UIController>("UIControl").tilt);
	}

	[Fact]
	public void JoystickWalksAndTurnsThePlayer() {
		Load("Level1");
		// Full forward input logs "front" and sets Speed to 1. A second of pure right input turns
		// the player to between 86 and 90 degrees of yaw rather than an exact value.
		Input.SetAxis("Vertical", 1f);
		Engine.Run(0.1f);
		Assert.True(Printed("front"));
		Assert.Equal(1f, Get<Animator>("Player").GetFloat("Speed"));
		Input.SetAxis("Vertical", 0f);
		Input.SetAxis("Horizontal", 1f);
		Engine.Run(1f);
		Assert.True(Printed("right"));
		Assert.InRange(Find("Player").transform.eulerAngles.y, 86f, 90f);
	}

	[Fact]
	public void SwitchControlDrawsAndHolstersThePistol() {
		Load("Level1");
		// SwitchControl toggles. The first call arms the pistol and shows the fire button. The
		// second hides both and swaps the weapon icon back.
		Send("Player", "SwitchControl");
		Assert.True(Get<Controler>("Player").weapon && Shown("Canvas/Fire") && Shown("RigPistolRight/Pistol"));
		Assert.Equal("5-14", Get<Image>("Canvas/Weapon").overrideSprite.name);
		Assert.False(Get<Animation>("Canvas/Weapon").enabled);
		Send("Player", "SwitchControl");
		Assert.Equal("5-13", Get<Image>("Canvas/Weapon").overrideSprite.name);
		Assert.False(Shown("Canvas/Fire") || Shown("RigPistolRight/Pistol"));
	}

	[Fact]
	public void ShootingClearsTheGang() {
		Load("Level1");
		// Setting Mission to 2 before YourMissionOk activates one EnemyGroup child. ShownChild
		// finds out which one, because the test does not fix it.
		SetInt("Mission", 2);
		Send("UIControl", "YourMissionOk");
		Engine.Run(0.6f);
		string gang = "EnemyGroup/" + ShownChild("EnemyGroup");
		AimPoint aim = Get<AimPoint>("Player/AimCamera");
		Assert.True(aim.active && aim.currentEnemy == Find(gang + "/Enemy0") && GetString("CurrentEnemy") == "Enemy0");
		// Pressing fire sets FireButton to 1. Each FireMoment is one shot: it plays the sound,
		// puts a Gun(Clone) under the muzzle that is gone 0.2 s later, and drops Enemy0's life to
		// 2 on the first hit.
		Send("Player", "OnPointerDownFire");
		Assert.Equal(1, GetInt("FireButton"));
		Send("Player", "FireMoment");
		Assert.True(Printed("sound AK47"));
		Assert.Equal("Gun(Clone)", Find("RigPistolRight/Pistol/Muzzle").transform.GetChild(0).name);
		Assert.Equal(2, Get<EnemyControler>(gang + "/Enemy0").life);
		Engine.Run(0.2f);
		Assert.Equal(0, Find("RigPistolRight/Pistol/Muzzle").transform.childCount);
		// Eleven more shots 0.2 s apart. By the third, Enemy0 is hidden and one ragdoll stands in
		// for it. By the last, the gang is down, the mission panel shows, the ragdolls are cleared
		// and the mission triggers return.
		for (int shot = 1; shot < 12; shot++) {
			Send("Player", "FireMoment");
			Engine.Run(0.2f);
			if (shot == 3) Assert.True(!Shown(gang + "/Enemy0") && Find("RagDoll").transform.childCount == 1);
		}
		Assert.True(Printed("Mission Clear Gang") && Shown("Canvas/Blur") && Shown("Canvas/MissionComplete"));
		Assert.False(Shown(gang));
		Assert.True(Find("RagDoll").transform.childCount == 0 && Shown("MissionTriggers"));
		// The mission-complete panel closes within 3.6 s.
		Engine.Run(3.6f);
		Assert.False(Shown("Canvas/MissionComplete"));
	}

	[Fact]
	public void ShootingABystanderEndsTheGame() {
		// Runs the same check for the pedestrian and a delivery agent. The log is cleared each
		// round so Printed only sees that target's lines.
		foreach (string target in new[] { "Pedestrian", "PackageDelivery/0" }) {
			Engine.Printed.Clear();
			Load("Level1");
			Find(target).SetActive(true);
			// Facing the target and pressing fire hits it within 0.04 s. 2.5 s later GameOver
			// loads with Condition 2, the value the game-over tests treat as a loss.
			Find("Player").transform.LookAt(Position(target));
			Send("Player", "OnPointerDownFire");
			Engine.Run(0.04f);
			Assert.True(Printed("You kill the prisnor GAME OVER"));
			Assert.True(Shown("Canvas/Blur") && Shown("Canvas/Empty") && GetInt("Aim") == 1);
			Assert.True(Get<Animator>(target == "Pedestrian" ? target : target + "/Model").GetBool("IsDead"));
			Engine.Run(2.5f);
			Assert.True(Printed("scene GameOver") && GetInt("Condition") == 2);
		}
	}

	[Fact]
	public void EnemyPatrolsThenFiresBurstsInRange() {
		Load("Level1");
		// The enemy group starts inactive. With random forced to 0 after the first frame, one
		// second of patrol brings Enemy1 to z near 11.
		Find("EnemyGroup/0").SetActive(true);
		EnemyControler enemy = Get<EnemyControler>("EnemyGroup/0/Enemy1");
		Engine.Run(0.02f);
		enemy.random = 0;
		Engine.Run(1f);
		Assert.InRange(Position("EnemyGroup/0/Enemy1").z, 10.9f, 11.1f);
		// Reaching waypoint 0 and then 1 wraps index back to 0, so the waypoints form a loop.
		Send("EnemyGroup/0/Enemy1", "OnTriggerEnter", "EnemyGroup/0/Waypoints/0");
		Send("EnemyGroup/0/Enemy1", "OnTriggerEnter", "EnemyGroup/0/Waypoints/1");
		Assert.Equal(0, enemy.index);
		// The player entering Range sets triggerArea, starts the Fire animation and turns the
		// enemy to 180 degrees of yaw.
		Send("EnemyGroup/0/Enemy1/Range", "OnTriggerEnter", "Player");
		Engine.Run(0.02f);
		Assert.True(enemy.triggerArea && Get<Animator>("EnemyGroup/0/Enemy1").GetBool("Fire"));
		Assert.Equal(180f, Find("EnemyGroup/0/Enemy1").transform.eulerAngles.y, 1);
		float standing = Position("EnemyGroup/0/Enemy1").z;
		// Three enemy shots leave the player at 47 life, and the bar reads 0.94, which equals 47 /
		// 50.
		for (int shot = 0; shot < 3; shot++) Send("EnemyGroup/0/Enemy1", "FireMomentEnemy");
		Assert.Equal(3, Count("sound AK47"));
		Assert.Equal(47f, Get<Controler>("Player").life);
		Assert.Equal(0.94f, Find("Canvas/Health/Bar").transform.localScale.x, 4);
		Engine.Run(0.1f);
		Assert.False(Get<Animator>("EnemyGroup/0/Enemy1").GetBool("Fire"));
		// After the burst the enemy rests without moving until fireCounter is 0 by 8 s. Once the
		// player leaves the range, patrol resumes at about one unit per second.
		Engine.Run(8f);
		Assert.Equal(0, enemy.fireCounter);
		Assert.Equal(standing, Position("EnemyGroup/0/Enemy1").z);
		Send("EnemyGroup/0/Enemy1/Range", "OnTriggerExit", "Player");
		Engine.Run(1f);
		Assert.False(enemy.triggerArea);
		Assert.InRange(Position("EnemyGroup/0/Enemy1").z, standing + 0.9f, standing + 1.1f);
	}

	[Fact]
	public void PlayerDeathEndsTheGame() {
		Load("Level1");
		// Setting life to 0 is enough. The death line logs once on the next frame, and GameOver
		// loads between 4.9 and 5.1 s later.
		Get<Controler>("Player").life = 0f;
		Engine.Run(0.02f);
		Assert.Equal(1, Count("Player is dead GAME OVER"));
		Assert.Equal(0f, Find("Canvas/Health/Bar").transform.localScale.x);
		Assert.True(Shown("Canvas/Empty") && Shown("Canvas/Blur"));
		Engine.Run(4.9f);
		Assert.False(Printed("scene GameOver"));
		Engine.Run(0.2f);
		Assert.True(Printed("scene GameOver") && GetInt("Condition") == 2);
	}

	[Fact]
	public void MissionTriggerOffersAndStartsAMission() {
		Load("Level1");
		// Entering and then leaving the Drive trigger leaves the pause button shown and no mission
		// panel.
		Send("Player", "OnTriggerEnter", "MissionTriggers/Drive");
		Engine.Run(0.5f);
		Send("Player", "OnTriggerExit", "MissionTriggers/Drive");
		Engine.Run(1f);
		Assert.True(Shown("Canvas/Pause") && !Shown("Canvas/MissionInformation"));
		// The Delivery trigger at once sets Mission 1 and Aim 1 and hides pause. The information
		// panel shows only after about a second.
		Send("Player", "OnTriggerEnter", "MissionTriggers/Delivery");
		Assert.True(GetInt("Mission") == 1 && GetInt("Aim") == 1 && !Shown("Canvas/Pause"));
		Assert.Equal("deliver  Important  documents  to  the  agent", Get<Text>("Canvas/MissionInformation/Text").text);
		Engine.Run(1.02f);
		Assert.True(Shown("Canvas/MissionInformation") && Shown("Canvas/Blur"));
		// Accept shows the briefing, and 0.6 s later timeScale is 0. YourMissionOk restores 1,
		// hides triggers and briefing, activates exactly one delivery point and sets Demo to 1.
		Send("UIControl", "Accept");
		Assert.True(Shown("Canvas/YourMission"));
		Engine.Run(0.6f);
		Assert.True(Time.timeScale == 0f && !Shown("Canvas/MissionInformation"));
		Send("UIControl", "YourMissionOk");
		Engine.Run(0.6f);
		Assert.True(Time.timeScale == 1f && !Shown("MissionTriggers") && !Shown("Canvas/YourMission"));
		ShownChild("PackageDelivery");
		Assert.Equal(1, GetInt("Demo"));
		// A second Accept and YourMissionOk round still ends with timeScale 1.
		Send("UIControl", "Accept");
		Engine.Run(0.2f);
		Send("UIControl", "YourMissionOk");
		Engine.Run(0.6f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DeliveryStopsThePlayerUntilDone() {
		Load("Level1");
		// Forward input is held during delivery. For 1.9 s the joystick hides and yaxis stays 0.
		// By 2.1 s the joystick and completion panel show, the panel's Close flag is set by 5.6 s,
		// and the point hides by 8.1 s.
		Find("PackageDelivery/3").SetActive(true);
		Input.SetAxis("Vertical", 1f);
		Send("Player", "OnTriggerEnter", "PackageDelivery/3");
		Assert.True(Printed("Mission Complete") && Get<Animator>("PackageDelivery/3/Model").GetBool("Delivered"));
		Engine.Run(1.9f);
		Assert.False(Shown("CNcam/Joystick"));
		Assert.Equal(0f, GetFloat("yaxis"));
		Engine.Run(0.2f);
		Assert.True(Shown("Canvas/MissionComplete") && Shown("Canvas/Blur") && Shown("CNcam/Joystick"));
		Engine.Run(3.5f);
		Assert.True(Get<Animator>("Canvas/MissionComplete").GetBool("Close"));
		Engine.Run(2.5f);
		Assert.False(Shown("PackageDelivery/3") || Shown("Canvas/MissionComplete"));
	}

	[Fact]
	public void DrivingEntersAndLeavesTheCar() {
		// Entering hides the player, unpauses the car's rigidbody, switches to car camera and
		// controls, unmutes the engine audio and stores CarName.
		SetInt("CarControl", 2);
		Load("Level1");
		EnterCar();
		Assert.False(Shown("Vehicles/Car/Player") || Get<RigidbodyPause>("Vehicles/Car").pause);
		Assert.True(Shown("Ccam/CarCamera") && Shown("Canvas/Right") && Shown("Mcam/Arrow") && Shown("Vehicles/Car/Lights"));
		Assert.Equal("5-04", Get<Image>("Canvas/Drive").overrideSprite.name);
		Assert.Equal("Car", GetString("CarName"));
		Assert.DoesNotContain(Find("Vehicles/Car/Engine").GetComponents<AudioSource>(), a => a.mute);
		// The car is tilted before leaving: the player comes out with only the 30-degree yaw and
		// zero pitch and roll. Vectors are compared by their formatted strings rather than as
		// exact floats.
		Find("Vehicles/Car").transform.eulerAngles = new Vector3(10f, 30f, 5f);
		Send("Vehicles/Car/Player", "Driving");
		Assert.True(Shown("Player") && !Shown("Ccam/CarCamera") && !Shown("Canvas/Right"));
		Assert.Equal(new Vector3(0f, 30f, 0f).ToString(), Find("Player").transform.eulerAngles.ToString());
		Assert.Equal("5-10", Get<Image>("Canvas/Drive").overrideSprite.name);
		Assert.True(Get<RigidbodyPause>("Vehicles/Car").pause);
	}

	[Fact]
	public void CarControlsDriveTheCar() {
		SetInt("CarControl", 1);
		Load("Level1");
		EnterCar();
		// Holding Up for a second moves the car to z between -1.5 and -0.5. Break stops it within
		// 0.04 s, and Boost reaches about 8 in half a second. Tilt 0.5 turns it to about 30
		// degrees in a second; with tilt off, holding Left turns it back to 0 to 3.
		Send("UIControl", "OnPointerDown_Up");
		Engine.Run(1f);
		Send("UIControl", "OnPointerUp_Up");
		Assert.InRange(Position("Vehicles/Car").z, -1.5f, -0.5f);
		Send("UIControl", "OnPointerDown_Break");
		Engine.Run(0.04f);
		Assert.Equal(0f, Get<Rigidbody>("Vehicles/Car").velocity.magnitude);
		Send("UIControl", "OnPointerUp_Break");
		Send("UIControl", "OnPointerDown_Boost");
		Engine.Run(0.5f);
		Assert.InRange(Get<Rigidbody>("Vehicles/Car").velocity.magnitude, 7.5f, 8.5f);
		Send("UIControl", "OnPointerUp_Boost");
		Input.acceleration = new Vector3(0.5f, 0f, 0f);
		Engine.Run(1f);
		Assert.InRange(Find("Vehicles/Car").transform.eulerAngles.y, 29f, 31f);
		Get<UIController>("UIControl").tilt = false;
		Send("UIControl", "OnPointerDown_Left");
		Engine.Run(0.5f);
		Assert.InRange(Find("Vehicles/Car").transform.eulerAngles.y, 0f, 3f);
	}

	[Fact]
	public void EndPointCompletesTheDriveMission() {
		Load("Level1");
		GameObject place = Find("BossPlace/2");
		place.SetActive(true);
		EnterCar();
		// Program.Stay holds the driven car in the end point. After 3.02 s the boss mission
		// completes, SreeringHandel becomes 1 and the car pauses. About 5 s later the panel
		// closes, and 1.4 s after that the place hides, the car unpauses and SreeringHandel is 0.
		Program.Stay(Find("Vehicles/Car"), place, 3.02f);
		Assert.True(Printed("MissionBossComplete") && GetInt("SreeringHandel") == 1);
		Assert.True(Shown("Canvas/Blur") && Shown("Canvas/MissionComplete") && Get<RigidbodyPause>("Vehicles/Car").pause);
		Program.Stay(Find("Vehicles/Car"), place, 5f);
		Assert.True(Get<Animator>("Canvas/MissionComplete").GetBool("Close"));
		Program.Stay(Find("Vehicles/Car"), place, 1.4f);
		Assert.False(place.activeSelf || Shown("Canvas/MissionComplete") || Get<RigidbodyPause>("Vehicles/Car").pause);
		Assert.Equal(0, GetInt("SreeringHandel"));
	}

	[Fact]
	public void HardCrashWhileDrivenSounds() {
		Load("Level1");
		// The crash sound needs a driven car and a hit at 10 or more from something other than the
		// player. The 12 before entering, the 9.9, and the player's own 12 stay silent; exactly 10
		// sounds.
		Send("Vehicles/Car", "OnCollisionEnter", "Traffic", 12f);
		EnterCar();
		Send("Vehicles/Car", "OnCollisionEnter", "Traffic", 9.9f);
		Send("Vehicles/Car", "OnCollisionEnter", "Vehicles/Car/Player", 12f);
		Assert.False(Printed("sound Crash"));
		Send("Vehicles/Car", "OnCollisionEnter", "Traffic", 10f);
		Assert.True(Printed("sound Crash"));
	}

	[Fact]
	public void NitroAndJumpPushTheCar() {
		Load("Level1");
		EnterCar();
		// In the default nitro mode, N sets forward velocity to 10 at once and E sets upward
		// velocity to 6. In Acceleration mode, held N adds 0.2 in one 0.02 s frame, which is 10
		// per second.
		Program.Press(KeyCode.N);
		Assert.Equal(10f, Get<Rigidbody>("Vehicles/Car").velocity.z, 3);
		Program.Press(KeyCode.E);
		Assert.Equal(6f, Get<Rigidbody>("Vehicles/Car").velocity.y, 3);
		Get<VehicleNitro>("Vehicles/Car").mode = VehicleNitro.Mode.Acceleration;
		Get<Rigidbody>("Vehicles/Car").velocity = Vector3.zero;
		Input.Press(KeyCode.N);
		Engine.Run(0.02f);
		Assert.Equal(0.2f, Get<Rigidbody>("Vehicles/Car").velocity.z, 3);
	}

	[Fact]
	public void PedestrianWalksStopsAndDies() {
		// After one second the pedestrian has walked to x near 11, and two waypoints wrap index to
		// 0. Traffic contact stops it in Idle and it stays put. Player contact freezes all
		// constraints, and a car hit at 9 ends the game.
		Load("Level1", 1f);
		Assert.InRange(Position("Pedestrian").x, 10.9f, 11.1f);
		Padestrains walker = Get<Padestrains>("Pedestrian");
		Send("Pedestrian", "OnTriggerEnter", "PedestrianWay/0");
		Send("Pedestrian", "OnTriggerEnter", "PedestrianWay/1");
		Assert.Equal(0, walker.index);
		Send("Pedestrian", "OnCollisionEnter", "Traffic");
		Assert.True(walker.stop && Get<Animator>("Pedestrian").GetBool("Idle"));
		Vector3 halted = Position("Pedestrian");
		Engine.Run(1f);
		Assert.Equal(halted, Position("Pedestrian"));
		Send("Pedestrian", "OnCollisionEnter", "Player");
		Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("Pedestrian").constraints);
		Send("Pedestrian", "OnCollisionEnter", "Vehicles/Car", 9f);
		Assert.True(Printed("You hit the wrong person GameOver") && Shown("Canvas/Blur") && Shown("Canvas/Empty"));
		Engine.Run(2.5f);
		Assert.True(Printed("scene GameOver") && GetInt("Condition") == 2);
	}

	[Fact]
	public void TrafficDrivesItsWaypointsAndStopsOnContact() {
		// After one second the traffic car is past z 24 and its first child is tilted. Right after
		// the three waypoint triggers, TrafficWay/2 is hidden; it shows again within 2 s.
		Load("Level1", 1f);
		Assert.True(Position("Traffic").z > 24f);
		Assert.NotEqual(0f, Find("Traffic/0").transform.localEulerAngles.x);
		for (int i = 0; i < 3; i++) Send("Traffic", "OnTriggerEnter", "TrafficWay/" + i);
		Assert.True(Shown("TrafficWay/0") && Shown("TrafficWay/1") && !Shown("TrafficWay/2"));
		Engine.Run(2f);
		Assert.True(Shown("TrafficWay/2"));
		// Player contact stops the car with all constraints frozen for between 9.9 and 10.1 s.
		Send("Traffic", "OnCollisionEnter", "Player");
		Send("Traffic", "OnCollisionExit", "Player");
		Vector3 stopped = Position("Traffic");
		Engine.Run(9.9f);
		Assert.Equal(stopped, Position("Traffic"));
		Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("Traffic").constraints);
		Engine.Run(0.2f);
		Assert.NotEqual(stopped, Position("Traffic"));
	}

	[Fact]
	public void PauseStopsAndResumesTheGame() {
		Load("Level1");
		// The first Paue shows an AdColony video and the dialog and sets Aim and SreeringHandel to
		// 1. After 0.6 s time and audio stop. The second Paue resumes both, and the third shows a
		// Unity ad instead.
		Send("UIControl", "Paue");
		Assert.True(Printed("AdColony: video ad shown (default)") && Shown("PauseDialog"));
		Assert.True(GetInt("Aim") == 1 && GetInt("SreeringHandel") == 1);
		Assert.Equal("5-11", Get<Image>("Canvas/Pause").overrideSprite.name);
		Engine.Run(0.6f);
		Assert.True(Time.timeScale == 0f && AudioListener.pause);
		Send("UIControl", "Paue");
		Engine.Run(0.6f);
		Assert.True(Time.timeScale == 1f && !AudioListener.pause && !Shown("PauseDialog"));
		Assert.Equal("5-09", Get<Image>("Canvas/Pause").overrideSprite.name);
		Send("UIControl", "Paue");
		Assert.True(Printed("Unity Ads: ad shown"));
		Engine.Run(0.6f);
		// MainMenu shows Loading and restores timeScale 1 at once. The scene itself loads only at
		// the end of the frame.
		UIController ui = Get<UIController>("UIControl");
		ui.MainMenu();
		Assert.True(Shown("Canvas/Loading") && Time.timeScale == 1f);
		Engine.EndFrame();
		Assert.True(Printed("scene MainMenu"));
		Load("Level1");
		Send("UIControl", "Restart");
		Load("Level1");
		Send("UIControl", "ExitDemo");
		// Three Loads plus Restart and ExitDemo, each of which loads Level1 again, make five.
		Assert.Equal(5, Count("scene Level1"));
	}

	[Fact]
	public void TimerCountsDownToGameOver() {
		// total_time is set by hand. 75.5 s minus 10.5 s leaves 65 s, shown as 1:05, and waqt
		// holds the 10 whole seconds passed. With 2 s left, the times-up line logs at 2 s and
		// GameOver follows a second later.
		Engine.Load("Level1");
		Get<time_time>("Canvas/Time").total_time = 75.5f;
		Engine.Run(10.5f);
		Assert.Equal("1:05", Get<Text>("Canvas/Time").text);
		Assert.Equal(10, GetInt("waqt"));
		Engine.Load("Level1");
		Get<time_time>("Canvas/Time").total_time = 2f;
		Engine.Run(2f);
		Assert.True(Printed("Times Up game over"));
		Assert.False(Printed("scene GameOver"));
		Engine.Run(1f);
		Assert.True(Printed("scene GameOver") && GetInt("Condition") == 2);
	}

	[Fact]
	public void DemoShowsTheMissionInstructionOnce() {
		// In Level3 the Fire mission shows a "Kill  the  gang" text. Within ten seconds the text
		// clears and Demo returns to 0.
		Load("Level3");
		Send("Player", "OnTriggerEnter", "MissionTriggers/Fire");
		Send("UIControl", "YourMissionOk");
		Engine.Run(0.1f);
		Assert.StartsWith("Kill  the  gang", Get<Text>("Demo").text);
		Engine.Run(10f);
		Assert.True(Get<Text>("Demo").text == "" && GetInt("Demo") == 0);
	}

	[Fact]
	public void MinimapArrowFollowsTheCar() {
		Load("Level1");
		EnterCar();
		// The minimap arrow copies the car's x, z and yaw and sits at a fixed height of 50.
		Find("Vehicles/Car").transform.position = new Vector3(12f, 0f, 7f);
		Find("Vehicles/Car").transform.eulerAngles = new Vector3(0f, 30f, 0f);
		Engine.Run(0.02f);
		Assert.Equal(new Vector3(12f, 50f, 7f).ToString(), Position("Mcam/Arrow").ToString());
		Assert.Equal(30f, Find("Mcam/Arrow").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void MarkerTurnsToTheCamera() {
		Load("Level1");
		// The agent's capsule collider is off and its box collider is a trigger. The marker's yaw
		// must equal the heading to the active camera: atan2(dx, dz) in degrees, wrapped to 0 to
		// 360. Once in the car the main camera is inactive, so the car camera is used.
		Assert.False(Get<CapsuleCollider>("Agent/Body").enabled);
		Assert.True(Get<BoxCollider>("Agent/Body").isTrigger);
		GameObject main = Find("Player/Main Camera"), marker = Find("Agent/Marker");
		Func<GameObject, float> yawTo = camera => {
			Vector3 to = camera.transform.position - marker.transform.position;
			return Mathf.Repeat(Mathf.Rad2Deg * (float)Math.Atan2(to.x, to.z), 360f);
		};
		Assert.Equal(yawTo(main), marker.transform.eulerAngles.y, 2);
		EnterCar();
		Engine.Run(0.04f);
		Assert.False(main.activeInHierarchy);
		Assert.Equal(yawTo(Find("Ccam/CarCamera")), marker.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void CarCameraFollowsBehindAndAbove() {
		Load("Level1");
		EnterCar();
		// After 5 s the car camera sits at (5, 5, -15) and looks along (0, -5, 10) normalised; a
		// dot product of 1 means the directions match.
		Engine.Run(5f);
		Assert.Equal(new Vector3(5f, 5f, -15f).ToString(), Position("Ccam/CarCamera").ToString());
		Assert.Equal(1f, Vector3.Dot(Find("Ccam/CarCamera").transform.forward, new Vector3(0f, -5f, 10f).normalized), 3);
	}

	[Fact]
	public void FlashDestroysItself() {
		// Flash exists at 0.28 s and is gone from the scene roots 0.06 s later.
		Load("Level1", 0.28f);
		Assert.NotNull(Find("Flash"));
		Engine.Run(0.06f);
		Assert.DoesNotContain(Engine.Roots, g => g.name == "Flash");
	}
}
