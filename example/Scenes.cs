/*
 * Build, subscribed to sceneLoaded, picks what to create by scene name, and names it does not know
 * build nothing. Splash gets the model viewer or a Splash object depending on withModels.
 * Cutscenes Wolves gets a director with one cut scene, and GamePlayScene gets the whole world.
 * Make creates named, parented, tagged objects, and the builders connect components only by
 * assigning their fields. BuildGamePlay builds the player and camera rig, the HUD, the controller
 * hub with its wolf template, two guards with their chest, and a mushroom.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CinemaDirector;
using SWS;

/// <summary>
/// Does the engine's part of loading a scene: builds each scene's objects as its scene file would.
/// Prefabs are kept under an inactive holder, as a scene keeps them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Read only when Splash loads, so it must be set before the first LoadScene.
	/// </summary>
	public static bool withModels;

	public static void Build(Scene scene, LoadSceneMode mode)
	{
		// This test must stay ahead of the plain Splash branch, which would otherwise catch both
		// cases.
		if (scene.name == "Splash" && withModels)
		{
			BuildModelViewer();
		}
		else if (scene.name == "Splash")
		{
			new GameObject("Splash").AddComponent<Splash>();
		}
		else if (scene.name == "Cutscenes Wolves")
		{
			CutSceneGroup group = new CutSceneGroup { storyNumber = 1, cutScene = new GameObject("Cutscene").AddComponent<Cutscene>() };
			new GameObject("Director").AddComponent<DirectorCutSceneController>().cutScenes = new[] { group };
		}
		else if (scene.name == "GamePlayScene")
		{
			BuildGamePlay();
		}
	}

	/// <summary>
	/// A null parent leaves the object at the scene root; Untagged is the tag Unity gives objects
	/// by default.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent);
		obj.tag = tag;
		return obj;
	}

	static T Make<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Every call creates a fresh inactive root. Children of an inactive object are inactive in the
	/// hierarchy, so templates placed here neither update nor show.
	/// </summary>
	static Transform Prefabs()
	{
		GameObject holder = Make("Prefabs");
		holder.SetActive(false);
		return holder.transform;
	}

	static void BuildModelViewer()
	{
		Transform prefabs = Prefabs();
		GUIController menu = new GameObject("Menu").AddComponent<GUIController>();
		menu.ListaPrefInst = new GameObject[10];
		for (int i = 0; i < menu.ListaPrefInst.Length; i++)
		{
			menu.ListaPrefInst[i] = Make("Model " + (i + 1), prefabs);
		}
	}

	public static void BuildGamePlay()
	{
		Transform prefabs = Prefabs();
		GameObject mapIcon = Make("MapIcon", prefabs);
		mapIcon.AddComponent<bl_IconItem>();

		GameObject ground = Make("Ground", null, "Terrain");
		// The layer index becomes enemyPlacementLayer below as a one-bit mask, 1 << layer.
		ground.layer = LayerMask.NameToLayer("Terrain");
		BoxCollider groundBox = ground.AddComponent<BoxCollider>();
		// The box is 1000 by 1000 and one unit thick, centred at y = -0.5 so its top face lies at
		// y = 0.
		groundBox.size = new Vector3(1000f, 1f, 1000f);
		groundBox.center = new Vector3(0f, -0.5f, 0f);

		// The player, its camera rig and its trigger children.
		GameObject player = Make("Player", null, "Player");
		player.AddComponent<Animator>();
		player.AddComponent<CharacterController>();
		Transform cameraTarget = Make("CameraTarget", player.transform).transform;
		// One unit above the player's origin; CameraLookAt and KTCamera both aim here.
		cameraTarget.localPosition = Vector3.up;
		Make("EnemyGeneratorTrigger", player.transform, "EnemyGeneratorTrigger").AddComponent<SphereCollider>().radius = 10f;
		Make("AttackCheckCollider", player.transform, "AttackCheckCollider").AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 3f);
		// GetComponentsInChildren also returns the player's own CharacterController, which is a
		// Collider in Unity. So the player stays solid and only the two child colliders become
		// triggers.
		foreach (Collider trigger in player.GetComponentsInChildren<Collider>())
		{
			trigger.isTrigger = trigger.gameObject != player;
		}

		GameObject mainCamera = Make("Main Camera", player.transform, "MainCamera");
		mainCamera.AddComponent<Camera>();
		mainCamera.transform.localPosition = new Vector3(0f, 12f, -20f);
		PathManager path = Make<PathManager>("CameraPath", null);
		// One waypoint at world (0, 8, -14); the path sits at the origin, so its local and world
		// positions match.
		path.waypoints = new[] { Make("Waypoint", path.transform).transform };
		path.waypoints[0].position = new Vector3(0f, 8f, -14f);
		mainCamera.AddComponent<splineMove>().pathContainer = path;
		mainCamera.AddComponent<CameraLookAt>().target = cameraTarget;
		KTCamera ktCamera = mainCamera.AddComponent<KTCamera>();
		ktCamera.target = cameraTarget;
		ktCamera.speed = 1f;
		ktCamera.targetPos = new Vector3(0f, 4f, -8f);
		ktCamera.targetRotation = new Vector3(15f, 0f, 0f);
		ktCamera.topTargetPos = new Vector3(0f, 15f, -2f);
		ktCamera.topTargetRotation = new Vector3(80f, 0f, 0f);

		// Unity runs Awake inside AddComponent on an active object, so the Animator that
		// KTPlayer's Awake looks up must be added first.
		KTPlayer ktPlayer = player.AddComponent<KTPlayer>();
		player.AddComponent<CameraRelativeMovement>();

		GameObject cutSceneCamera = Make("CutSceneCamera");
		cutSceneCamera.AddComponent<Camera>();
		cutSceneCamera.SetActive(false);

		// The HUD: its texts, and the controls that scripted scenes hide.
		GameObject hud = Make("HUD");
		// Buttons go under Controls, which becomes gameUI; the texts, health bar and upgrades
		// panel sit beside it under HUD.
		Transform controls = Make("Controls", hud.transform).transform;
		UIController ui = hud.AddComponent<UIController>();
		ui.gameUI = controls.gameObject;
		ui.achNotificationText = Make<Text>("AchNotification", hud.transform);
		ui.taskText = Make<Text>("TaskText", hud.transform);
		ui.tipText = Make<Text>("TipText", hud.transform);
		ui.messageText = Make<Text>("Message", hud.transform);
		ui.scoreText = Make<Text>("Score", hud.transform);
		ui.currencyText = Make<Text>("Currency", hud.transform);
		ui.energyBar = Make<EnergyBar>("Health", hud.transform);
		ui.saveTimer = Make("SaveTimer", hud.transform);
		ui.attackButton = Make<Button>("Attack", controls);
		ui.eatButton = Make<Button>("Eat", controls);
		ui.pickUpButton = Make<Button>("PickUp", controls);
		ui.dropButton = Make<Button>("Drop", controls);
		ui.callButton = Make<Button>("Call", controls);
		ui.playButton = Make<Button>("Play", controls);
		ui.upgradesPanel = Make("Upgrades", hud.transform);
		// Eat and Call start hidden; KTPlayer toggles them later through ShowEatButton and
		// EnableCallButton.
		ui.eatButton.gameObject.SetActive(false);
		ui.callButton.gameObject.SetActive(false);

		GameObject hub = Make("GameController");
		// Every field that KTPlayer and Program read through GameController.SharedController() is
		// set here, before any frame runs.
		GameController game = hub.AddComponent<GameController>();
		game.player = ktPlayer;
		game.uiController = ui;
		game.cutSceneCamera = cutSceneCamera.GetComponent<Camera>();
		game.soundManager = hub.AddComponent<SoundManager>();
		game.questController = hub.AddComponent<QuestController>();
		game.tutorialController = hub.AddComponent<TutorialController>();
		game.tutorialController.tutorials = new TutorialData[0];
		game.enemyGenerator = hub.AddComponent<EnemyGenerator>();
		game.enemyGenerator.enemyPlacementLayer = 1 << ground.layer;
		// The Wolf is the only template and lives under the inactive holder, unlike the guards,
		// which are active at the root.
		game.enemyGenerator.enemyPrefabs = new[] { MakeEnemy("Wolf", prefabs, mapIcon) };
		game.enemyGenerator.maxEnemies = 2;

		// Two guards keep a chest hidden until both are dead.
		ChestPlacer placer = Make<ChestPlacer>("ChestPlacer", null);
		// The guards stand at x = -3 and x = 3, either side of the chest, and two units nearer the
		// origin in z.
		placer.enemies = new[] { MakeEnemy("Guard 1", null, mapIcon), MakeEnemy("Guard 2", null, mapIcon) };
		placer.enemies[0].transform.position = new Vector3(-3f, 0f, 8f);
		placer.enemies[1].transform.position = new Vector3(3f, 0f, 8f);
		foreach (Enemy guard in placer.enemies)
		{
			guard.isColliderTriggerEnemy = true;
			guard.canColliderTriggerEnemyBeAttacked = true;
		}
		placer.chest = Make<Chest>("Chest", null);
		placer.chest.transform.position = new Vector3(0f, 0f, 10f);
		placer.chest.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		placer.chest.miniMapGraphicPrefab = mapIcon;
		placer.chest.miniMapIcon = new Sprite("Chest");

		GameObject mushroom = Make("Mushroom");
		mushroom.transform.position = new Vector3(5f, 0f, -5f);
		mushroom.AddComponent<SphereCollider>().isTrigger = true;
		mushroom.AddComponent<Mushroom>();
	}

	static Enemy MakeEnemy(string name, Transform parent, GameObject mapIcon)
	{
		GameObject body = Make(name, parent);
		body.AddComponent<Animator>().parameters = new[] { new AnimatorControllerParameter { name = "Dead" } };
		body.AddComponent<Rigidbody>();
		body.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);
		EnergyBar bar = Make<EnergyBar>("HealthBar", body.transform);
		bar.gameObject.AddComponent<EnergyBarToolkit.FilledRendererUGUI>();
		Enemy enemy = body.AddComponent<Enemy>();
		// Placed 2 units ahead along local z, one unit past the front face of the 2-deep box
		// collider.
		enemy.lineCastEnd = Make("LineCastEnd", body.transform).transform;
		enemy.lineCastEnd.localPosition = new Vector3(0f, 0f, 2f);
		enemy.energyBar = bar;
		enemy.graphicPrefab = mapIcon;
		enemy.icon = new Sprite(name);
		enemy.canAttack = true;
		enemy.damageValue = 10;
		enemy.speed = 100;
		return enemy;
	}
}
