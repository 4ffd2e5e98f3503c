// Builds each scene the game loads by name, as Unity would load it from its scene file: the objects that
// the scripts find by name, reach by child index or get through an Inspector field, with those fields
// set (shared/SCENES.md). The numbers are this example's choice.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using EVP;

public static class Scenes {

	public static void Register() {
		Engine.AddScene("GameBox", GameBox);
		Engine.AddScene("Splash", () => Make("Loading", null, typeof(Loading)));
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("VehicleSelection", VehicleSelection);
		Engine.AddScene("LevelSelection", () => { });
		Engine.AddScene("Level1", Level1);
		Engine.AddScene("Level3", Level3);
		Engine.AddScene("GameOver", GameOver);
	}

	/// An object with the given components, under a parent (or at the root).
	public static GameObject Make(string name, GameObject parent, params Type[] components) {
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.parent = parent.transform;
			g.transform.localPosition = Vector3.zero;
		}
		foreach (Type type in components) g.AddComponent(type);
		return g;
	}

	static GameObject Hidden(GameObject g) {
		g.SetActive(false);
		return g;
	}

	static GameObject At(GameObject g, float x, float y, float z) {
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// A box collider as tall as a person, standing on the object's place.
	static GameObject Box(GameObject g, string tag, bool isTrigger) {
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		box.isTrigger = isTrigger;
		g.tag = tag;
		return g;
	}

	/// Sets a private [SerializeField] as the Inspector does.
	static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static PlayerController.Arsenal Arsenal(string name, params GameObject[] guns) {
		return new PlayerController.Arsenal { name = name, guns = guns };
	}

	public static void GameBox() {
		Make("GameBox", null, typeof(global::GameBox));
	}

	public static void MainMenu() {
		GameObject menu = Make("MainMenu", null, typeof(global::MainMenu), typeof(AudioSource));
		global::MainMenu m = menu.GetComponent<global::MainMenu>();
		Make("Title", menu);
		GameObject settings = Hidden(Make("Settings", menu));
		m.steering = Make("SteeringPanel", settings);
		m.tilt = Make("TiltPanel", settings);
		m.button = Make("ButtonPanel", settings);
		m.sou = Make("Sound", null, typeof(Image));
		m.loading = Hidden(Make("Loading", null));
		m.quit = Hidden(Make("Quit", null, typeof(SoundPoing), typeof(Animator)));
		GameObject buttons = Make("Buttons", null);
		Make("Play", buttons, typeof(MainMenuButtonAnimation));
		Hidden(Make("More", buttons, typeof(MainMenuButtonAnimation)));
		Hidden(Make("Rate", buttons, typeof(MainMenuButtonAnimation)));
		GameObject character = Make("Character", null, typeof(MainMenuWayDrama), typeof(PlayerController), typeof(Animator));
		character.GetComponent<PlayerController>().arsenal = new[] { Arsenal("Two Pistols", Hidden(Make("LeftPistol", character)), Hidden(Make("RightPistol", character))) };
		Make("Main Camera", null, typeof(Camera), typeof(Buffer)).tag = "MainCamera";
		At(Make("Background", null, typeof(SpriteRenderer), typeof(Multires)), 2f, 0f, 10f);
	}

	public static void VehicleSelection() {
		GameObject cars = Make("Cars", null, typeof(global::VehicleSelection), typeof(AudioSource));
		Make("Car1", cars);
		Hidden(Make("Car2", cars));
		Hidden(Make("Car3", cars));
		global::VehicleSelection v = cars.GetComponent<global::VehicleSelection>();
		v.right = Make("Right", null);
		v.left = Make("Left", null);
		v.loading = Hidden(Make("Loading", null));
		v.accleration = Make("Acceleration", null, typeof(RectTransform));
		v.speed = Make("Speed", null, typeof(RectTransform));
		v.handling = Make("Handling", null, typeof(RectTransform));
		v.lok = Make("Lock", null);
		v.next = Make("Next", null);
		v.instruction = Make("Instruction", null, typeof(Text)).GetComponent<Text>();
	}

	public static void Level3() {
		Level1();
		GameObject demo = Make("Demo", null, typeof(Demo), typeof(Text));
		demo.GetComponent<Demo>().instrucion = demo.GetComponent<Text>();
	}

	public static void Level1() {
		GameObject canvas = Make("Canvas", null);
		Make("Weapon", canvas, typeof(Image), typeof(Animation)).GetComponent<Animation>().enabled = false;
		Hidden(Make("Fire", canvas));
		foreach (string control in new[] { "Race", "Back", "Brake", "Left", "Right" }) Hidden(Make(control, canvas));
		Make("Drive", canvas, typeof(Image), typeof(Animation)).GetComponent<Animation>().enabled = false;
		Make("Time", canvas, typeof(Text), typeof(time_time)).GetComponent<time_time>().total_time = 120f;
		Make("Bar", Make("Health", canvas));
		Hidden(Make("Blur", canvas));
		GameObject information = Hidden(Make("MissionInformation", canvas, typeof(Animator)));
		Make("Title", information);
		Make("Icon", information);
		Make("Text", information, typeof(Text));
		GameObject yourMission = Hidden(Make("YourMission", canvas, typeof(Animator)));
		Make("Title", yourMission);
		Make("Text", yourMission, typeof(Text));
		Hidden(Make("MissionComplete", canvas, typeof(Animator)));
		Hidden(Make("Empty", canvas));
		GameObject sound = Make("Sound", canvas, typeof(Image));
		Make("Pause", canvas, typeof(Image));
		Hidden(Make("Loading", canvas));

		Make("Steering Camera", null);
		Make("RagDoll", null);
		GameObject triggers = Make("MissionTriggers", null);
		foreach (string mission in new[] { "Fire", "Drive", "Delivery" })
			At(Box(Make(mission, triggers), "MissionTrigger" + mission, true), -30f, 0f, -30f);

		// The player stands at the origin facing +z; its aim ray starts inside its own collider.
		GameObject player = Make("Player", null, typeof(Controler), typeof(Animator), typeof(Actions), typeof(PlayerController), typeof(Rigidbody), typeof(CapsuleCollider));
		player.tag = "Player";
		player.GetComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
		Controler controler = player.GetComponent<Controler>();
		controler.limitX = 0.3f;
		controler.limitY = 0.5f;
		controler.speedRotateAngle = 45f;
		controler.speedRotateAngleA = 90f;
		controler.life = 50f;
		Make("Model", player);
		Make("1", player);
		Make("2", player);
		GameObject aimCamera = At(Make("AimCamera", player, typeof(Camera), typeof(AimPoint)), 0f, 1.5f, 0f);
		Make("Sight", aimCamera);
		AimPoint aim = aimCamera.GetComponent<AimPoint>();
		aim.aimWhite = new Texture2D(32, 32) { name = "aimWhite" };
		aim.aimRed = new Texture2D(32, 32) { name = "aimRed" };
		// The game's follow camera goes with the player, behind and above it.
		At(Make("Main Camera", player, typeof(Camera)), 0f, 3f, -6f).tag = "MainCamera";
		GameObject pistol = Hidden(Make("Pistol", Make("RigPistolRight", null)));
		Make("Muzzle", pistol);
		player.GetComponent<PlayerController>().arsenal = new[] { Arsenal("Empty"), Arsenal("One Pistol", pistol) };
		Make("Joystick", Make("CNcam", null), typeof(Joystick));

		GameObject vehicles = Make("Vehicles", null);
		GameObject car = At(Make("Car", vehicles, typeof(Crash), typeof(AudioSource), typeof(Rigidbody), typeof(RigidbodyPause), typeof(VehicleNitro), typeof(RigidbodyImpulse), typeof(VehicleDrive), typeof(BoxCollider)), 5f, 0f, -5f);
		car.tag = "Driveable";
		foreach (string part in new[] { "0", "1", "2", "3", "4" }) Make(part, car);
		Make("Engine", car, typeof(AudioSource), typeof(AudioSource));
		Make("6", car);
		Hidden(Make("Lights", car));
		car.GetComponent<RigidbodyPause>().pause = true;
		car.GetComponent<VehicleNitro>().mode = VehicleNitro.Mode.Impulse;
		SmoothFollow follow = Make("CarCamera", Make("Ccam", null), typeof(Camera), typeof(SmoothFollow)).GetComponent<SmoothFollow>();
		Set(follow, "target", car.transform);
		Set(follow, "rotationDamping", 3f);
		Set(follow, "heightDamping", 2f);
		GameObject mcam = Make("Mcam", null);
		Make("0", mcam);
		Make("1", mcam);
		At(Hidden(Make("Arrow", mcam, typeof(ArrowMap))), 0f, 50f, 0f).GetComponent<ArrowMap>().vehicles = vehicles;

		GameObject bossPlace = Make("BossPlace", null);
		for (int i = 0; i < 16; i++) At(Hidden(Box(Make(i.ToString(), bossPlace), "EndPoint", true)), 40f, 0f, 40f);
		// Recipients stand 10 to the player's left, the pedestrian 10 to its right, the gang ahead.
		GameObject packageDelivery = Make("PackageDelivery", null);
		for (int i = 0; i < 15; i++) Make("Model", At(Hidden(Box(Make(i.ToString(), packageDelivery), "PackageDilivery", true)), -10f, 0f, 0f), typeof(Animator));
		GameObject enemyGroup = Make("EnemyGroup", null);
		for (int i = 0; i < 17; i++) Gang(Hidden(Make(i.ToString(), enemyGroup)));

		GameObject way = Make("PedestrianWay", null);
		At(Box(Make("0", way), "WaypointsP", true), 15f, 0f, 0f);
		At(Box(Make("1", way), "WaypointsP", true), 25f, 0f, 0f);
		GameObject pedestrian = At(Box(Make("Pedestrian", null, typeof(Padestrains), typeof(Animator), typeof(Rigidbody)), "Pedestrian", false), 10f, 0f, 0f);
		pedestrian.GetComponent<Padestrains>().wayPoints = way;
		// Its controller walks (Speed 1) until it idles or dies.
		pedestrian.GetComponent<Animator>().Control(a => a.SetFloat("Speed", a.GetBool("Idle") || a.GetBool("IsDead") ? 0f : 1f));

		GameObject trafficWay = Make("TrafficWay", null);
		At(Box(Make("0", trafficWay), "WaypointsT", true), -20f, 0f, 60f);
		At(Box(Make("1", trafficWay), "WaypointsT", true), 20f, 0f, 60f);
		At(Box(Make("2", trafficWay), "WaypointsT", true), 20f, 0f, 20f);
		GameObject traffic = At(Box(Make("Traffic", null, typeof(Movin), typeof(Rigidbody)), "TrafficCars", false), -20f, 0f, 20f);
		Movin movin = traffic.GetComponent<Movin>();
		movin.speed = 5f;
		movin.wheel_rotation_speed = 5f;
		movin.waypoints = trafficWay.transform;
		movin.wheels = new[] { "0", "1", "2", "3" }.Select(w => Make(w, traffic).transform).ToArray();

		GameObject agent = At(Make("Agent", null), 10f, 0f, -10f);
		Make("Body", agent, typeof(CapsuleCollider));
		Make("Marker", agent, typeof(LookAtCamera));
		Make("Flash", null, typeof(MuzzleDestroy));

		UIController ui = Make("UIControl", null, typeof(UIController), typeof(AudioSource)).GetComponent<UIController>();
		foreach (string control in new[] { "0", "1", "2", "3", "4" }) Make(control, ui.gameObject);
		ui.bossPlace = bossPlace;
		ui.packageDelivery = packageDelivery;
		ui.enemyGroup = enemyGroup;
		ui.player = player;
		ui.sou = sound;
		ui.pauseDialouge = Hidden(Make("PauseDialog", null));
		Make("Panel", ui.pauseDialouge, typeof(Animator));
		ui.missionInformationAnim = information.GetComponent<Animator>();
		ui.drive = true;
	}

	/// Waypoints and three enemies in a line ahead of the player, within 19 of it.
	static void Gang(GameObject gang) {
		GameObject waypoints = Make("Waypoints", gang);
		At(Box(Make("0", waypoints), "waypoints", true), 0f, 0f, 25f);
		At(Box(Make("1", waypoints), "waypoints", true), 0f, 0f, -25f);
		for (int i = 0; i < 3; i++) {
			GameObject enemy = At(Make("Enemy" + i, gang, typeof(EnemyControler), typeof(Animator), typeof(CapsuleCollider)), 0f, 0f, 6f + 4f * i);
			enemy.tag = "Enemy";
			enemy.GetComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
			enemy.GetComponent<EnemyControler>().wayPoints = waypoints;
			enemy.GetComponent<EnemyControler>().life = 3;
			// Its controller runs at Run, and stands while it fires.
			enemy.GetComponent<Animator>().Control(a => a.SetFloat("Speed", a.GetBool("Fire") ? 0f : a.GetFloat("Run")));
			// The rig reaches the muzzle down child indices 0/0/2/0/2/0/0/0/0/0.
			GameObject bone = Make("Rig", enemy);
			foreach (int index in new[] { 0, 2, 0, 2, 0, 0, 0, 0, 0 }) {
				while (bone.transform.childCount <= index) Make(bone.transform.childCount.ToString(), bone);
				bone = bone.transform.GetChild(index).gameObject;
			}
			bone.name = "Muzzle";
			GameObject range = Make("Range", enemy, typeof(EnemyTrigger), typeof(CapsuleCollider));
			range.GetComponent<CapsuleCollider>().isTrigger = true;
			range.GetComponent<CapsuleCollider>().radius = 15f;
			range.layer = 2;
		}
	}

	public static void GameOver() {
		GameObject over = Make("GameOver", null, typeof(global::GameOver), typeof(AudioSource));
		GameObject panels = Make("Panels", over);
		GameObject win = Hidden(Make("Win", panels));
		Hidden(Make("Lose", panels));
		GameObject stars = Make("Stars", win);
		foreach (string button in new[] { "Menu", "Restart", "Facebook", "GooglePlay", "Next" }) Make(button, win);
		StarSound star = Hidden(Make("Star1", stars, typeof(StarSound), typeof(AudioSource))).GetComponent<StarSound>();
		star.star = new AudioClip { name = "Star" };
		star.star2 = Hidden(Make("Star2", stars));
		star.star3 = Hidden(Make("Star3", stars));
		global::GameOver g = over.GetComponent<global::GameOver>();
		g.loading = Hidden(Make("Loading", null));
		g.rateUs = Hidden(Make("RateUs", null, typeof(Animation)));
		g.adCamera = Make("AdCamera", null);
		Make("Ad", g.adCamera);
		g.gameLoseSound = new AudioClip { name = "Lose" };
	}
}
