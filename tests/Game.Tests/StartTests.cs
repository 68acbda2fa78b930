using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The frame loop, the scenes and the game's statics are one per process: tests that run frames take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests : IDisposable
{
	// The start as the player does it: the first scene's InitPlatform waits for "Singleton" and opens
	// Login, whose LoginControl runs its logo phases (timed in real seconds) into the title load. The
	// login request finds no server, and the code's own network-error path must take over, with no
	// exception thrown on the way.
	[Fact]
	public void BootsIntoLoginAndRunsItsPhases()
	{
		int exceptions = Player.Exceptions;
		Player.Boot();
		Assert.Equal("Login", SceneManager.GetActiveScene().name);
		Type type = Scenes.Component("LoginControl");
		Assert.NotNull(type);
		Assert.NotNull(Player.Active(type));
		var clock = Stopwatch.StartNew();
		while (SceneManager.GetActiveScene().name == "Login" && clock.Elapsed.TotalSeconds < 30) Player.Frame();
		Assert.Equal(exceptions, Player.Exceptions);
		Assert.Equal("Error", SceneManager.GetActiveScene().name);
	}

	// Leaves no scene object running (Connect, the controllers) for the tests that run frames after.
	public void Dispose()
	{
		Drive.Quit();
	}
}
