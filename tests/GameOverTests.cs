/*
 * Tests the game-over scene by setting the PlayerPrefs keys it reads, loading it, sending button
 * messages, then checking which panels show and which log lines appear. Keys persist between loads
 * within a test, so later steps build on the values earlier ones leave.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.PlayerPrefs;

/// JOBS.md 28-29: the game-over screen.
public class GameOverTests : GameTest {
	[Fact]
	public void GameOverShowsTheResultAndGoesOn() {
		SetInt("Condition", 2);
		Load("GameOver");
		Assert.True(Shown("GameOver/Panels/Lose") && Printed("sound Lose") && Printed("AdMob: interstitial loaded"));
		// A win with LevelCondition and UnlockedLevel both at 5: Next raises each to 6, so their
		// sum is 12.
		SetInt("Condition", 1);
		SetInt("StarCondition", 2);
		SetInt("LevelCondition", 5);
		SetInt("UnlockedLevel", 5);
		Load("GameOver");
		Assert.True(Shown("GameOver/Panels/Win") && Shown("GameOver/Panels/Win/Stars/Star1") && Shown("GameOver/Panels/Win/Next"));
		Assert.True(Shown("RateUs"));
		Send("GameOver", "Next");
		Assert.True(Printed("Unity Ads: ad shown") && GetInt("AdColony") == 1 && Printed("scene Level1"));
		Assert.Equal(12, GetInt("LevelCondition") + GetInt("UnlockedLevel"));
		// At LevelCondition 20 the win panel hides Next. Restart then loads Level1 again, which is
		// its second load after Next.
		SetInt("LevelCondition", 20);
		Load("GameOver");
		Assert.False(Shown("GameOver/Panels/Win/Next"));
		Send("GameOver", "Restart");
		Assert.Equal(2, Count("scene Level1"));
		Load("GameOver");
		Send("GameOver", "MainMenu");
		Assert.True(Printed("scene MainMenu"));
	}

	[Fact]
	public void StarsTwinkleInTurn() {
		SetInt("Condition", 1);
		SetInt("StarCondition", 3);
		// With three stars, the first star's message plays a sound and shows Star2 at once, while
		// Star3 appears only within the next half second.
		Load("GameOver", 0.04f);
		Send("GameOver/Panels/Win/Stars/Star1", "Twinkel");
		Assert.True(Printed("sound Star") && Shown("GameOver/Panels/Win/Stars/Star2"));
		Assert.False(Shown("GameOver/Panels/Win/Stars/Star3"));
		Engine.Run(0.5f);
		Assert.True(Shown("GameOver/Panels/Win/Stars/Star3"));
		// With two stars, the chain stops at Star2 even after a full second.
		SetInt("StarCondition", 2);
		Load("GameOver", 0.04f);
		Send("GameOver/Panels/Win/Stars/Star1", "Twinkel");
		Engine.Run(1f);
		Assert.True(Shown("GameOver/Panels/Win/Stars/Star2") && !Shown("GameOver/Panels/Win/Stars/Star3"));
	}
}
