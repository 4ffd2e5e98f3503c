using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global: one test at a time, each from a new device.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts each test as the example starts the game: the scenes registered, the engine reset.
public abstract class GameTest : IDisposable {
	protected GameTest() {
		Engine.Out = TextWriter.Null;
		Scenes.Register();
		Engine.Reset();
		EnemyControler.flagDeadEnemyCounter = 0;
		MainMenuButtonAnimation.numberOfObjects = 0;
	}

	/// No script threw.
	public void Dispose() { Assert.DoesNotContain(Engine.Printed, line => line.StartsWith("error:")); }

	/// Loads the scene and runs its first frames.
	protected static void Load(string scene, float seconds = 0.02f) {
		Engine.Load(scene);
		Engine.Run(seconds);
	}

	protected static GameObject Find(string path) { return Program.Find(path); }
	protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }
	protected static bool Shown(string path) { return Find(path).activeSelf; }
	protected static bool Printed(string line) { return Engine.Printed.Contains(line); }
	protected static int Count(string line) { return Engine.Printed.Count(l => l == line); }

	protected static void Send(string path, string message, string other = null, float speed = 0f) {
		Program.Send(Find(path), message, other == null ? null : Find(other), speed);
	}
}
