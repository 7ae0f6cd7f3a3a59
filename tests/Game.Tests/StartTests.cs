/*
 * Drives the first scenes through real scene loads. Each test starts at chapter zero with
 * Scenes.Build hooked to sceneLoaded, so every loaded scene is built. It then loads a scene,
 * advances the player loop and checks the active scene, the time scale and whether any Cutscene
 * plays. Dispose unhooks the builder and turns the model option off, so later tests are
 * unaffected.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using CinemaDirector;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The scenes the engine loads first (start-up routing, the chapter cut scene, the model viewer),
/// built as the example builds them.
/// </summary>
public class StartTests : GameTest, IDisposable
{
	public StartTests()
	{
		Controller.cutSceneStoryNumber = 0;
		// sceneLoaded is a static event, so the handler stays attached across tests until Dispose
		// removes it.
		SceneManager.sceneLoaded += Scenes.Build;
	}

	public void Dispose()
	{
		SceneManager.sceneLoaded -= Scenes.Build;
		Scenes.withModels = false;
	}

	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		// One step lets the loaded scene's start-up code run before the caller asserts.
		PlayerLoop.Step();
	}

	static bool CutScenePlaying()
	{
		return Array.Exists(Object.FindObjectsOfType<Cutscene>(), cutScene => cutScene.IsPlaying);
	}

	[Theory]
	[InlineData(false, "Cutscenes Wolves", 1f)]
	[InlineData(true, "GamePlayScene", 0f)]
	public void SplashPlaysTheOpeningOnceThenLoadsTheGamePaused(bool returning, string scene, float timeScale)
	{
		if (returning)
		{
			// A completed first quest makes the player a returning one: the expected results are
			// no opening cut scene, GamePlayScene active and time stopped.
			Controller.CompleteQuest(1, 0);
		}
		Load("Splash");
		PlayerLoop.Run(0.04f);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		Assert.Equal(timeScale, Time.timeScale);
		Assert.Equal(!returning, CutScenePlaying());
	}

	[Theory]
	[InlineData(1, true, "Cutscenes Wolves")]
	[InlineData(2, false, "GamePlayScene")]
	public void CutSceneScenePlaysTheChaptersGroupOrGoesStraightToGamePlay(int chapter, bool playing, string scene)
	{
		Controller.cutSceneStoryNumber = chapter;
		Load("Cutscenes Wolves");
		PlayerLoop.Step();
		Assert.Equal(playing, CutScenePlaying());
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ModelButtonReplacesTheShownModelWithASpinningOne()
	{
		Scenes.withModels = true;
		Load("Splash");
		GUI.Click("Modello 2");
		PlayerLoop.Step();
		GUI.Click("Modello 5");
		PlayerLoop.Run(1f);
		Rotate model = Assert.Single(Object.FindObjectsOfType<Rotate>());
		// Instantiate appends (Clone) to copies, and there is a single Rotate, so the later button
		// replaced the earlier model instead of adding a second.
		Assert.Equal("Model 5(Clone)", model.name);
		Assert.InRange(model.transform.eulerAngles.y, 30f, 40f);
	}
}
