/*
 * Drives the game without a window: it registers scene building before the first LoadScene, then
 * plays a scripted session and prints what a player would see. Play steps PlayerLoop in
 * 0.02-second frames. After each frame it prints any non-empty Text that is new or differs from
 * its copy in shown. With "models" as the first argument, Main only clicks two model buttons.
 * Otherwise it runs the cut scene, loads the gameplay scene, waits for control, walks, fights the
 * chest's guards, opens the chest and eats a mushroom, faking physics contacts with SendMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CinemaDirector;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the game from its first scene, as the engine would, and plays a short session as a
/// player would: input axes, GUI clicks, button presses, and the physics messages the engine sends.
/// Prints every scene change and every HUD text as it appears.
/// </summary>
public static class Program
{
	static readonly Dictionary<Object, string> shown = new Dictionary<Object, string>();

	public static int Main(string[] args)
	{
		Scenes.withModels = args.Length > 0 && args[0] == "models";
		// Added first, so Build runs before the name printer on every load, and before the first
		// LoadScene so that Splash gets built.
		SceneManager.sceneLoaded += Scenes.Build;
		SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene: " + scene.name);
		SceneManager.LoadScene("Splash");
		Play(0.1f);

		if (Scenes.withModels)
		{
			ClickModel("Modello 2");
			ClickModel("Modello 5");
			return 0;
		}

		// The cut scene's timeline ends by loading the gameplay scene.
		Console.WriteLine("Cut scene playing: " + Object.FindObjectsOfType<Cutscene>()[0].IsPlaying);
		Play(1f);
		SceneManager.LoadScene("GamePlayScene");
		Play(0.1f);

		GameController game = GameController.SharedController();
		KTPlayer player = game.player;
		game.uiController.playButton.onClick.Invoke();
		Console.WriteLine("Play pressed: game started " + game.HasGameStarted);
		// There is no limit: if CanInteract never turns true, this never returns.
		while (!game.CanInteract)
		{
			Play(0.5f);
		}
		Console.WriteLine("Intro camera settled at " + Camera.main.transform.localPosition);

		Input.SetAxis("Vertical", 1f);
		Play(1f);
		Input.SetAxis("Vertical", 0f);
		Console.WriteLine("Walked to " + player.transform.position + "; creatures in play: " + game.enemyGenerator.enemies.Count);

		Enemy[] guards = Object.FindObjectsOfType<ChestPlacer>()[0].enemies;
		foreach (Enemy guard in guards)
		{
			// The guard receives the player's 10-unit sphere collider, as the engine would pass it
			// on first overlap.
			guard.gameObject.SendMessage("OnTriggerEnter", Trigger(player, "EnemyGeneratorTrigger"));
		}
		Console.WriteLine("Guards provoked: " + guards[0].State + ", " + guards[1].State);
		// About 60 frames of OnTriggerStay with the attack box, 0.02 s each.
		for (float t = 0f; t < 1.2f; t += 0.02f)
		{
			foreach (Enemy guard in guards)
			{
				guard.gameObject.SendMessage("OnTriggerStay", Trigger(player, "AttackCheckCollider"));
			}
			Play(0.02f);
		}
		Console.WriteLine("Attacked: player health " + player.health + "/" + player.maxHealth);

		while (guards[0].State != Constants.EnemyState.kEnemyDead || guards[1].State != Constants.EnemyState.kEnemyDead)
		{
			game.uiController.attackButton.onClick.Invoke();
			Play(0.1f);
			Console.WriteLine("Attack: guard health bars " + guards[0].energyBar.ValueCurrent + " and " + guards[1].energyBar.ValueCurrent);
		}

		Chest chest = Object.FindObjectsOfType<Chest>()[0];
		Console.WriteLine("Chest shown: " + chest.gameObject.activeSelf);
		// The player receives the chest's collider, and its OnTriggerEnter finds the Chest through
		// Touched.
		player.gameObject.SendMessage("OnTriggerEnter", chest.GetComponent<Collider>());
		Play(2.5f);
		Console.WriteLine("Blue chest saved unlocked: " + Controller.IsChestUnlocked(ChestType.kBlue));

		Mushroom mushroom = Object.FindObjectsOfType<Mushroom>()[0];
		mushroom.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		game.uiController.eatButton.onClick.Invoke();
		Play(0.1f);
		Console.WriteLine("Currency saved: " + Controller.GetCurrency());
		return 0;
	}

	static Collider Trigger(KTPlayer player, string name)
	{
		return player.transform.FindChild(name).GetComponent<Collider>();
	}

	static void ClickModel(string label)
	{
		GUI.Click(label);
		Play(0.5f);
		foreach (Rotate model in Object.FindObjectsOfType<Rotate>())
		{
			Console.WriteLine(label + " pressed: " + model.name + " shown, spinning to " + model.transform.eulerAngles);
		}
	}

	/// <summary>
	/// Runs frames and prints each HUD text that appears or changes.
	/// </summary>
	static void Play(float seconds)
	{
		// Float steps accumulate, so frame counts are approximate: Play(0.1f) runs about five
		// frames.
		for (float t = 0f; t < seconds; t += 0.02f)
		{
			PlayerLoop.Step();
			foreach (Text label in Object.FindObjectsOfType<Text>())
			{
				string text;
				// Empty texts are neither printed nor remembered, so a text that goes empty and
				// then back to its old value prints nothing.
				if (label.text != "" && (!shown.TryGetValue(label, out text) || text != label.text))
				{
					shown[label] = label.text;
					Console.WriteLine("HUD " + label.name + ": " + label.text);
				}
			}
		}
	}
}
