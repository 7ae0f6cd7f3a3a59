/*
 * Fight tests build the gameplay scene with GamePlay and then play the engine's part by hand:
 * trigger and visibility messages are sent straight to enemies, frames advance through PlayerLoop,
 * and outcomes are read from enemy states and tags, UI text and the save through Controller.
 * Guards come from the scene's first ChestPlacer and wild creatures from the enemy generator's
 * list, which holds both kinds. Treasure builds each collectable kind with a MiniQuest for story
 * 9.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using State = Constants.EnemyState;

/// <summary>
/// Fights, wild creatures, ambushes, guarded rewards and treasures, and Enemy's states.
/// </summary>
public class FightTests : GameTest
{
	/// <summary>
	/// Looked up on each call, so after PlayerLoop.Reset and a new GamePlay it returns the new
	/// scene's guards; the tests index 0 and 1.
	/// </summary>
	static Enemy[] Guards()
	{
		return Object.FindObjectsOfType<ChestPlacer>()[0].enemies;
	}

	/// <summary>
	/// Only enemies without isColliderTriggerEnemy count; guards sit in the same list, as the
	/// Remove test shows.
	/// </summary>
	static List<Enemy> Wild(GameController game)
	{
		return game.enemyGenerator.enemies.FindAll(enemy => !enemy.isColliderTriggerEnemy);
	}

	/// <summary>
	/// The engine's trigger message from one of the player's trigger children.
	/// </summary>
	static void Send(Enemy enemy, string message, string trigger)
	{
		// FindChild searches direct children only; an unknown name gives null and the next line
		// throws NullReferenceException.
		Transform child = GameController.SharedController().player.transform.FindChild(trigger);
		enemy.gameObject.SendMessage(message, child.GetComponent<Collider>());
	}

	/// <summary>
	/// The player's attack reach stays on the enemy, as the engine reports it each frame.
	/// </summary>
	static void Stay(Enemy enemy, float seconds)
	{
		// Counts 0.02 seconds per step; the 0.001 margin keeps float drift from adding a step, so
		// 0.6 gives 30 steps, 0.46 gives 23 and 0.02 exactly one.
		for (float t = 0f; t < seconds - 0.001f; t += 0.02f)
		{
			Send(enemy, "OnTriggerStay", "AttackCheckCollider");
			PlayerLoop.Step();
		}
	}

	/// <summary>
	/// Every kind gets a trigger box and a MiniQuest for story 9, checked as quest 9, 0 after
	/// collection. Kinds other than the four in the switch, "Nymph" in the tests, fall through to a
	/// nymph with an Animator, a Renderer and a Potion to pick. Guards are wired only for Book,
	/// Item and Nymph.
	/// </summary>
	static MonoBehaviour Treasure(string kind, params Enemy[] guards)
	{
		GameObject obj = new GameObject(kind);
		obj.AddComponent<BoxCollider>().isTrigger = true;
		obj.AddComponent<MiniQuest>().storyNumber = 9;
		switch (kind)
		{
			case "Chest":
				Chest chest = obj.AddComponent<Chest>();
				chest.showAtStart = true;
				return chest;
			case "Gem":
				return obj.AddComponent<Gem>();
			case "Book":
				Book book = obj.AddComponent<Book>();
				book.enemies = guards;
				return book;
			case "Item":
				OtherMagicItem item = obj.AddComponent<OtherMagicItem>();
				item.guardingEnemies = guards;
				return item;
		}
		obj.AddComponent<Animator>();
		obj.AddComponent<Renderer>();
		Nymph nymph = obj.AddComponent<Nymph>();
		nymph.pickingObj = new GameObject("Potion");
		nymph.guardingEnemies = guards;
		return nymph;
	}

	/// <summary>
	/// The types match the collection texts the treasure theory expects; Item, which shows no text,
	/// is checked as the blue cauldron.
	/// </summary>
	static bool Unlocked(string kind)
	{
		return kind == "Chest" ? Controller.IsChestUnlocked(ChestType.kBlue)
			: kind == "Gem" ? Controller.IsGemUnlocked(GemType.kBlue)
			: kind == "Book" ? Controller.IsBookUnlocked(BookType.kBlack)
			: kind == "Item" ? Controller.IsOtherMagicItemUnlocked(OtherMagicItemType.kCauldronBlue)
			: Controller.IsPotionUnlocked(PotionType.kBlack);
	}

	//MARK: Jobs

	[Fact]
	public void ProvokedGuardBitesThePlayerAndTheAttackButtonKillsIt()
	{
		GameController game = GamePlay();
		Enemy guard = Guards()[1];
		guard.transform.position = new Vector3(0f, 0f, 2f);
		game.player.CameraRotationComplete();
		Send(guard, "OnTriggerEnter", "EnemyGeneratorTrigger");
		// 30 steps in reach give one bite, since the bite test puts the second about half a second
		// after the first, so energy reads 95.
		Stay(guard, 0.6f);
		Assert.Equal(95, game.uiController.energyBar.ValueCurrent);
		// Four presses kill the guard; the kill scores 60, saves 60 currency and refills the
		// energy bar.
		for (int i = 0; i < 4; i++)
		{
			game.uiController.attackButton.onClick.Invoke();
		}
		Assert.Equal(State.kEnemyDead, guard.State);
		Assert.Equal("EatEnemy", guard.tag);
		Assert.Equal("60", game.uiController.scoreText.text);
		Assert.Equal("60", game.uiController.currencyText.text);
		Assert.Equal(60, Controller.GetCurrency());
		Assert.Equal(100, game.uiController.energyBar.ValueCurrent);
	}

	[Fact]
	public void GeneratorKeepsTwoWildWolvesGroundedAndReusesOneThatDiedOutOfView()
	{
		GameController game = GamePlay();
		// Added to the prefab, so every copy the generator makes carries a Renderer.
		game.enemyGenerator.enemyPrefabs[0].gameObject.AddComponent<Renderer>();
		PlayerLoop.Run(3.5f);
		List<Enemy> wolves = Wild(game);
		Assert.Equal(2, wolves.Count);
		foreach (Enemy wolf in wolves)
		{
			Assert.Equal(State.kEnemyIdle, wolf.State);
			Assert.Equal(0f, wolf.transform.position.y, 3);
			Assert.Equal(60f, Vector3.Distance(wolf.transform.position, game.player.transform.position), 3);
		}
		// A dead wolf reported off screen leaves the list at once; a second later the same object
		// is back, idle, with its energy bar at 80.
		wolves[0].ApplyDamage(80);
		wolves[0].gameObject.SendMessage("OnBecameInvisible");
		Assert.Single(Wild(game));
		PlayerLoop.Run(1f);
		Assert.Contains(wolves[0], Wild(game));
		Assert.Equal(State.kEnemyIdle, wolves[0].State);
		Assert.Equal(80, wolves[0].energyBar.ValueCurrent);

		// Left far behind, a live wolf comes back beside the player; a corpse stays edible.
		wolves[1].ApplyDamage(80);
		game.player.transform.position = new Vector3(400f, 0f, 0f);
		PlayerLoop.Run(3f);
		Assert.Equal(State.kEnemyIdle, wolves[0].State);
		Assert.Equal(60f, Vector3.Distance(wolves[0].transform.position, game.player.transform.position), 3);
		Assert.Equal("EatEnemy", wolves[1].tag);
	}

	[Fact]
	public void AmbushComesFromBehindThenRunsAwayAndLeaves()
	{
		GameController game = GamePlay();
		AmbushController ambush = Make<AmbushController>();
		ambush.ambushEnemyPrefabs = game.enemyGenerator.enemyPrefabs;
		// Ranges of hundredths of a second bring the ambush within the first frames; the 1-second
		// run-away delay is what the check 1.1 seconds after arrival rests on.
		ambush.ambushStartingTimeRange = 0.01f;
		ambush.ambushEndingTimeRange = 0.02f;
		ambush.runAwayDelayInSeconds = 1f;
		AmbushEnemy[] arrived;
		do
		{
			PlayerLoop.Step();
			arrived = Object.FindObjectsOfType<AmbushEnemy>();
		}
		while (arrived.Length == 0 && Time.time < 2f);
		Enemy enemy = arrived[0].GetComponent<Enemy>();
		Assert.Equal("Ambush Attack", game.uiController.achNotificationText.text);
		Assert.Equal(new Vector3(-15f, 0f, -30f), enemy.transform.position);
		PlayerLoop.Run(1.1f);
		Assert.Equal(State.kEnemyRunAway, enemy.State);
		PlayerLoop.Run(0.5f);
		// Uses == rather than Assert.Null, so UnityEngine.Object's equality counts the destroyed
		// enemy as null, 1.6 seconds after arrival.
		Assert.True(enemy == null);
	}

	[Fact]
	public void KillingEveryGuardShowsTheChestAndTheGemAndFreesTheCaptive()
	{
		GameController game = GamePlay();
		Enemy[] guards = Guards();
		GemPlacer gemPlacer = Make<GemPlacer>();
		// The gem placer and the rescue area share the chest's guard array, so the same two deaths
		// drive all three.
		gemPlacer.enemies = guards;
		gemPlacer.gem = Make<Gem>();
		RescueArea rescue = Make<RescueArea>();
		rescue.enemies = guards;
		rescue.shield = new GameObject("Shield");
		rescue.memberToRescue = Make<FamilyMember>();
		// The captive starts with its component, collider and FamilyInteraction off and a
		// kinematic body; freeing it turns each of these around.
		rescue.memberToRescue.enabled = false;
		rescue.memberToRescue.gameObject.AddComponent<BoxCollider>().enabled = false;
		rescue.memberToRescue.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		rescue.memberToRescue.gameObject.AddComponent<FamilyInteraction>().enabled = false;
		PlayerLoop.Step();
		Chest chest = Object.FindObjectsOfType<ChestPlacer>()[0].chest;
		guards[0].ApplyDamage(80);
		Assert.False(chest.gameObject.activeSelf || gemPlacer.gem.gameObject.activeSelf || !rescue.shield.activeSelf);
		guards[1].ApplyDamage(80);
		Assert.True(chest.gameObject.activeSelf && gemPlacer.gem.gameObject.activeSelf && !rescue.shield.activeSelf);
		Assert.True(rescue.memberToRescue.enabled && rescue.memberToRescue.GetComponent<BoxCollider>().enabled);
		Assert.False(rescue.memberToRescue.GetComponent<Rigidbody>().isKinematic);
		Assert.True(rescue.memberToRescue.GetComponent<FamilyInteraction>().enabled);
	}

	[Theory]
	[InlineData("Chest", "Blue Chest Collected!")]
	[InlineData("Gem", "Blue Gem Collected!")]
	[InlineData("Book", "Black Book Collected!")]
	[InlineData("Item", "")]
	[InlineData("Nymph", "Black Potion Collected!")]
	public void TouchedTreasureIsSavedAndLeavesAfterItsCutScene(string kind, string text)
	{
		GameController game = GamePlay();
		SoundManager sounds = game.soundManager;
		// One 3-second clip for every find sound keeps a started source playing through the
		// asserts; a nymph plays two sources, the other kinds one.
		sounds.chestClip = sounds.gemFoundClip = sounds.bookClip = sounds.otherMagicItemClip = sounds.potionClip = sounds.nymphClip = new AudioClip("Found", 3f);
		MonoBehaviour treasure = Treasure(kind);
		PlayerLoop.Run(0.4f);
		PlayerTouches(treasure);
		Assert.Equal(text, game.uiController.achNotificationText.text);
		Assert.Equal(kind == "Nymph" ? 2 : 1, System.Array.FindAll(sounds.GetComponents<AudioSource>(), source => source.isPlaying).Length);
		Assert.True(game.cutSceneCamera.gameObject.activeSelf);
		PlayerLoop.Run(2.1f);
		Assert.True(treasure == null);
		Assert.False(game.cutSceneCamera.gameObject.activeSelf);
		Assert.True(Unlocked(kind));
		Assert.True(Controller.IsQuestComplete(9, 0));
	}

	//MARK: Rules

	[Theory]
	[InlineData("Chest")]
	[InlineData("Book")]
	[InlineData("Item")]
	[InlineData("Nymph")]
	public void TreasureCollectedInAnEarlierGameLeavesAtLoadWithItsGuards(string kind)
	{
		GamePlay();
		MonoBehaviour collected = Treasure(kind);
		PlayerLoop.Run(0.4f);
		PlayerTouches(collected);
		PlayerLoop.Run(2.1f);
		// Reset ends the scene but the save survives, so the second GamePlay starts with this kind
		// already collected; Gem is not in this theory because its treasure takes no guards.
		PlayerLoop.Reset();
		GamePlay();
		Enemy guard = Guards()[0];
		MonoBehaviour treasure = Treasure(kind, guard);
		PlayerLoop.Run(0.4f);
		Assert.True(treasure == null);
		Assert.True(guard == null || !guard.gameObject.activeSelf);
	}

	[Fact]
	public void NymphLeavesViewOnlyOnceItFlies()
	{
		GameController game = GamePlay();
		MonoBehaviour nymph = Treasure("Nymph");
		PlayerLoop.Run(0.4f);
		PlayerTouches(nymph);
		// Going off screen counts only after BlowPetalsComplete: the first report leaves the
		// nymph, and the second, after half a second of flight to a height of 7 to 8, destroys it
		// and ends the cut scene.
		nymph.gameObject.SendMessage("OnBecameInvisible");
		PlayerLoop.Step();
		Assert.True(nymph != null);
		nymph.gameObject.SendMessage("BlowPetalsComplete");
		PlayerLoop.Run(0.5f);
		Assert.InRange(nymph.transform.position.y, 7f, 8f);
		nymph.gameObject.SendMessage("OnBecameInvisible");
		PlayerLoop.Step();
		Assert.True(nymph == null);
		Assert.False(game.cutSceneCamera.gameObject.activeSelf);
	}

	[Fact]
	public void EnemyIsProvokedOnlyFromIdleUnlessForced()
	{
		GameController game = GamePlay();
		Enemy[] guards = Guards();
		// With this flag false, the generator trigger leaves the guard idle.
		guards[0].canColliderTriggerEnemyBeAttacked = false;
		Send(guards[0], "OnTriggerEnter", "EnemyGeneratorTrigger");
		Assert.Equal(State.kEnemyIdle, guards[0].State);
		Send(guards[1], "OnTriggerEnter", "EnemyGeneratorTrigger");
		Assert.Equal(State.kEnemyRunning, guards[1].State);
		Assert.True(game.uiController.callButton.gameObject.activeSelf);
		// One reach step makes the runner attack; a second enter then changes nothing, because
		// only an idle enemy is provoked.
		Stay(guards[1], 0.02f);
		Send(guards[1], "OnTriggerEnter", "EnemyGeneratorTrigger");
		Assert.Equal(State.kEnemyAttacking, guards[1].State);
		Send(guards[1], "OnTriggerExit", "AttackCheckCollider");
		Assert.Equal(State.kEnemyRunning, guards[1].State);
		Stay(guards[1], 0.02f);
		guards[1].ApplyDamage(80);
		PlayerLoop.Run(1f);
		Assert.Equal(State.kEnemyDead, guards[1].State);
		Assert.False(game.uiController.callButton.gameObject.activeSelf);
	}

	[Fact]
	public void BitesLandEveryHalfClipUntilThePlayerLeavesReach()
	{
		GameController game = GamePlay();
		Enemy guard = Guards()[0];
		Send(guard, "OnTriggerEnter", "EnemyGeneratorTrigger");
		// 23 steps (0.46 s) bite nothing; three more (0.52 s) land the first 5-point bite, and 25
		// more land the second, about half a second apart.
		Stay(guard, 0.46f);
		Assert.Equal(100, game.player.health);
		Stay(guard, 0.06f);
		Assert.Equal(95, game.player.health);
		Stay(guard, 0.5f);
		Assert.Equal(90, game.player.health);
		Send(guard, "OnTriggerExit", "AttackCheckCollider");
		PlayerLoop.Run(1f);
		Assert.Equal(90, game.player.health);
	}

	[Theory]
	[InlineData(55, "green")]
	[InlineData(56, "yellow")]
	[InlineData(71, "yellow")]
	[InlineData(72, "red")]
	public void HealthBarTurnsYellowAtThirtyAndRedAtTenPercent(int damage, string colour)
	{
		GamePlay();
		Enemy guard = Guards()[0];
		// The boundaries fit a full health of 80: 56 damage leaves 24, which is 30 percent, and 72
		// leaves 8, which is 10 percent, while one point less damage keeps the lighter colour.
		guard.ApplyDamage(damage);
		Color expected = colour == "red" ? Color.red : colour == "yellow" ? Color.yellow : Color.green;
		Assert.Equal(expected, guard.energyBar.GetComponent<EnergyBarToolkit.FilledRendererUGUI>().spriteBarColor);
	}

	[Fact]
	public void OnlyDeadEnemiesLeaveTheCountAndOnlyWildOnesAreReused()
	{
		GameController game = GamePlay();
		Enemy guard = Guards()[0];
		// Remove refuses a live guard and keeps it listed; once the guard is dead, Remove returns
		// true and drops it.
		Assert.False(guard.Remove());
		Assert.Contains(guard, game.enemyGenerator.enemies);
		guard.ApplyDamage(80);
		Assert.True(guard.Remove());
		Assert.DoesNotContain(guard, game.enemyGenerator.enemies);
		// Three seconds on, two wild creatures exist and the guard is still dead, so guards are
		// not reused.
		PlayerLoop.Run(3f);
		Assert.Equal(2, Wild(game).Count);
		Assert.Equal(State.kEnemyDead, guard.State);
	}

	[Fact]
	public void IdleWildCreaturesWanderUntilProvokedAndThoseThatCantBeReusedAreDestroyed()
	{
		GameController game = GamePlay();
		// Gives each wild copy the idle wandering checked below.
		game.enemyGenerator.enemyPrefabs[0].gameObject.AddComponent<PhysicalIdleMovement>();
		PlayerLoop.Run(1.1f);
		Enemy wolf = Wild(game)[0];
		Vector3 start = wolf.transform.position;
		PlayerLoop.Run(2f);
		Assert.True(Vector3.Distance(start, wolf.transform.position) > 1f);
		// Provoked, reached once and then left, the wolf goes back to idle and stands still.
		Send(wolf, "OnTriggerEnter", "EnemyGeneratorTrigger");
		Stay(wolf, 0.02f);
		Send(wolf, "OnTriggerExit", "EnemyGeneratorTrigger");
		start = wolf.transform.position;
		PlayerLoop.Run(2f);
		Assert.Equal(State.kEnemyIdle, wolf.State);
		Assert.Equal(start, wolf.transform.position);

		// In a corner of the ground most new creatures find no ground below them. Beside those in
		// play, only the prefab and the one rejected last are left.
		game.enemyGenerator.maxEnemies = 10;
		game.player.transform.position = new Vector3(495f, 0f, 495f);
		PlayerLoop.Run(20f);
		// FindObjectsOfType(true) also counts inactive copies.
		Assert.True(System.Array.FindAll(Object.FindObjectsOfType<Enemy>(true), enemy => !enemy.isColliderTriggerEnemy).Length <= game.enemyGenerator.maxEnemies + 2);
	}

	[Fact]
	public void RunningAwayStopsTheBitesAndHeadsOffButNotForTheDead()
	{
		GameController game = GamePlay();
		Enemy[] guards = Guards();
		Send(guards[0], "OnTriggerEnter", "EnemyGeneratorTrigger");
		Stay(guards[0], 0.1f);
		float distance = Vector3.Distance(guards[0].transform.position, game.player.transform.position);
		// The baseline is taken close in: after RunAway, a second of reach messages bites nothing
		// and the guard ends more than a unit further off.
		guards[0].RunAway();
		Stay(guards[0], 1f);
		Assert.Equal(State.kEnemyRunAway, guards[0].State);
		Assert.Equal(100, game.player.health);
		Assert.True(Vector3.Distance(guards[0].transform.position, game.player.transform.position) > distance + 1f);
		guards[1].ApplyDamage(80);
		guards[1].RunAway();
		Assert.Equal(State.kEnemyDead, guards[1].State);
	}
}
