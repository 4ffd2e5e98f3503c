/*
 * Pins down the thresholds and branches behind the scene tests. Some tests loop a table of inputs
 * and expected values through one scene; others step just below and at each limit.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.PlayerPrefs;

/// The rules and branches the jobs rest on.
public class RuleTests : GameTest {
	[Fact]
	public void NextRaisesLevelsAndPicksTheCar() {
		// LevelCondition, UnlockedLevel before Next; then after, and SelectedCar.
		int[][] cases = { new[] { 3, 5, 4, 5, 0 }, new[] { 7, 5, 7, 5, 0 }, new[] { 20, 20, 20, 20, 3 }, new[] { 10, 10, 11, 11, 2 }, new[] { 15, 15, 16, 16, 3 } };
		// Traced cases: 3,5 becomes 4,5. Level 7 above unlocked 5 stays. 20 stays at 20 and
		// selects car 3. Reaching 11 selects car 2, and 16 selects car 3. With AdColony 1, Next
		// never shows a Unity ad.
		foreach (int[] c in cases) {
			SetInt("LevelCondition", c[0]);
			SetInt("UnlockedLevel", c[1]);
			SetInt("SelectedCar", 0);
			SetInt("AdColony", 1);
			Load("GameOver");
			Send("GameOver", "Next");
			Assert.Equal(c.Skip(2), new[] { GetInt("LevelCondition"), GetInt("UnlockedLevel"), GetInt("SelectedCar") });
		}
		Assert.False(Printed("Unity Ads: ad shown"));
	}

	[Fact]
	public void EveryThirdWinAndLossShowsChartboost() {
		// With AdColony 1, six loads show Chartboost twice, on every third game-over, and load
		// AdMob on the other four. With AdColony 0 none loads, and CBGameOver has counted 1 since
		// its last reset.
		SetInt("AdColony", 1);
		foreach (int condition in new[] { 1, 2 }) {
			SetInt("Condition", condition);
			for (int game = 0; game < 3; game++) Load("GameOver");
		}
		Assert.Equal(2, Count("Chartboost: interstitial shown (Default)"));
		Assert.Equal(4, Count("AdMob: interstitial loaded"));
		SetInt("Condition", 1);
		SetInt("AdColony", 0);
		Load("GameOver");
		Assert.Equal(4, Count("AdMob: interstitial loaded"));
		Assert.Equal(1, GetInt("CBGameOver"));
	}

	[Fact]
	public void CarsUnlockAtLevelsElevenAndSixteen() {
		// At UnlockedLevel 10 car 2 stays locked. Raising it to 11 unlocks car 2 on the next frame
		// without another press. Car 3 needs more than 15. Three Lefts stop at car 1 and hide
		// Left.
		SetInt("UnlockedLevel", 10);
		Load("VehicleSelection");
		Send("Cars", "Right");
		Engine.Run(0.02f);
		Assert.True(!Shown("Next") && GetInt("SelectedCar") == 1);
		SetInt("UnlockedLevel", 11);
		Engine.Run(0.02f);
		Assert.True(Shown("Next") && GetInt("SelectedCar") == 2);
		SetInt("UnlockedLevel", 15);
		Send("Cars", "Right");
		Engine.Run(0.02f);
		Assert.True(!Shown("Next") && GetInt("SelectedCar") == 2);
		for (int i = 0; i < 3; i++) Send("Cars", "Left");
		Engine.Run(0.02f);
		Assert.True(Shown("Cars/Car1") && !Shown("Cars/Car2") && !Shown("Left"));
	}

	[Fact]
	public void TiltHasADeadZoneAndACap() {
		SetInt("CarControl", 1);
		Load("Level1");
		// 0.05 and -0.09 fall in the dead zone and give 0. 0.4 passes through unchanged. 1.3 and
		// -2 clamp to 1 and -1.
		float[] tilt = { 0.05f, 0.4f, 1.3f, -0.09f, -2f }, steer = { 0f, 0.4f, 1f, 0f, -1f };
		for (int i = 0; i < tilt.Length; i++) {
			Input.acceleration = new Vector3(tilt[i], 0f, 0f);
			Engine.Run(0.02f);
			Assert.Equal(steer[i], GetFloat("steer"), 4);
		}
	}

	[Fact]
	public void JoystickBranchesPickTheMove() {
		Load("Level1");
		// Each pair is held a frame, then the next frame's log must be exactly that move. The last
		// pair, (0.2, 0.2), must log nothing, since moves has no ninth entry.
		float[] x = { 0f, 0f, 1f, -1f, 0.4f, -0.4f, 0.4f, -0.4f, 0.2f }, y = { 1f, -1f, 0f, 0f, 1f, 1f, -1f, -1f, 0.2f };
		string[] moves = { "front", "back", "right", "left", "front Right", "front left", "back right", "back left" };
		for (int i = 0; i < x.Length; i++) {
			Input.SetAxis("Horizontal", x[i]);
			Input.SetAxis("Vertical", y[i]);
			Engine.Run(0.02f);
			int from = Engine.Printed.Count;
			Engine.Run(0.02f);
			Assert.Equal(moves.Skip(i).Take(1), Engine.Printed.Skip(from));
		}
	}

	[Fact]
	public void EnemyRestsFiveToEightSecondsAndAGangNeedsThreeDeaths() {
		Load("Level1");
		Find("EnemyGroup/0").SetActive(true);
		Engine.Run(0.02f);
		EnemyControler enemy = Get<EnemyControler>("EnemyGroup/0/Enemy0");
		Send("EnemyGroup/0/Enemy0/Range", "OnTriggerEnter", "Player");
		// With a burst of 3, fireCounter still holds at 4.9 s and is 0 by 8.1 s. Two dead enemies
		// hide, reset life to 3 and count 2, but do not clear the gang.
		enemy.fireCounter = 3;
		Engine.Run(4.9f);
		Assert.Equal(3, enemy.fireCounter);
		Engine.Run(3.2f);
		Assert.Equal(0, enemy.fireCounter);
		enemy.isAliveE = false;
		Get<EnemyControler>("EnemyGroup/0/Enemy1").isAliveE = false;
		Engine.Run(0.02f);
		Assert.True(!Shown("EnemyGroup/0/Enemy0") && enemy.life == 3 && Shown("EnemyGroup/0"));
		Assert.Equal(2, EnemyControler.flagDeadEnemyCounter);
		Assert.False(Printed("Mission Clear Gang"));
	}

	[Fact]
	public void EndPointNeedsThreeStraightSecondsInTheDrivenCar() {
		// The car alone in the place for 3.1 s does nothing. Once driven, leaving after 2 s
		// restarts the timer, so 2 s more is not enough but 3.1 s in total is.
		Load("Level1");
		GameObject car = Find("Vehicles/Car"), place = Find("BossPlace/0");
		place.SetActive(true);
		Program.Stay(car, place, 3.1f);
		Send("Vehicles/Car", "OnTriggerEnter", "Player");
		Send("Player", "Driving");
		Program.Stay(car, place, 2f);
		Send("Vehicles/Car", "OnTriggerExit", "BossPlace/0");
		Program.Stay(car, place, 2f);
		Assert.False(Printed("MissionBossComplete"));
		Program.Stay(car, place, 1.1f);
		Assert.True(Printed("MissionBossComplete"));
	}

	[Fact]
	public void OnlyACarAboveEightKillsAPedestrian() {
		Load("Level1");
		// A car hit at 8 and traffic at 20 are ignored; a car hit at 8.1 kills and disables the
		// walker.
		Send("Pedestrian", "OnCollisionEnter", "Vehicles/Car", 8f);
		Send("Pedestrian", "OnCollisionEnter", "Traffic", 20f);
		Assert.True(Get<Padestrains>("Pedestrian").enabled);
		Send("Pedestrian", "OnCollisionEnter", "Vehicles/Car", 8.1f);
		Assert.True(Printed("You hit the wrong person GameOver") && !Get<Padestrains>("Pedestrian").enabled);
	}

	[Fact]
	public void AimMarksTaggedTargetsWithinNineteen() {
		Load("Level1");
		AimPoint aim = Get<AimPoint>("Player/AimCamera");
		GameObject gang = Find("EnemyGroup/0");
		gang.SetActive(true);
		// The gang at z 13.6 is out of reach and at 13 is in reach. Hiding the gang keeps the aim.
		// Moving the Fire trigger to z 3 clears aim and sets CurrentEnemy to an empty string.
		gang.transform.position = new Vector3(0f, 0f, 13.6f);
		Engine.Run(0.04f);
		Assert.False(aim.active || aim.currentEnemy);
		gang.transform.position = new Vector3(0f, 0f, 13f);
		Engine.Run(0.04f);
		Assert.True(aim.active && aim.currentEnemy == Find("EnemyGroup/0/Enemy0"));
		gang.SetActive(false);
		Engine.Run(0.04f);
		Assert.True(aim.active && aim.currentEnemy);
		Find("MissionTriggers/Fire").transform.position = new Vector3(0f, 0f, 3f);
		Engine.Run(0.04f);
		Assert.False(aim.active || aim.currentEnemy);
		Assert.Equal("", GetString("CurrentEnemy"));
	}
}
