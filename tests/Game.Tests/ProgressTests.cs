/*
 * Progress tests build the gameplay scene, add the objects each case needs, drive frames through
 * PlayerLoop and engine messages sent by hand, and read the outcome from UI text and from the save
 * through Controller. Load lets a callback add objects between building the scene and its first
 * step. The static builders set the fields each component uses here and reuse one prefab's minimap
 * graphic. Unlock turns a string of letters into saved items for the crafting cases.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Crafting, tasks, quests, a parent joining the family, territory, the wizard and the wise tips,
/// eating; then the rules those jobs rest on.
/// </summary>
public class ProgressTests : GameTest
{
	//MARK: Jobs

	[Fact]
	public void CraftingOnTheUpgradesPanel()
	{
		GameController game = GamePlay();
		// Unlock comes before the panel opens, so the buttons see all five ingredients when it
		// does.
		Button[] craft = Upgrades(game.uiController.upgradesPanel);
		Unlock("bpokc");
		game.uiController.upgradesPanel.SetActive(true);
		// Both crafts go through; afterwards every item toggle is on and both buttons are shut,
		// showing their deactive child.
		craft[0].onClick.Invoke();
		craft[1].onClick.Invoke();
		Assert.True(Controller.IsMagicCrafted(MagicType.kGreen));
		Assert.True(Controller.IsTatooCrafted(2));
		foreach (Toggle item in game.uiController.upgradesPanel.GetComponentsInChildren<Toggle>())
		{
			Assert.True(item.isOn);
		}
		foreach (Button button in craft)
		{
			Assert.False(button.interactable);
			Assert.True(button.transform.FindChild("deactive").gameObject.activeSelf);
		}
	}

	[Fact]
	public void TouchingATaskCompletesItOnce()
	{
		GameController game = GamePlay();
		// Mini number -1 makes a whole task with no parts, unlike the 1 to 4 of the mini-task
		// theory; the second entry pays nothing more.
		Task task = MakeTask(7, -1);
		PlayerLoop.Step();
		PlayerEnters(task);
		PlayerEnters(task);
		Assert.True(Controller.IsTaskCompleted(7));
		Assert.Equal("Task 7 done", game.uiController.taskText.text);
		Assert.Equal("1000", game.uiController.currencyText.text);
		Assert.Equal(1000, Controller.GetCurrency());
		Assert.False(task.particleEffect.activeSelf);
	}

	[Fact]
	public void QuestsFollowTheDrinkAndTheObjectives()
	{
		Water water = null;
		SceneQuest drink = null;
		Transform marker = null;
		SubMiniQuest[] parts = null;
		GameController game = Load(() =>
		{
			marker = new GameObject("Pond").transform;
			// Both quests share the Pond marker: it has one minimap item while Lake is current,
			// still one once Hunt takes over, and none after Hunt completes.
			drink = Quest("Lake", 1, 0, marker);
			water = Child("Water", drink.transform).AddComponent<Water>();
			Quest("Hunt", 1, 1, marker);
			GameObject objective = new GameObject("Objective");
			// The counter sits on the objective whose two children are the parts completed below.
			Objective(objective, 1, 1).gameObject.AddComponent<SubMiniQuestCounter>();
			parts = new[] { Child("Wolf", objective.transform).AddComponent<SubMiniQuest>(), Child("Bear", objective.transform).AddComponent<SubMiniQuest>() };
		});
		Assert.Equal(0, game.questController.sceneQuestIndex);
		Assert.Single(marker.GetComponents<bl_MiniMapItem>());
		// The drinking animation's event, within a frame.
		water.Invoke("StartDrink", 0f);
		PlayerLoop.Run(0.1f);
		Assert.True(Controller.IsQuestComplete(1, 0));
		Assert.True(drink == null);
		Assert.Equal(1, game.questController.sceneQuestIndex);
		Assert.Single(marker.GetComponents<bl_MiniMapItem>());
		// Completing the same part twice counts once, so the quest stays open until the other part
		// is done and a frame has passed.
		parts[0].CompleteSubMiniQuest();
		parts[0].CompleteSubMiniQuest();
		Assert.False(Controller.IsQuestComplete(1, 1));
		parts[1].CompleteSubMiniQuest();
		PlayerLoop.Step();
		Assert.True(Controller.IsQuestComplete(1, 1));
		Assert.Null(marker.GetComponent<bl_MiniMapItem>());
	}

	[Fact]
	public void AParentPlaysWithTheCubThenJoinsTheFamily()
	{
		GameController game = GamePlay();
		// With no holder the mother is a root object; her one renderer, on the Body child, is the
		// one whose OnBecameInvisible ends the test.
		Parent parent = MakeParent(null);
		GameObject mother = parent.gameObject;
		Renderer body = parent.myRenderer[0];
		Objective(mother, 1, 2);
		PlayerLoop.Step();
		Transform view = Camera.main.transform;
		Vector3 start = view.position;
		PlayerEnters(parent);
		// A second into play time the game UI is hidden, the player cannot be hurt and the camera
		// faces the CameraLookAt target, its forward within 0.01 of that direction.
		PlayerLoop.Run(1f);
		Assert.False(game.uiController.gameUI.activeSelf);
		Assert.Equal("Playtime", game.uiController.achNotificationText.text);
		Assert.False(game.player.CanTakeDamage());
		Assert.NotEqual(start, view.position);
		Vector3 toCub = (view.GetComponent<CameraLookAt>().target.position - view.position).normalized;
		Assert.True(Vector3.Distance(toCub, view.forward) < 0.01f);
		// 3.1 seconds more, 4.1 in all, ends play time: UI, KTCamera and damage return, the mother
		// joins the Family layer and quest 1, 2 is complete.
		PlayerLoop.Run(3.1f);
		Assert.True(game.uiController.gameUI.activeSelf);
		Assert.True(view.GetComponent<KTCamera>().enabled);
		Assert.True(game.player.CanTakeDamage());
		Assert.Equal(LayerMask.NameToLayer("Family"), mother.layer);
		Assert.True(Controller.IsQuestComplete(1, 2));
		body.gameObject.SendMessage("OnBecameInvisible");
		PlayerLoop.Step();
		Assert.True(mother == null);
	}

	[Fact]
	public void TouchingABonfireClaimsTheTerritory()
	{
		GameController game = GamePlay();
		Bonfire bonfire = MakeBonfire(2);
		PlayerLoop.Step();
		// Touched twice, yet exactly one looping source plays afterwards, so the second touch
		// starts nothing new.
		PlayerTouches(bonfire);
		PlayerTouches(bonfire);
		Assert.Equal("Territory Claimed!", game.uiController.achNotificationText.text);
		Assert.True(bonfire.fireObj.activeSelf);
		Assert.True(game.cutSceneCamera.gameObject.activeSelf);
		PlayerLoop.Run(2.1f);
		Assert.False(game.cutSceneCamera.gameObject.activeSelf);
		// Quest 1, 3 is the objective MakeBonfire gives every bonfire; claiming also drops the
		// bonfire's minimap item.
		Assert.True(Controller.IsSpawnPointUnlocked(2));
		Assert.True(Controller.IsQuestComplete(1, 3));
		Assert.Null(bonfire.GetComponent<bl_MiniMapItem>());
		Assert.Single(bonfire.GetComponents<AudioSource>(), source => source.loop && source.isPlaying);
	}

	[Fact]
	public void TheWizardBlowsPetalsAndTheWiseOneGivesATip()
	{
		GameController game = GamePlay();
		GameObject wizard = new GameObject("Wizard");
		Animator animator = wizard.AddComponent<Animator>();
		wizard.AddComponent<ParticleSystem>();
		GameObject body = Child("Body", wizard.transform);
		body.AddComponent<Renderer>();
		wizard.AddComponent<Wizard>();
		WiseObject wise = MakeWise("Follow the river");
		PlayerLoop.Step();
		// Off screen before the player bumps into it, the wizard stays; after the collision it
		// plays BlowPetals and loses its ParticleSystem, and the next off-screen report destroys
		// it.
		body.SendMessage("OnBecameInvisible");
		wizard.SendMessage("OnCollisionEnter", new Collision(game.player.gameObject));
		PlayerLoop.Step();
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("BlowPetals"));
		Assert.Null(wizard.GetComponent<ParticleSystem>());
		body.SendMessage("OnBecameInvisible");
		PlayerLoop.Step();
		Assert.True(wizard == null);
		PlayerTouches(wise);
		Assert.Equal("Follow the river", game.uiController.tipText.text);
		PlayerLoop.Run(5.1f);
		Assert.False(wise.gameObject.activeSelf);
	}

	[Fact]
	public void EatingAMushroomEarnsCurrency()
	{
		GameController game = GamePlay();
		// Eating this scene mushroom pays 1000, destroys it and hides the eat button again.
		Mushroom mushroom = Object.FindObjectsOfType<Mushroom>()[0];
		PlayerEnters(mushroom);
		game.uiController.eatButton.onClick.Invoke();
		PlayerLoop.Step();
		Assert.Equal(1000, Controller.GetCurrency());
		Assert.Equal("1000", game.uiController.currencyText.text);
		Assert.True(mushroom == null);
		Assert.False(game.uiController.eatButton.gameObject.activeSelf);
	}

	//MARK: Rules

	[Fact]
	public void ACorpseIsCarriedDroppedThenEaten()
	{
		GameController game = GamePlay();
		UIController ui = game.uiController;
		Enemy guard = Object.FindObjectsOfType<ChestPlacer>()[0].enemies[0];
		// Killed with its own maxHealth, so this works whatever the guard's health.
		guard.ApplyDamage(guard.maxHealth);
		PlayerLoop.Step();
		PlayerTouches(guard);
		// Picked up, the corpse becomes a child of the player with its collider off; dropped, it
		// is a root object again with its collider on and a non-kinematic body, and it must be
		// touched again before the eat button shows.
		ui.pickUpButton.onClick.Invoke();
		Assert.Equal(game.player.transform, guard.transform.parent);
		Assert.False(guard.GetComponent<Collider>().enabled);
		ui.dropButton.onClick.Invoke();
		Assert.Null(guard.transform.parent);
		Assert.True(guard.GetComponent<Collider>().enabled);
		Assert.False(guard.GetComponent<Rigidbody>().isKinematic);
		Assert.False(ui.eatButton.gameObject.activeSelf);
		PlayerTouches(guard);
		ui.eatButton.onClick.Invoke();
		Assert.False(guard.gameObject.activeSelf);
		Assert.DoesNotContain(guard, game.enemyGenerator.enemies);
	}

	[Theory]
	[InlineData("bpokc", true, true)]
	[InlineData("pokc", false, true)]
	[InlineData("bokc", false, true)]
	[InlineData("bpkc", false, true)]
	[InlineData("bpoc", true, false)]
	[InlineData("bpok", true, false)]
	[InlineData("bpokcmt", false, false)]
	public void CraftingNeedsEveryIngredientAndNoCraftYet(string saved, bool magic, bool tattoo)
	{
		// Letters as in Unlock: magic needs b, p and o with no m saved, and the tattoo needs k and
		// c with no t; "bpokcmt" has both already crafted, so neither button can be pressed.
		GameController game = GamePlay();
		Button[] craft = Upgrades(game.uiController.upgradesPanel);
		Unlock(saved);
		game.uiController.upgradesPanel.SetActive(true);
		Assert.Equal(magic, craft[0].interactable);
		Assert.Equal(tattoo, craft[1].interactable);
		Assert.Equal(tattoo, craft[1].transform.FindChild("active").gameObject.activeSelf);
		craft[0].onClick.Invoke();
		// Green magic is crafted afterwards when the button allowed it or the save already held
		// it; pressing without the ingredients crafts nothing.
		Assert.Equal(magic || saved.Contains("m"), Controller.IsMagicCrafted(MagicType.kGreen));
	}

	[Theory]
	[InlineData("123", false)]
	[InlineData("234", false)]
	[InlineData("4231", true)]
	public void ATaskCompletesOnlyWhenEveryMiniTaskIsDone(string touched, bool complete)
	{
		GameController game = GamePlay();
		// Five slots let a digit index its part directly ('4' - '0' is 4); slot 0 stays empty.
		Task[] parts = new Task[5];
		for (int i = 1; i <= 4; i++)
		{
			parts[i] = MakeTask(8, i);
		}
		PlayerLoop.Step();
		foreach (char part in touched)
		{
			PlayerEnters(parts[part - '0']);
		}
		Assert.Equal(complete, Controller.IsTaskCompleted(8));
		Assert.Equal(complete ? 1000 : 0, Controller.GetCurrency());
	}

	[Fact]
	public void QuestsAlreadyCompleteAtLoadAreSkipped()
	{
		// Saved before the scene is built, so the load sees quest 1, 0 done and spawn point 4
		// unlocked.
		Controller.CompleteQuest(1, 0);
		Controller.UnlockSpawnPoint(4);
		SceneQuest done = null;
		Transform marker = new GameObject("Marker").transform;
		Bonfire bonfire = null;
		Enemy guard = null;
		GameController game = Load(() =>
		{
			done = Quest("Done", 1, 0);
			Quest("Next", 1, 4, marker);
			guard = Object.FindObjectsOfType<ChestPlacer>()[0].enemies[0];
			Objective(guard.gameObject, 1, 0).checkCompletionAtStart = true;
			bonfire = MakeBonfire(4);
		});
		// At load the finished Done quest and the bonfire for the unlocked spawn point are
		// destroyed, and that bonfire's objective, quest 1, 3, counts as complete.
		Assert.True(done == null);
		Assert.True(bonfire == null);
		Assert.True(Controller.IsQuestComplete(1, 3));
		// The index is 4, the quest index of Next, not its place among the scene's quests.
		Assert.Equal(4, game.questController.sceneQuestIndex);
		Assert.Single(marker.GetComponents<bl_MiniMapItem>());
		// checkCompletionAtStart on the guard's objective for the finished quest 1, 0 leaves the
		// guard dead and hidden 0.4 seconds in.
		PlayerLoop.Run(0.4f);
		Assert.Equal(Constants.EnemyState.kEnemyDead, guard.State);
		Assert.False(guard.gameObject.activeSelf);
	}

	[Fact]
	public void HiddenObjectivesCountAndARunTimeQuestCompletesTheQuestBeingPlayed()
	{
		ChestPlacer placer = null;
		Parent parent = null;
		Load(() =>
		{
			Quest("Camp", 1, 0);
			placer = Object.FindObjectsOfType<ChestPlacer>()[0];
			foreach (Enemy guard in placer.enemies)
			{
				Objective(guard.gameObject, 1, 0);
			}
			Objective(placer.chest.gameObject, 1, 0);
			Quest("Family", 1, 1);
			parent = MakeParent(new GameObject("Den").AddComponent<RunTimeQuest>().transform);
		});
		foreach (Enemy guard in placer.enemies)
		{
			guard.ApplyDamage(80);
		}
		// Both guards dead is not enough while the chest, the third objective of quest 1, 0, is
		// still uncollected.
		PlayerLoop.Run(0.4f);
		Assert.False(Controller.IsQuestComplete(1, 0));
		PlayerTouches(placer.chest);
		PlayerLoop.Run(2.1f);
		Assert.True(Controller.IsQuestComplete(1, 0));
		// The parent has no objective of its own; under the RunTimeQuest holder, its play time
		// completes the quest then being played, 1, 1, and not quest 0, 0.
		PlayerEnters(parent);
		PlayerLoop.Run(4.1f);
		Assert.True(Controller.IsQuestComplete(1, 1));
		Assert.False(Controller.IsQuestComplete(0, 0));
	}

	[Fact]
	public void QuestHintsShowOnceForAWhile()
	{
		GameObject arrow = null;
		QuestMessage note = null;
		GameController game = Load(() =>
		{
			Quest("Lake", 1, 2);
			arrow = new GameObject("Arrow", typeof(RectTransform));
			arrow.AddComponent<BackAndForth>().questController = GameController.SharedController().questController;
			GameObject board = new GameObject("Board");
			// The board is inactive while its fields are set, so they are in place when it is
			// enabled.
			board.SetActive(false);
			note = board.AddComponent<QuestMessage>();
			note.message = "Drink at the lake";
			note.showDelay = 1f;
			note.messageDuration = 2f;
			board.SetActive(true);
		});
		Text label = game.uiController.achNotificationText;
		// With showDelay 1, the message is up and the arrow shows at 1.1 seconds.
		PlayerLoop.Run(1.1f);
		Assert.True(arrow.activeSelf);
		Assert.Equal("Drink at the lake", label.text);
		// Turning the component off and on does not bring the message back: the label is gone by
		// 3.5 seconds, after its 2-second showing, while the arrow goes off between 3.5 and 4.1
		// seconds.
		note.enabled = false;
		note.enabled = true;
		PlayerLoop.Run(2.4f);
		Assert.False(label.gameObject.activeSelf);
		Assert.True(arrow.activeSelf);
		PlayerLoop.Run(0.6f);
		Assert.False(arrow.activeSelf);
	}

	[Fact]
	public void WiseTipsTakeTurns()
	{
		GameController game = GamePlay();
		// Both objects hold the same two tips and share one turn, so touching the second shows B.
		WiseObject first = MakeWise("A", "B"), second = MakeWise("A", "B");
		PlayerLoop.Step();
		PlayerTouches(first);
		PlayerTouches(second);
		Assert.Equal("B", game.uiController.tipText.text);
		// Touching the first again within the wait gives no new tip; after 120.1 seconds it is
		// still active and the turn comes back round to A.
		PlayerTouches(first);
		Assert.Equal("B", game.uiController.tipText.text);
		PlayerLoop.Run(120.1f);
		Assert.True(first.gameObject.activeSelf);
		PlayerTouches(first);
		Assert.Equal("A", game.uiController.tipText.text);
	}

	//MARK: Helpers

	/// <summary>
	/// The gameplay scene with more objects of its scene file, built before its first frame.
	/// </summary>
	static GameController Load(System.Action build)
	{
		// build runs between building the scene and its first step, so added objects wake with the
		// scene's own.
		Scenes.BuildGamePlay();
		build();
		PlayerLoop.Step();
		return GameController.SharedController();
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent);
		return obj;
	}

	static GameObject MapIcon()
	{
		// The wild enemy prefab's minimap graphic, reused for quests, bonfires and wise objects.
		return GameController.SharedController().enemyGenerator.enemyPrefabs[0].graphicPrefab;
	}

	/// <summary>
	/// A SceneQuest as its scene loads it: the numbers are in place before Awake.
	/// </summary>
	static SceneQuest Quest(string name, int story, int quest, params Transform[] indicators)
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		SceneQuest sceneQuest = obj.AddComponent<SceneQuest>();
		sceneQuest.type = QuestType.kAction;
		sceneQuest.externalStoryNumber = story;
		sceneQuest.externalQuestIndex = quest;
		sceneQuest.indicatorsTransforms = indicators;
		sceneQuest.miniMapGraphicPrefab = MapIcon();
		sceneQuest.miniMapIcon = new Sprite("Quest");
		obj.SetActive(true);
		return sceneQuest;
	}

	static MiniQuest Objective(GameObject obj, int story, int quest)
	{
		MiniQuest objective = obj.AddComponent<MiniQuest>();
		objective.storyNumber = story;
		objective.questIndex = quest;
		objective.type = QuestType.kAction;
		return objective;
	}

	static Parent MakeParent(Transform holder)
	{
		GameObject mother = Child("Mother", holder);
		mother.AddComponent<SphereCollider>().isTrigger = true;
		mother.AddComponent<Animator>();
		Parent parent = mother.AddComponent<Parent>();
		parent.model = mother;
		// This renderer's own object is what reports OnBecameInvisible in the parent test.
		parent.myRenderer = new[] { Child("Body", mother.transform).AddComponent<Renderer>() };
		return parent;
	}

	static Task MakeTask(int number, int mini)
	{
		Task task = Make<Task>();
		task.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		task.particleEffect = Child("Sparkles", task.transform);
		task.taskNumber = number;
		task.miniTaskNumber = mini;
		task.taskText = "Task " + number + " done";
		return task;
	}

	static Bonfire MakeBonfire(int spawnPoint)
	{
		Bonfire bonfire = Make<Bonfire>();
		bonfire.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		bonfire.fireObj = Child("Fire", bonfire.transform);
		bonfire.bonFireStartClip = new AudioClip("Kindle", 1f);
		bonfire.bonFireLoopClip = new AudioClip("Crackle", 3f);
		bonfire.miniMapGraphicPrefab = MapIcon();
		bonfire.miniMapIcon = new Sprite("Bonfire");
		bonfire.spawnPointNumber = spawnPoint;
		// Story 1, quest 3 for every bonfire, which both bonfire tests check.
		Objective(bonfire.gameObject, 1, 3);
		return bonfire;
	}

	static WiseObject MakeWise(params string[] messages)
	{
		WiseObject wise = Make<WiseObject>();
		wise.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		wise.messages = messages;
		wise.graphicPrefab = MapIcon();
		wise.icon = new Sprite("Wise");
		return wise;
	}

	/// <summary>
	/// The closed upgrades panel with a craft button for the green magic (blue book, red potion, red
	/// claw) and one for tattoo 2 (gold key, green chest), each beside its item UIs.
	/// </summary>
	static Button[] Upgrades(GameObject panel)
	{
		// Closed first so the buttons and items are all in place before the tests open the panel;
		// the array is magic then tattoo.
		panel.SetActive(false);
		CraftButton magic = Craft<CraftButton>(panel);
		magic.bookItem = Item<BookUIItem>(panel);
		magic.bookItem.type = BookType.kBlue;
		magic.potionItem = Item<PotionUIItem>(panel);
		magic.potionItem.type = PotionType.kRed;
		magic.otherMagicItem = Item<OtherMagicUIItem>(panel);
		magic.otherMagicItem.type = OtherMagicItemType.kClawRed;
		magic.magicItem = Item<MagicItemUI>(panel);
		magic.magicItem.type = MagicType.kGreen;
		TatooCraftButton tattoo = Craft<TatooCraftButton>(panel);
		tattoo.keyItem = Item<KeyItemUI>(panel);
		tattoo.keyItem.type = KeyType.kGold;
		tattoo.chestItem = Item<ChestItemUI>(panel);
		tattoo.chestItem.type = ChestType.kGreen;
		tattoo.tatooItem = Item<TatooItemUI>(panel);
		tattoo.tatooItem.tatooNum = 2;
		return new[] { magic.GetComponent<Button>(), tattoo.GetComponent<Button>() };
	}

	static T Craft<T>(GameObject panel) where T : Component
	{
		GameObject button = Child(typeof(T).Name, panel.transform);
		// The craft tests look up these two children by name to see which state the button shows.
		Child("active", button.transform);
		Child("deactive", button.transform);
		button.AddComponent<Button>();
		return button.AddComponent<T>();
	}

	static T Item<T>(GameObject panel) where T : Component
	{
		GameObject item = Child(typeof(T).Name, panel.transform);
		// Each item carries a Toggle, which the crafting test expects on after crafting.
		item.AddComponent<Toggle>();
		return item.AddComponent<T>();
	}

	/// <summary>
	/// Saves what the letters name: book, potion, other magic item, key, chest, magic and tattoo crafted.
	/// </summary>
	static void Unlock(string saved)
	{
		// Each letter is checked on its own, so order does not matter and other letters are
		// ignored.
		if (saved.Contains("b"))
		{
			Controller.UnlockBook(BookType.kBlue);
		}
		if (saved.Contains("p"))
		{
			Controller.UnlockPotion(PotionType.kRed);
		}
		if (saved.Contains("o"))
		{
			Controller.UnlockOtherMagicItem(OtherMagicItemType.kClawRed);
		}
		if (saved.Contains("k"))
		{
			Controller.UnlockKey(KeyType.kGold);
		}
		if (saved.Contains("c"))
		{
			Controller.UnlockChest(ChestType.kGreen);
		}
		if (saved.Contains("m"))
		{
			Controller.CraftMagic(MagicType.kGreen);
		}
		if (saved.Contains("t"))
		{
			Controller.CraftTatoo(2);
		}
	}
}
