using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine and empty saved progress, and the common scene pieces.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerLoop.Reset();
		PlayerPrefs.DeleteAll();
		// As at launch, no scene has set up a GameController yet.
		typeof(GameController).GetField("sharedController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>
	/// The gameplay scene as the example builds it, after its first frame.
	/// </summary>
	protected static GameController GamePlay()
	{
		Scenes.BuildGamePlay();
		PlayerLoop.Step();
		return GameController.SharedController();
	}

	protected static T Make<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// The engine's trigger message from the player's own collider.
	/// </summary>
	protected static void PlayerEnters(Component target, string message = "OnTriggerEnter")
	{
		target.gameObject.SendMessage(message, GameController.SharedController().player.GetComponent<Collider>());
	}

	/// <summary>
	/// The player touches it: the engine's trigger message to the player.
	/// </summary>
	protected static void PlayerTouches(Component target, string message = "OnTriggerEnter")
	{
		GameController.SharedController().player.gameObject.SendMessage(message, target.GetComponent<Collider>());
	}
}
