using UnityEngine;
using Xunit;

public class SceneTests : GameTest {
	[Fact]
	public void FirstSceneLoadsSplashAfterFiveSeconds() {
		Load("GameBox", 4.9f);
		Assert.False(Printed("scene Splash"));
		Engine.Run(0.2f);
		Assert.True(Printed("scene Splash"));
		Assert.NotNull(Find("Loading"));
	}
}
