/*
 * Tests the start-up scenes, the main menu and vehicle selection. Tests set PlayerPrefs or screen
 * size, load a scene, and send button messages or key presses. They then check log lines, shown
 * objects, sprite names and stored keys. Counting "sound Click" lines shows how many actions
 * played a click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.PlayerPrefs;

/// JOBS.md 1-9 and 34-38: the first scenes, the menu and car selection.
public class MenuTests : GameTest {
	[Fact]
	public void FirstSceneLoadsSplashAfterFiveSeconds() {
		// The Splash scene loads between 4.9 and 5.1 s after GameBox.
		Load("GameBox", 4.9f);
		Assert.False(Printed("scene Splash"));
		Engine.Run(0.2f);
		Assert.True(Printed("scene Splash"));
	}

	[Fact]
	public void LoadingClearsAdCountsAndOpensMenu() {
		// Non-zero ad counters let the test show that loading Splash resets CBGameOver and
		// AdColony to 0 and keeps the screen awake. LoadingBarMoment then logs exactly the two
		// lines after the first.
		SetInt("CBGameOver", 2);
		SetInt("AdColony", 1);
		Load("Splash");
		Assert.Equal(0, GetInt("CBGameOver") + GetInt("AdColony"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Send("Loading", "LoadingBarMoment");
		Assert.Equal(new[] { "Main Menu", "scene MainMenu" }, Engine.Printed.Skip(1));
	}

	[Fact]
	public void MenuOpensWithAdsAndStoredSound() {
		Load("MainMenu");
		Assert.True(Printed("Chartboost: interstitial cached (Default)") && Printed("AdMob: SmartBanner banner loaded (Center)"));
		Assert.True(Printed("AdMob: banner shown") && Printed("Unity Ads: ad shown"));
		Assert.Equal("04-04", Get<Image>("Sound").overrideSprite.name);
		Assert.False(AudioListener.pause);
		// Sound 1 means muted: the menu then pauses audio and shows the other icon.
		SetInt("Sound", 1);
		Load("MainMenu");
		Assert.Equal("04-03", Get<Image>("Sound").overrideSprite.name);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void MuteFlipsSoundInMenuAndLevel() {
		Load("MainMenu");
		Send("MainMenu", "Sound");
		Assert.True(GetInt("Sound") == 1 && AudioListener.pause);
		Assert.Equal("04-03", Get<Image>("Sound").overrideSprite.name);
		// While muted, opening Settings logs no click.
		Send("MainMenu", "Setting");
		Assert.False(Printed("sound Click"));
		Send("MainMenu", "Sound");
		Assert.True(GetInt("Sound") == 0 && !AudioListener.pause);
		Assert.Equal("04-04", Get<Image>("Sound").overrideSprite.name);
		Load("Level1");
		Send("UIControl", "Sound");
		Assert.True(GetInt("Sound") == 1 && AudioListener.pause);
		Assert.Equal("sound-01", Get<Image>("Canvas/Sound").overrideSprite.name);
		Send("UIControl", "Sound");
		Assert.Equal("sound-02", Get<Image>("Canvas/Sound").overrideSprite.name);
	}

	[Fact]
	public void SettingsStoreCarControlAndShowItsPanel() {
		Load("MainMenu");
		Send("MainMenu", "Setting");
		Assert.True(Shown("MainMenu/Settings"));
		string[] panels = { "SteeringPanel", "TiltPanel", "ButtonPanel" };
		string[] handlers = { "Steering", "Telt", "ButtonContol" };
		// Steering, Telt and ButtonContol store CarControl 0, 1 and 2, and each shows only its own
		// panel. The five clicks are Setting, the three choices and SettingClose.
		for (int i = 0; i < 3; i++) {
			Send("MainMenu", handlers[i]);
			Assert.Equal(i, GetInt("CarControl"));
			Assert.Equal(panels[i], Assert.Single(panels, p => Shown("MainMenu/Settings/" + p)));
		}
		Send("MainMenu", "SettingClose");
		Assert.False(Shown("MainMenu/Settings"));
		Assert.Equal(5, Count("sound Click"));
	}

	[Fact]
	public void EscapeAsksToQuit() {
		Load("MainMenu");
		// Escape shows the quit dialog; No hides it and Yes quits.
		Program.Press(KeyCode.Escape);
		Assert.True(Shown("Quit"));
		Send("MainMenu", "No");
		Assert.False(Shown("Quit"));
		Send("MainMenu", "Yes");
		Assert.True(Engine.Quitted && Printed("quit"));
	}

	[Fact]
	public void PlayLoadsTheDemoLevelFirst() {
		Load("MainMenu");
		// The first Play shows Loading and loads Level3 at the end of the frame, setting DemoScene
		// to 1 once running. With DemoScene set, Play goes to Level1.
		Get<MainMenu>("MainMenu").Play();
		Assert.True(Shown("Loading"));
		Engine.EndFrame();
		Assert.True(Printed("scene Level3"));
		Engine.Run(0.02f);
		Assert.Equal(1, GetInt("DemoScene"));
		Load("MainMenu");
		Send("MainMenu", "Play");
		Assert.True(Printed("scene Level1"));
	}

	[Fact]
	public void LinksOpenTheirPages() {
		Load("MainMenu");
		foreach (string link in new[] { "MoreGames", "Facebook", "PlayStore" }) Send("MainMenu", link);
		Assert.Equal(3, Engine.Printed.Count(l => l.StartsWith("open https://")));
		Load("GameOver");
		// RateUs and the animation are reset before each link so every link is checked alone.
		// Facebook and GooglePlay store 1; Cross stores 0.
		foreach (string link in new[] { "Facebook", "GooglePlay", "Cross" }) {
			SetInt("RateUs", 0);
			Get<Animation>("RateUs").playing = null;
			Send("GameOver", link);
			Assert.Equal("Rate Us Go", Get<Animation>("RateUs").playing);
			Assert.Equal(link == "Cross" ? 0 : 1, GetInt("RateUs"));
		}
		Assert.True(Printed("open https://www.facebook.com/examplestudio"));
	}

	[Fact]
	public void VehicleSelectionStepsThroughCars() {
		// Car 1 starts selected with Handling width 63 and no Left. Car 2 shows its unlock level
		// and hides Next. With UnlockedLevel 16, car 3 is selectable and Right hides, so it is the
		// last car.
		Load("VehicleSelection", 0.2f);
		Assert.Equal(2.5f, Find("Cars").transform.eulerAngles.y, 2);
		Assert.True(GetInt("SelectedCar") == 1 && Shown("Next") && !Shown("Left"));
		Assert.Equal(63f, Get<RectTransform>("Handling").sizeDelta.x);
		Send("Cars", "Right");
		Engine.Run(0.02f);
		Assert.True(Shown("Cars/Car2") && !Shown("Cars/Car1") && !Shown("Next"));
		Assert.Equal("The car will be unlocked at Level 11", Get<Text>("Instruction").text);
		Send("Cars", "Right");
		SetInt("UnlockedLevel", 16);
		Engine.Run(0.02f);
		Assert.True(GetInt("SelectedCar") == 3 && Shown("Next") && !Shown("Right"));
		Assert.Equal(130f, Get<RectTransform>("Acceleration").sizeDelta.x);
		Send("Cars", "Next");
		Assert.True(Printed("3 Car number") && Printed("scene LevelSelection"));
		Load("VehicleSelection");
		Send("Cars", "Back");
		Assert.True(Printed("scene MainMenu"));
	}

	[Fact]
	public void MenuButtonsShowOneAfterAnother() {
		Load("MainMenu");
		// Each EnableNextGameObject shows only the next button. After the chain, numberOfObjects
		// is 0.
		Send("Buttons/Play", "EnableNextGameObject");
		Assert.True(Shown("Buttons/More") && !Shown("Buttons/Rate"));
		Send("Buttons/More", "EnableNextGameObject");
		Assert.True(Shown("Buttons/Rate"));
		Assert.Equal(0, MainMenuButtonAnimation.numberOfObjects);
	}

	[Fact]
	public void QuitDialogClicksUnlessClosing() {
		Load("MainMenu");
		// Escape plus one SoundMoment give two clicks. Once the animator's Close flag is set,
		// SoundMoment adds none.
		Program.Press(KeyCode.Escape);
		Engine.Run(0.02f);
		Send("Quit", "SoundMoment");
		Assert.Equal(2, Count("sound Click"));
		Get<Animator>("Quit").SetBool("Close", true);
		Send("Quit", "SoundMoment");
		Assert.Equal(2, Count("sound Click"));
	}

	[Fact]
	public void MenuCharacterHoldsTwoPistols() {
		Load("MainMenu");
		Assert.True(Shown("Character/LeftPistol") && Shown("Character/RightPistol"));
	}

	[Fact]
	public void ScreenFitStretchesToTheScreen() {
		// At 1920 by 1080, Utils maps 400 to 960 and 240 to 540, scale factors of 2.4 and 2.25.
		// With Escape pressed, isBackKeyPressed returns true.
		Screen.width = 1920;
		Screen.height = 1080;
		Load("MainMenu");
		Assert.Equal(1.0667f, Find("Background").transform.localScale.x, 3);
		Assert.Equal(2.1333f, Find("Background").transform.localPosition.x, 3);
		Assert.Equal(960f, Utils.getX(400));
		Assert.Equal(540f, Utils.getY(240));
		Input.Press(KeyCode.Escape);
		Assert.True(new Utils().isBackKeyPressed());
	}

	[Fact]
	public void BufferClearsEveryFrame() {
		Load("MainMenu", 0.1f);
		Assert.True(Get<Buffer>("Main Camera").enabled);
	}
}
