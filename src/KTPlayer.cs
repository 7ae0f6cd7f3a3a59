/*
 * Keeps the player's health and state and reacts to what its triggers meet. OnTriggerEnter offers
 * a corpse tagged EatEnemy for eating. Otherwise, through Touched, it calls the matching method on
 * every pickup, bonfire, wise object and cave found on the collider or its parent. Eating runs
 * through shared fields: PrepareToEat or PrepareEatEnemy choose one target, and PickUpFood turns
 * the chosen corpse into heldFood. Eat then finishes through EatComplete, or DropFood lets go;
 * both hide the eat button. Attack and the call-button checks read the enemy list from
 * GameController.SharedController().
 */
using UnityEngine;

/// <summary>
/// The player on the object tagged "Player": health, attacking the nearest enemy, eating a mushroom
/// or a corpse (held or not), touching the treasures, bonfires and wise objects it meets and
/// turning on the fog of the caves it enters.
/// </summary>
public class KTPlayer : MonoBehaviour
{
	public int health = 100;
	public int maxHealth = 100;
	public int attackDamage = 20;
	public float attackReach = 5f;

	/// <summary>
	/// Only Die sets this, so once the player is dead CanTakeDamage stays false.
	/// </summary>
	private Constants.PlayerState state;
	/// <summary>
	/// True from JumpAndPlay until StopJumpAndPlay; damage is ignored meanwhile.
	/// </summary>
	private bool isPlaying;
	private Enemy attacker;
	private Enemy enemyToEat;
	private Mushroom mushroomToEat;
	private Food heldFood;
	private Animator myAnimator;

	#region "Unity Functions"

	void Awake()
	{
		myAnimator = GetComponentInChildren<Animator>();
	}

	void OnTriggerEnter(Collider other)
	{
		// The early return skips every other check, and the bool from PrepareEatEnemy is ignored.
		if (other.CompareTag("EatEnemy"))
		{
			PrepareEatEnemy(other.GetComponent<Enemy>());
			return;
		}

		Chest chest = Touched<Chest>(other);
		if (chest) chest.PickUp();
		Gem gem = Touched<Gem>(other);
		if (gem) gem.PickUp();
		Book book = Touched<Book>(other);
		if (book) book.PickUp();
		OtherMagicItem item = Touched<OtherMagicItem>(other);
		if (item) item.PickUp();
		Nymph nymph = Touched<Nymph>(other);
		if (nymph) nymph.PickUp();
		Bonfire bonfire = Touched<Bonfire>(other);
		if (bonfire) bonfire.TouchBoneFire();
		WiseObject wise = Touched<WiseObject>(other);
		if (wise) wise.PresentTip();
		CaveArea cave = Touched<CaveArea>(other);
		if (cave) cave.EnableFogEffect(true);
	}

	void OnTriggerExit(Collider other)
	{
		CaveArea cave = Touched<CaveArea>(other);
		if (cave) cave.EnableFogEffect(false);
	}

	#endregion

	#region Misc Functions

	// The touched object's own component, or its parent's when the collider sits on a child.
	T Touched<T>(Collider other) where T : Component
	{
		T comp = other.GetComponent<T>();
		// Looks just one level up, so a collider deeper below the component is not matched.
		if (comp == null && other.transform.parent != null)
		{
			comp = other.transform.parent.GetComponent<T>();
		}
		return comp;
	}

	bool IsAnyEnemyProvoked()
	{
		foreach (Enemy enemy in GameController.SharedController().enemyGenerator.enemies)
		{
			if (enemy && enemy.IsProvoked())
			{
				return true;
			}
		}
		return false;
	}

	#endregion

	#region Public Functions

	public bool CanTakeDamage()
	{
		return state != Constants.PlayerState.kPlayerDead && !isPlaying;
	}

	public void TakeDamage()
	{
		if (CanTakeDamage())
		{
			myAnimator.SetTrigger("TakeDamage");
		}
	}

	public void MakeLookAt(Enemy enemy)
	{
		attacker = enemy;
		Vector3 target = attacker.transform.position;
		// Keeps the player's own height so it turns only about the vertical axis, never tilting
		// toward the enemy.
		transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
	}

	public void StopLookAt(Enemy enemy)
	{
		if (attacker == enemy)
		{
			attacker = null;
		}
	}

	public void Die()
	{
		state = Constants.PlayerState.kPlayerDead;
		myAnimator.SetTrigger("Dead");
		// This also blocks Attack; CameraRotationComplete is what sets it true again.
		GameController.SharedController().CanInteract = false;
		Camera.main.GetComponent<KTCamera>().RotateEndCamera();
	}

	/// <summary>
	/// The nearest live enemy in play within attackReach takes attackDamage.
	/// </summary>
	public void Attack()
	{
		if (!GameController.SharedController().CanInteract)
		{
			return;
		}

		myAnimator.SetTrigger("Attack");

		Enemy target = null;
		// Starting at attackReach excludes anything farther, and with <= a tie goes to the later
		// enemy. For example, with reach 5, enemies at 3 and 4.5 give the one at 3. A single enemy
		// at 6 gives no target, though the Attack trigger still fires.
		float nearest = attackReach;
		foreach (Enemy enemy in GameController.SharedController().enemyGenerator.enemies)
		{
			if (enemy && enemy.gameObject.activeInHierarchy && enemy.State != Constants.EnemyState.kEnemyDead)
			{
				float distance = Vector3.Distance(transform.position, enemy.transform.position);
				if (distance <= nearest)
				{
					nearest = distance;
					target = enemy;
				}
			}
		}

		if (target != null)
		{
			target.ApplyDamage(attackDamage);
		}
	}

	public void CheckForEnablingCallButton()
	{
		GameController.SharedController().uiController.EnableCallButton(IsAnyEnemyProvoked());
	}

	public void CheckForNearbyEnemies()
	{
		if (!IsAnyEnemyProvoked())
		{
			attacker = null;
			GameController.SharedController().uiController.EnableCallButton(false);
		}
	}

	public void PrepareToEat(Mushroom mushroom)
	{
		if (heldFood == null)
		{
			// Clearing enemyToEat makes Eat pick the mushroom; with food in hand the offer is
			// ignored.
			mushroomToEat = mushroom;
			enemyToEat = null;
			GameController.SharedController().uiController.ShowEatButton(true);
		}
	}

	/// <summary>
	/// False while food is held or a mushroom is ready to eat; otherwise this corpse is the one to eat.
	/// </summary>
	public bool PrepareEatEnemy(Enemy enemy)
	{
		if (heldFood != null || mushroomToEat != null)
		{
			return false;
		}

		enemyToEat = enemy;
		GameController.SharedController().uiController.ShowEatButton(true);
		return true;
	}

	public void EatComplete(bool eaten, Enemy enemy, Mushroom mushroom)
	{
		// Each target is cleared only if it is the one being completed, so a late call about
		// another mushroom or corpse keeps the current choice.
		if (mushroom != null && mushroom == mushroomToEat)
		{
			mushroomToEat = null;
		}

		if (enemy != null && enemy == enemyToEat)
		{
			enemyToEat = null;
			// heldFood goes with enemyToEat, since PickUpFood took it from that corpse.
			heldFood = null;
		}

		if (eaten)
		{
			if (enemy != null)
			{
				enemy.CheckForEatQuestCompletion();
				enemy.GetComponent<Food>().RemoveMapItem();
				enemy.Remove(true);
			}
			GameController.SharedController().uiController.ShowEatButton(false);
		}
	}

	public void Eat()
	{
		// A corpse wins over a mushroom, though the two are kept exclusive: PrepareToEat clears
		// enemyToEat, and PrepareEatEnemy refuses while a mushroom waits.
		if (enemyToEat != null)
		{
			EatComplete(true, enemyToEat, null);
		}
		else if (mushroomToEat != null)
		{
			Mushroom mushroom = mushroomToEat;
			mushroom.Eat();
			EatComplete(true, null, mushroom);
		}
	}

	public void PickUpFood()
	{
		if (enemyToEat != null && heldFood == null)
		{
			heldFood = enemyToEat.GetComponent<Food>();
			heldFood.Pick();
			heldFood.transform.parent = transform;
		}
	}

	public void DropFood()
	{
		if (heldFood != null)
		{
			heldFood.transform.parent = null;
			heldFood.Drop();
			heldFood = null;
			// After a drop, the corpse must be touched again before it can be eaten.
			enemyToEat = null;
			GameController.SharedController().uiController.ShowEatButton(false);
		}
	}

	public void JumpAndPlay()
	{
		isPlaying = true;
		myAnimator.SetTrigger("JumpAndPlay");
	}

	public void StopJumpAndPlay()
	{
		isPlaying = false;
		myAnimator.SetTrigger("Idle");
	}

	public void CameraRotationComplete()
	{
		GameController.SharedController().CanInteract = true;
	}

	#endregion

	#region Properties

	public Constants.PlayerState State
	{
		get { return state; }
	}

	#endregion
}
