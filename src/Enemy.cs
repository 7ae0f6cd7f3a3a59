/*
 * Drives one creature as a state machine over Constants.EnemyState. Reset restores health, physics
 * and audio, Init snaps it to the ground, shows its mini-map icon and energy bar and parks it
 * idle, and Provoked sends it running toward the player or a FamilyMember mate. FixedUpdate steers
 * and sets the rigidbody velocity by state, Update eases a flying model's height and tilts the
 * body to the slope, and trigger callbacks start or end attacks, which repeat DecreasePlayerHealth
 * on a timer. ApplyDamage lowers health and recolours the bar. At zero, Die freezes the body,
 * moves it to the dead layer, marks it as food and notifies quests, bosses and onDeath listeners,
 * and Remove reports it to the GameController.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
	/// <summary>
	/// Current behaviour state. Every per-frame method and most public calls branch on it, and only
	/// Reset, Init, Provoked, CheckForAttack, CheckInFront, DoPhysics, BecomeSafe, RunAway,
	/// OnCollisionExit and Die assign it.
	/// </summary>
	private Constants.EnemyState state;
	
	public int maxHealth = 80;
	public int rewardValue = 60;
	/// <summary>
	/// Raised only when Die runs with sound on, which happens after a killing hit in ApplyDamage or
	/// for an enemy dead at start. Silent deaths from the boundary, distance removal, quests or a
	/// failed Init do not raise it.
	/// </summary>
	public System.Action<Enemy> onDeath;
	
	public GameObject model;
	/// <summary>
	/// End point of the forward line cast in CheckInFront. Reset moves it to the same height as the
	/// cast's start point, so the line runs level.
	/// </summary>
	public Transform lineCastEnd;
	public Constants.EnemyType type;
	public Constants.ExtraType extra;
	public EnergyBar energyBar;
	public GameObject bloodEffect;
	public GameObject dieEffect;
	public LayerMask linecastTargetLayer;
	
	public bool canAttack;
	public bool isSmall;
	/// <summary>
	/// Marks an enemy placed in the scene, which sets itself up in Start and is not snapped to the
	/// ground by Init. Other enemies depend on outside calls to Reset and Init and are removed when
	/// far from the player.
	/// </summary>
	public bool isColliderTriggerEnemy;
	public bool canColliderTriggerEnemyBeAttacked;
	public bool canFly;
	public bool canDrown;
	/// <summary>
	/// A water-only enemy turns around when it leaves water. Init removes it if it stands on
	/// terrain, and on death it is handed to the player or pushed upward.
	/// </summary>
	public bool onWaterOnly;
	public bool attackInAir;
	public bool canChangeModelPosOnAttack;
	/// <summary>
	/// Makes Start kill the enemy with Die(true) at once. The death sound, energy refill and kill
	/// quest are skipped, and CheckForEatQuestCompletion completes its quest only in this case.
	/// </summary>
	public bool isDeadAtStart;
	
	public int damageValue;
	public int speed;
	public int instructionNumber;
	/// <summary>
	/// Scales the upward offset of small enemies. For example, a collider half-height of 0.4 with a
	/// multiplier of 2 puts the cast at centre + 0.4, while a large enemy with the same collider
	/// uses centre - 0.2.
	/// </summary>
	public int smallColliderMultiplier = 1;
	
	/// <summary>
	/// These are local heights for a flying enemy's model: flying while chasing, half of that while
	/// attacking in the air, normal on the ground, and the death height after dying. Update eases
	/// toward whichever is chosen.
	/// </summary>
	public float flyingModelYPos = 1f;
	public float normalModelYPos;
	public float deathModelYPos;
	
	public GameObject graphicPrefab;
	public Sprite icon;
	public AudioClip attackClip;
	public AudioClip deathClip;
	public AudioClip attackBeginClip;
	
	private int health;
	private bool isSafe;
	/// <summary>
	/// Set by Stop and cleared only by Reset. While it is set, a running enemy brakes in place and
	/// loops its attack or idle animation, and DecreasePlayerHealth no longer re-provokes it.
	/// </summary>
	private bool shouldStop;
	private bool isOnWater;
	/// <summary>
	/// Limits the boss achievement message to once per instance. Reset does not clear it.
	/// </summary>
	private bool hasShownBossNotification;
	/// <summary>
	/// Set by Remove(true). Reset then deactivates an enemy that is not a scene enemy, so it stays
	/// hidden.
	/// </summary>
	private bool isEaten;
	/// <summary>
	/// Limits the attack-begin clip to once per provocation. Reset, Init and BecomeSafe clear it.
	/// </summary>
	private bool isBeginAttackSoundPlayed;
	
	private Rigidbody myRigidbody;
	private Transform myTransform;
	private Transform playerTransform;
	
	private Vector3 targetDir;
	/// <summary>
	/// Heading a water-only enemy turns to after leaving water. The default of minus one on each
	/// axis is replaced before the forced-turn state ever reads it.
	/// </summary>
	private Vector3 targetForcedDir = Vector3.one * -1;
	/// <summary>
	/// Local height that Update lerps a flying model toward. Only SetFlyingModelPos and
	/// SetGroundedModelPos set it.
	/// </summary>
	private float targetModelYPos;
	
	private Renderer enemyRenderer;
	/// <summary>
	/// When Init sets it, the enemy chases, attacks and faces this family member instead of the
	/// player, and the player look-at calls and distance removal are skipped.
	/// </summary>
	private FamilyMember playerMate;
	private Animator myAnimator;
	private bl_MiniMapItem mapItem;
	
	/// <summary>
	/// Names resolved with LayerMask.NameToLayer. Die moves the object to the dead layer, and Reset
	/// and Init move it back.
	/// </summary>
	public string deadEnemyLayerName = "EnemyDead";
	public string originalEnemyLayerName = "Enemy";
	private AudioSource deathSource;
	private AudioSource attackSource;
	
	public RagdollSwitcher ragdollSwitcher;
	public bool enableRagdoll;
	/// <summary>
	/// Fraction of the current animator state length to wait after the Dead trigger before
	/// EnableRagdoll runs. For example, a 2-second state with 0.5 switches after 1 second.
	/// </summary>
	public float ragdollEnableDelayMultiplier = 1f;
	
	#region "Unity Functions"

	/// <summary>
	/// Only scene enemies set themselves up here and register with the enemy generator. Reset must
	/// come before Init, because Init and Die use the rigidbody, transform and animator references
	/// that Reset caches.
	/// </summary>
	void Start()
	{
		if (isColliderTriggerEnemy)
		{
			Reset();
			Init();
			
			GameController.SharedController().enemyGenerator.AddEnemy(this);
			
			// A quest already complete at start reports through this event, which removes the
			// enemy before play begins.
			if (GetComponent<MiniQuest>())
			{
				GetComponent<MiniQuest>().onMiniQuestCompleteAtStart += OnMiniQuestCompleteAtStart;
			}
			
			if (isDeadAtStart)
			{
				Die(true);
			}
		}
	}

	/// <summary>
	/// Scene enemies drop their mini-map icon when disabled, because each Init adds a new one.
	/// </summary>
	void OnDisable()
	{
		if (isColliderTriggerEnemy)
		{
			HideMiniMapItem();
		}
	}
	
	void OnDestroy()
	{
		CancelInvoke();
	}

	void OnCollisionEnter(Collision other)
	{
		// Touching the level boundary kills and removes the enemy silently, without marking it
		// eaten.
		if (other.gameObject.CompareTag ("BoundaryCollider"))
		{
			Die(false);
			Remove(false);
		}
		else if (other.gameObject.CompareTag ("Water"))
		{
			// isOnWater decides between the swim and run animations, and whether a drowning death
			// keeps vertical motion free.
			isOnWater = true;
			if (myAnimator.ContainsParam("Swim") && state == Constants.EnemyState.kEnemyRunning)
			{
				if (!myAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Swim"))
				{
					myAnimator.SetTrigger ("Swim");
				}
			}
			// Once dead, a flying enemy that touches water or terrain has all rigidbody motion
			// frozen.
			if (canFly && state == Constants.EnemyState.kEnemyDead)
			{
				FreezeAllConstraints();
			}
		}
		else if (canFly && other.gameObject.CompareTag("Terrain") && state == Constants.EnemyState.kEnemyDead)
		{
			FreezeAllConstraints();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Entering the generator trigger provokes an idle enemy, unless the player is dead or the
		// enemy is a mate extra. In that same case the enemy is marked unsafe even when it could
		// not be provoked.
		if (other.gameObject.CompareTag ("EnemyGeneratorTrigger"))
		{
			KTPlayer player = GameController.SharedController().player;
			if (player.State != Constants.PlayerState.kPlayerDead && extra != Constants.ExtraType.kExtraMate)
			{
				if (CanProvoke())
				{
					Provoked();
					GameController.SharedController().player.CheckForEnablingCallButton();
				}
				IsSafe = false;
			}
		}
	}
	
	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.CompareTag ("Water"))
		{
			// A water-only enemy reverses its heading when it leaves water. The state guard stops
			// a second exit during the turn from flipping the target back.
			if (onWaterOnly && state != Constants.EnemyState.kEnemeyChangingForcedDirection)
			{
				targetForcedDir = myTransform.forward * -1f;
				state = Constants.EnemyState.kEnemeyChangingForcedDirection;
			}
			
			isOnWater = false;
			// Only a running enemy whose animator has a Swim parameter switches back to Run. A
			// water-only enemy has just entered the forced turn, so it skips this switch.
			if (myAnimator.ContainsParam("Swim") && state == Constants.EnemyState.kEnemyRunning)
			{
				if (!myAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Run"))
				{
					myAnimator.SetTrigger ("Run");
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag ("EnemyGeneratorTrigger"))
		{
			// Leaving the generator trigger calms a spawned enemy. A scene enemy keeps its state
			// and only releases the player's look-at.
			if (!isColliderTriggerEnemy)
			{
				BecomeSafe();
			}
			else
			{
				StopLooking();
			}
		}
		else if (other.CompareTag ("AttackCheckCollider"))
		{
			// The target leaving attack range stops the damage timer, and an attacking enemy goes
			// back to running.
			EndAttack();
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		// Runs every physics step while the attack collider overlaps. CheckForAttack starts the
		// attack only once, but turns the enemy toward its target on each call.
		if (state == Constants.EnemyState.kEnemyAttacking || state == Constants.EnemyState.kEnemyRunning)
		{
			if (canAttack && other.CompareTag ("AttackCheckCollider"))
			{
				CheckForAttack();
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Flying models ease toward targetModelYPos at twice the frame time. For example, at 60
		// fps each frame closes about 3% of the remaining gap.
		if (state == Constants.EnemyState.kEnemyRunning || state == Constants.EnemyState.kEnemyChangingDirection ||
			state == Constants.EnemyState.kEnemyAttacking || state == Constants.EnemyState.kEnemyRunAway)
		{
			if (canFly && model != null)
			{
				model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, 
				new Vector3(model.transform.localPosition.x, targetModelYPos, model.transform.localPosition.z), 
				Time.deltaTime * 2f);
			}
			
			// Prevent FSM from running through here when called by Player on Level Start
			if (state != Constants.EnemyState.kEnemyAttacking && GameController.SharedController().CanInteract)
			{
				RotateOnSlope();
			}
		}
		else if (state == Constants.EnemyState.kEnemyDead && canFly)
		{
			if (model != null)
			{
				model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, 
				new Vector3(model.transform.localPosition.x, targetModelYPos, model.transform.localPosition.z), 
				Time.deltaTime * 2f);
			}
		}
	}
	
	void FixedUpdate()
	{
		DoPhysics();
	}
	
	#endregion
	
	#region Misc Functions
	
	/// <summary>
	/// Unsubscribes first so the handler runs only once. A quest flagged for checking at start
	/// kills the enemy silently and deactivates it, without calling Remove.
	/// </summary>
	void OnMiniQuestCompleteAtStart(MiniQuest quest)
	{
		quest.onMiniQuestCompleteAtStart -= OnMiniQuestCompleteAtStart;
		if (quest.checkCompletionAtStart)
		{
			Die(false);
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// halfFlying halves the flying height. For example, a flyingModelYPos of 1 gives 0.5 during an
	/// air attack. Non-flying enemies, or a missing model, leave the target unchanged.
	/// </summary>
	void SetFlyingModelPos(bool halfFlying = false)
	{
		if (canFly && model != null)
		{
			if (halfFlying)
			{
				targetModelYPos = (flyingModelYPos / 2f);
			}
			else
			{
				targetModelYPos = flyingModelYPos;
			}
		}
	}
	
	/// <summary>
	/// Picks the death or normal ground height for a flying model. It has no effect on other
	/// enemies.
	/// </summary>
	void SetGroundedModelPos(bool isDeath = false)
	{
		if (canFly && model != null)
		{
			if (isDeath)
			{
				targetModelYPos = deathModelYPos;
			}
			else
			{
				targetModelYPos = normalModelYPos;
			}
		}
	}
	
	/// <summary>
	/// The first call of an attack switches to the attacking state, triggers the animation, sets
	/// the model height and starts DecreasePlayerHealth at half the current animator state length.
	/// For example, a 1.2-second state hits at 0.6 s and then every 0.6 s. Every call then turns
	/// the enemy partly toward the player or mate on the horizontal plane.
	/// </summary>
	void CheckForAttack()
	{
		if (state != Constants.EnemyState.kEnemyAttacking && state != Constants.EnemyState.kEnemyDead && 
			state != Constants.EnemyState.kEnemyEaten)
		{
			state = Constants.EnemyState.kEnemyAttacking;
			myAnimator.SetTrigger("Attack");
			
			if (attackInAir)
			{
				SetFlyingModelPos(true);
			}
			else
			{
				SetGroundedModelPos(false);
			}
			
			// Cancelling first keeps only one damage timer running.
			CancelInvoke ("DecreasePlayerHealth");
			
			CheckForPlayerRotation();
			// Reads the length of whatever state layer 0 is in at this moment.
			float time = myAnimator.GetCurrentAnimatorStateInfo(0).length;
			InvokeRepeating("DecreasePlayerHealth",time / 2f , time / 2f);
			if (attackSource)
			{
				attackSource.Play();
			}
		}
		
		if (playerMate == null)
		{
			targetDir = Vector3.Normalize(playerTransform.position - myTransform.position);
		}
		else
		{
			targetDir = Vector3.Normalize(playerMate.transform.position - myTransform.position);
		}
		
		// Zeroing y keeps the turn horizontal. A Slerp by twice the frame time turns only part of
		// the way on each call.
		targetDir.y = 0;
		myTransform.forward = Vector3.Slerp(myTransform.forward, targetDir, Time.deltaTime * 2f);
	}
	
	/// <summary>
	/// Provoked(true) is needed because an unforced call refuses to leave the attacking state.
	/// </summary>
	void EndAttack()
	{
		if (state == Constants.EnemyState.kEnemyAttacking)
		{
			CancelInvoke("DecreasePlayerHealth");
			Provoked(true);
		}
	}
	
	/// <summary>
	/// Every call shows the parent's attack notification and plays a boss sound. The EnemyBoss
	/// achievement message appears once per instance.
	/// </summary>
	void ShowBossNotification()
	{
		if (transform.parent && transform.parent.GetComponent<EnemyAttackNotification>())
		{
			transform.parent.GetComponent<EnemyAttackNotification>().ShowNotification();
		}
		
		if (GetComponent<EnemyBoss>())
		{
			GetComponent<EnemyBoss>().PlayBossSound();
			
			if (!hasShownBossNotification)
			{
				GameController.SharedController().ShowAchNotification("The Boss is After You!", 16);
				hasShownBossNotification = true;
			}
		}
		else if (GetComponent<EnemyClanBoss>())
		{
			GetComponent<EnemyClanBoss>().PlayBossSound();
		}
	}
	
	/// <summary>
	/// Skipped when chasing a mate, because only the player is ever told to look at this enemy.
	/// </summary>
	void StopLooking()
	{
		if (playerMate == null)
		{
			playerTransform.GetComponent<KTPlayer>().StopLookAt(gameObject.GetComponent<Enemy>());
		}
	}
	
	void CheckForPlayerRotation()
	{
		if (playerMate == null)
		{
			KTPlayer player = playerTransform.GetComponent<KTPlayer>();
			player.MakeLookAt(gameObject.GetComponent<Enemy>());
		}
	}
	
	/// <summary>
	/// Each timer tick deals half of damageValue while attacking, if the target can be hurt. For
	/// example, a damageValue of 15 applies 7 through integer division. A target that cannot be
	/// hurt makes the enemy become safe. Otherwise, unless the enemy is stopped, it is forced back
	/// to running.
	/// </summary>
	void DecreasePlayerHealth()
	{
		if (playerMate == null)
		{
			KTPlayer player = playerTransform.GetComponent<KTPlayer>();
			if (state == Constants.EnemyState.kEnemyAttacking && player.CanTakeDamage())
			{	
				GameController.SharedController().ApplyPlayerDamage(damageValue / 2);

				player.TakeDamage();
				CheckForPlayerRotation();
			}
			else if (!player.CanTakeDamage())
			{
				// BecomeSafe acts only from running or attacking, and it also cancels this
				// repeating timer.
				BecomeSafe();
			}
			else if (!shouldStop)
			{
				Provoked(true);
			}
		}
		else
		{
			if (state == Constants.EnemyState.kEnemyAttacking && playerMate.CanBeAttacked())
			{
				playerMate.ApplyDamage();
				
				CheckForPlayerRotation();
			}
			else if (!playerMate.CanBeAttacked())
			{
				BecomeSafe();
			}
			else if (!shouldStop)
			{
				Provoked(true);
			}
		}
	}
	
	/// <summary>
	/// Casts a line from the collider centre to lineCastEnd, raised for small enemies and lowered
	/// for others. Hitting the player, another enemy or terrain puts the enemy in the turning state
	/// and spins it at 1000 degrees per second. A clear line returns it from turning to running.
	/// </summary>
	void CheckInFront()
	{
		RaycastHit hit;
		float sizeFix = 0f;
		if (isSmall)
		{
			sizeFix = GetComponent<Collider>().bounds.extents.y / 2f * smallColliderMultiplier;
		}
		else
		{
			sizeFix = -(GetComponent<Collider>().bounds.extents.y / 2f);
		}
		
		bool isRaycastHit = Physics.Linecast
		(
			new Vector3 
			(
				GetComponent<Collider>().bounds.center.x, 
				GetComponent<Collider>().bounds.center.y + sizeFix, 
				GetComponent<Collider>().bounds.center.z
			), 
			lineCastEnd.position,
			out hit 
		);
		
		if (isRaycastHit)
		{
			if (hit.transform.CompareTag ("Player") || hit.transform.GetComponent<Enemy>() || (hit.transform.CompareTag ("Terrain")))
			{
				if (hit.transform.gameObject != gameObject) // if the raycast hits anything that is not this object
				{
					
					if (state != Constants.EnemyState.kEnemyChangingDirection)
					{
						state = Constants.EnemyState.kEnemyChangingDirection;
					}
					myTransform.Rotate(Vector3.up * Time.deltaTime * 1000f);
				}
			}
		}
		else
		{
			if (state == Constants.EnemyState.kEnemyChangingDirection)
			{
				state = Constants.EnemyState.kEnemyRunning;
			}
		}
	}
	
	/// <summary>
	/// Runs on the repeating timer that Init starts. A spawned enemy more than 300 units from the
	/// player is killed and removed silently. Scene enemies and enemies chasing a mate are never
	/// removed here.
	/// </summary>
	void CheckForRemoval()
	{
		float targetDistance = 0f;
		if (playerMate == null)
		{
			targetDistance = Vector3.Distance(myTransform.position, playerTransform.position);
			if (!isColliderTriggerEnemy
			    && targetDistance > 300f)
			{
				Die(false);
				Remove(false);
			}
			else if (isColliderTriggerEnemy && targetDistance > 100f)
			{
			}
		}
	}
	
	/// <summary>
	/// Uses the target's position in this enemy's local space. A negative x means the target is on
	/// the left.
	/// </summary>
	bool isPlayerOnLeft()
	{
		Vector3 localPlayerPos = Vector3.zero;
		if (playerMate == null)
		{
			localPlayerPos = myTransform.InverseTransformPoint(playerTransform.position);
		}
		else
		{
			localPlayerPos = myTransform.InverseTransformPoint(playerMate.transform.position);
		}
		
		if (localPlayerPos.x < 0.0f)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Attackers keep their own facing until DoPhysics aims them. Non-attackers copy the target's
	/// facing.
	/// </summary>
	void CalculateInitialDirection()
	{
		if (canAttack)
		{
			targetDir = myTransform.forward;
		}
		else
		{
			if (playerMate == null)
			{
				targetDir = playerTransform.forward;
			}
			else
			{
				targetDir = playerMate.transform.forward;
			}
		}
	}
	
	/// <summary>
	/// For non-attackers, target points away from the player or mate. Only when its vertical part
	/// passes 0.02 either way is targetDir replaced. Since local forward is (0, 0, 1), the new
	/// heading is (0.4, 0, 1) in world space, about 22 degrees toward the side away from the
	/// target. Otherwise the previous targetDir stays.
	/// </summary>
	void CalculateMoveDirection()
	{
		Vector3 target = Vector3.zero;
		if (playerMate == null)
		{
			target = myTransform.position - playerTransform.position;
		}
		else
		{
			target = myTransform.position - playerMate.transform.position;
		}
		target.Normalize();
		
		Vector3 localDir = myTransform.InverseTransformDirection(myTransform.forward);
		if (target.y > 0.02f || target.y < -0.02f)
		{
			if (isPlayerOnLeft())
			{
				// turn right
				targetDir = myTransform.TransformDirection(new Vector3(0.4f, localDir.y, localDir.z));
			}
			else
			{
				targetDir = myTransform.TransformDirection(new Vector3(-0.4f, localDir.y, localDir.z));
			}
		}
	}
	
	/// <summary>
	/// Only the running and run-away states move the body. Idle passes the first check but does
	/// nothing. Velocity is forward times speed times the step, with vertical velocity kept so
	/// gravity still acts. For example, a speed of 300 at a 0.02 s step gives 6 units per second.
	/// </summary>
	void DoPhysics()
	{
		if (state == Constants.EnemyState.kEnemyRunning || state == Constants.EnemyState.kEnemyIdle || 
			state == Constants.EnemyState.kEnemyRunAway)
		{
			if (state == Constants.EnemyState.kEnemyRunning)
			{
				if (canAttack)
				{						
					if (playerMate == null)
					{
						targetDir = Vector3.Normalize(playerTransform.position - myTransform.position);
					}
					else
					{
						targetDir = Vector3.Normalize(playerMate.transform.position - myTransform.position);
					}
					targetDir.y = 0;
				}
				else
				{
					CalculateMoveDirection();
				}
				
				if (!shouldStop)
				{
					myTransform.forward = Vector3.Slerp(myTransform.forward, targetDir, Time.fixedDeltaTime * 2f);
					
					Vector3 targetVelocity = (myTransform.forward * speed) * Time.deltaTime;
					targetVelocity.y = myRigidbody.velocity.y;
					myRigidbody.velocity = targetVelocity;
				}
				else
				{
					// if should stop (because it is feeding for example)
					myRigidbody.velocity = Vector3.Lerp(myRigidbody.velocity, 
					                                    new Vector3(0f, myRigidbody.velocity.y, 0f), 
					                                    Time.fixedDeltaTime * 10f);
					                                    
					// While stopped, an attacker keeps the attack animation going and other
					// enemies idle. Checking the current state first avoids re-firing the trigger
					// on every step.
					if (canAttack)
					{
						if (!myAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Attack"))
						{
							myAnimator.SetTrigger ("Attack");
						}
					}
					else if (!myAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Idle"))
					{
						myAnimator.SetTrigger("Idle");
					}
				}
			}
			else if (state == Constants.EnemyState.kEnemyRunAway)
			{
				// Run-away steers toward the heading that RunAway fixed once, and never re-aims.
				myTransform.forward = Vector3.Slerp(myTransform.forward, targetDir, Time.fixedDeltaTime * 2f);
				Vector3 targetVelocity = (myTransform.forward * speed) * Time.deltaTime;
				targetVelocity.y = myRigidbody.velocity.y;
				myRigidbody.velocity = targetVelocity;
			}
		}
		else if (state == Constants.EnemyState.kEnemeyChangingForcedDirection)
		{
			// Turns quickly, at ten times the step, and resumes running once the forward vectors
			// differ by less than 0.1.
			myTransform.forward = Vector3.Slerp(myTransform.forward, targetForcedDir, Time.fixedDeltaTime * 10f);
			float dist = Vector3.Distance(myTransform.forward, targetForcedDir);
			if (dist < 0.1f)
			{
				state = Constants.EnemyState.kEnemyRunning;
			}
		}
	}
	
	void RotateOnSlope()
	{
		AdjustRotation();
	}
	
	/// <summary>
	/// Casts down from the collider centre for five collider half-heights, or ten for small
	/// enemies. For example, a half-height of 0.5 gives a 2.5-unit ray. Over terrain or water the
	/// rotation eases toward the surface normal. Over anything else, pitch and roll reset while yaw
	/// is kept. With no hit, rotation is left alone.
	/// </summary>
	void AdjustRotation()
	{
		RaycastHit hit;
		Ray ray = new Ray(GetComponent<Collider>().bounds.center, Vector3.down);
		float slopeMultiplier = 5f;
		if (isSmall)
		{
			slopeMultiplier = 10f;
		}
		if (Physics.Raycast(ray, out hit, GetComponent<Collider>().bounds.extents.y * slopeMultiplier))       // terrain checking
		{
			if (hit.transform.tag.Equals("Terrain") ||  // check if we touching the terrain or water
				hit.transform.tag.Equals("Water"))
			{
				Quaternion slopeRotation = Quaternion.FromToRotation(transform.up, hit.normal) * myTransform.rotation;
				slopeRotation.eulerAngles = new Vector3(slopeRotation.eulerAngles.x, slopeRotation.eulerAngles.y, slopeRotation.eulerAngles.z);
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, slopeRotation, Time.deltaTime * 10f);
			}
			else
			{
				myTransform.localEulerAngles = new Vector3(0f, myTransform.localEulerAngles.y, 0f);
			}
		}
	}
	
	void FreezeAllConstraints()
	{
		myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
	
	void CheckForSubMiniQuestCompletion()
	{
		if (GetComponent<SubMiniQuest>())
		{
			GetComponent<SubMiniQuest>().CompleteSubMiniQuest();
		}
	}
	
	/// <summary>
	/// shouldPlaySound separates a kill from a silent removal. A kill plays audio, turns the body
	/// into food and runs rewards, quests and onDeath, while a silent removal only stops the enemy.
	/// Both paths set the dead state and freeze the body, except that a drowning one keeps vertical
	/// motion. Both also move it to the dead layer, play the death animation or effect, unsubscribe
	/// from volume events, release the player's look-at and hide the map icon.
	/// </summary>
	void Die(bool shouldPlaySound)
	{
		// The removal check and the damage timer end with the life; Init and an attack start them again.
		CancelInvoke("CheckForRemoval");
		CancelInvoke("DecreasePlayerHealth");
		energyBar.gameObject.SetActive(false);
		state = Constants.EnemyState.kEnemyDead;
		
		myRigidbody.velocity = new Vector3(0f, myRigidbody.velocity.y, 0f);
		
		if (canDrown && isOnWater)
		{
			myRigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		}
		else
		{
			myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		
		gameObject.layer = LayerMask.NameToLayer(deadEnemyLayerName);
		// Cleared here so a silent death leaves no tag. A kill sets EatEnemy further down.
		gameObject.tag = "Untagged";
		
		if (shouldPlaySound)
		{
			if (deathSource && !isDeadAtStart)
			{
				deathSource.Play();
			}
			
			if (GetComponent<InvadingEnemy>())
			{
				GetComponent<InvadingEnemy>().Died();
			}
			
			gameObject.AddComponent<Food>();
			
			CheckForBossKill();
			CheckForEnemyClanBossKill();
			if (!isDeadAtStart)
			{
				GameController.SharedController().RefillEnergy();
			}
			
			if (playerMate != null)
			{
				GameController.SharedController().StopSaveTimer();
				GameController.SharedController().ShowMessage("Mate Saved!", 3f);
			}
			
			GetComponent<BoxCollider>().isTrigger = true;
			gameObject.tag = "EatEnemy";
			
			CheckForKillQuestCompletion();
			
			// A water-only kill goes straight to the player. If PrepareEatEnemy accepts it, the
			// body freezes, the animator stops and the UI pick-up is pressed. Otherwise an upward
			// impulse of 100 launches it.
			if (onWaterOnly)
			{
				bool isEnemyPicked = GameController.SharedController().player.PrepareEatEnemy(this);
				if (isEnemyPicked)
				{
					myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
					myAnimator.Stop();
					GameController.SharedController().uiController.PickUpPressed();
				}
				else
				{
					myRigidbody.AddForce(Vector3.up * 100f, ForceMode.Impulse);
				}
			}
			
			CheckForSubMiniQuestCompletion();
			
			if (onDeath != null)
			{
				onDeath(this);
			}
		}
		
		// Animators with a Dead parameter play it and may hand over to the ragdoll. Without one,
		// dieEffect is deactivated if it is already active and then activated again, and the
		// renderer is hidden after 0.25 s.
		if (myAnimator.ContainsParam ("Dead"))
		{
			myAnimator.SetTrigger ("Dead");
			SetGroundedModelPos(true);
			if (enableRagdoll && ragdollSwitcher != null)
			{
				float time = myAnimator.GetCurrentAnimatorStateInfo(0).length;
				Invoke ("EnableRagdoll", time * ragdollEnableDelayMultiplier);
			}
		}
		else if (dieEffect)
		{
			GetComponent<Collider>().isTrigger = true;
			if (dieEffect.activeSelf)
			{
				dieEffect.SetActive(false);
			}
			dieEffect.SetActive(true);
			StartCoroutine(TurnOffRenderer());
		}
		
		UnRegisterForVolumeEvents();
		
		if (canDrown && isOnWater)
		{
			GetComponent<BoxCollider>().isTrigger = true;
		}
		StopLooking();
		HideMiniMapItem();
		
		GameController.SharedController().player.CheckForNearbyEnemies();
	}
	
	/// <summary>
	/// Asks the item to remove its icon, then destroys the component. With no item created, this
	/// does nothing.
	/// </summary>
	public void HideMiniMapItem()
	{
		if (mapItem != null)
		{
			mapItem.DestroyItem(true);
			Destroy(mapItem);
		}
	}
	
	/// <summary>
	/// Init calls this on every set-up, so each Init adds a new bl_MiniMapItem. HideMiniMapItem is
	/// the matching removal.
	/// </summary>
	void CreateMiniMapItem()
	{
		mapItem = gameObject.AddComponent<bl_MiniMapItem>();
		mapItem.GraphicPrefab = graphicPrefab;
		mapItem.Icon = icon;
		mapItem.Size = 10f;
		mapItem.OffScreen = false;
		mapItem.isInteractable = false;
		mapItem.BorderOffScreen = 0.01f;
		mapItem.OffScreenSize = 10f;
		mapItem.m_Effect = ItemEffect.None;
	}
	
	void CheckForBossKill()
	{
		if (GetComponent<EnemyBoss>())
		{
			GetComponent<EnemyBoss>().Killed();
		}
	}
	
	void CheckForEnemyClanBossKill()
	{
		if (GetComponent<EnemyClanBoss>())
		{
			GetComponent<EnemyClanBoss>().Killed();
		}
	}
	
	/// <summary>
	/// Runs after the delay that Die schedules, and checks both flags again at call time. It stops
	/// the animator, destroys the rigidbody and disables the box collider before switching the
	/// ragdoll on.
	/// </summary>
	void EnableRagdoll()
	{
		if (ragdollSwitcher != null && enableRagdoll)
		{
			myAnimator.Stop();
			Destroy (GetComponent<Rigidbody>());
			GetComponent<BoxCollider>().enabled = false;
			ragdollSwitcher.EnableRagdoll(true);
		}
	}
	
	/// <summary>
	/// Controller.KillEnemyClan reports whether this was the last clan boss, and the tip text and
	/// sound differ to match.
	/// </summary>
	void KillEnemyClan(int clanNumber)
	{
		bool isLastBoss = Controller.KillEnemyClan(clanNumber);
		if (isLastBoss)
		{
			GameController.SharedController().ShowTipText
			(	
				"All Clans have been Defeated!!", 
				3f
			);
			
			GameController.SharedController().soundManager.PlayAllClanBossesDefeatSound();
		}
		else
		{
			GameController.SharedController().ShowTipText
			(
				"Clan Boss Defeated!", 
				3f
			);
			
			GameController.SharedController().soundManager.PlayClanBossDefeatSound();
		}
	}

	/// <summary>
	/// Hides the first child renderer 0.25 s after the death effect starts. Reset turns that
	/// renderer back on.
	/// </summary>
	IEnumerator TurnOffRenderer()
	{
		yield return new WaitForSeconds(0.25f);
		if (gameObject.GetComponentInChildren<Renderer>())
		{
			gameObject.GetComponentInChildren<Renderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Called once per kill from ApplyDamage before Die. It adds rewardValue to the currency and
	/// reports it with the enemy type and extra.
	/// </summary>
	void UpdateStats() 
	{
		Controller.UpdateCurrency(rewardValue);
		GameController.SharedController().UpdateData(rewardValue, type, extra);
	}
	
	/// <summary>
	/// Only free or idle enemies get the Idle trigger. BecomeSafe and Reset set those states before
	/// calling, which is why it fires there.
	/// </summary>
	void PlayIdleAnimation()
	{
		if (state == Constants.EnemyState.kEnemyFree || state == Constants.EnemyState.kEnemyIdle)
		{
			myAnimator.SetTrigger ("Idle");
			SetGroundedModelPos(false);
		}
	}
	
	void RepeatIdleAnimation()
	{
		PlayIdleAnimation();
	}
	
	/// <summary>
	/// Deactivates bloodEffect one second after it starts.
	/// </summary>
	IEnumerator StopBlood()
	{
		yield return new WaitForSeconds(1f);
		bloodEffect.SetActive(false);
	}
	
	/// <summary>
	/// Applies only with a PhysicalIdleMovement component. The enemy plays Run, is lifted to flying
	/// height at once if it flies, and the component moves it at speed.
	/// </summary>
	void SetupIdleMovement()
	{
		if (gameObject.GetComponent<PhysicalIdleMovement>())
		{
			myAnimator.SetTrigger("Run");
			
			if (canFly)
			{
				model.transform.localPosition = new Vector3(model.transform.localPosition.x, flyingModelYPos, model.transform.localPosition.z);
			}
			
			gameObject.GetComponent<PhysicalIdleMovement>().InitMovement(speed);
		}
	}
	
	/// <summary>
	/// canResume goes to the movement component. Provoked passes false, and an external
	/// EnableComponents(false) passes true.
	/// </summary>
	void StopIdleMovement(bool canResume)
	{
		if (gameObject.GetComponent<PhysicalIdleMovement>())
		{
			if (canFly)
			{
				model.transform.localPosition = new Vector3(model.transform.localPosition.x, normalModelYPos, model.transform.localPosition.z);
			}
			PlayIdleAnimation();
			gameObject.GetComponent<PhysicalIdleMovement>().StopMovement(canResume);
		}
	}
	
	void ContinueIdleMovement()
	{
		if (gameObject.GetComponent<PhysicalIdleMovement>())
		{
			if (canFly)
			{
				model.transform.localPosition = new Vector3(model.transform.localPosition.x, flyingModelYPos, model.transform.localPosition.z);
			}
			
			myAnimator.SetTrigger("Run");
			gameObject.GetComponent<PhysicalIdleMovement>().ResumeMovement();
		}
	}
	
	void StopSpecialEffects()
	{
		if (gameObject.GetComponent<SpecialEffectEnemy>())
		{
			gameObject.GetComponent<SpecialEffectEnemy>().Stop();
		}
	}
	
	/// <summary>
	/// Adds a new AudioSource on each call, so SetupAudioSources caches the result and Provoked
	/// destroys its temporary one.
	/// </summary>
	AudioSource GetAudioSource(AudioClip clip, float volume, bool loop = false)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.playOnAwake = false;
		source.loop = loop;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.volume = volume;	
		return source;
	}
	
	#endregion
	
	#region Public Functions
	/// <summary>
	/// Starts a chase from idle, or from any living state when forced. EnableComponents must run
	/// while the state is still idle, before it becomes running, because it acts only in idle, free
	/// or forced-turn states. A forced call from attacking therefore leaves the components as they
	/// are.
	/// </summary>
	public void Provoked(bool isForced = false)
	{
		if (state == Constants.EnemyState.kEnemyIdle || 
			isForced && state != Constants.EnemyState.kEnemyDead && state != Constants.EnemyState.kEnemyEaten)
		{
			StopIdleMovement(false);
			
			EnableComponents(true);
			
			// Unfreezes a fully frozen body to rotation-only constraints, so it can move again.
			if (myRigidbody.constraints == RigidbodyConstraints.FreezeAll)
			{
				myRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			}
			
			CalculateInitialDirection();
			
			state = Constants.EnemyState.kEnemyRunning;
			
			if (isOnWater && myAnimator.ContainsParam ("Swim"))
			{
				myAnimator.SetTrigger ("Swim");
			}
			else
			{
				myAnimator.SetTrigger("Run");
			}
			
			// The begin clip gets a temporary source, destroyed after the clip's length, and plays
			// only once until BecomeSafe, Reset or Init clears the flag.
			if (attackBeginClip != null && !isBeginAttackSoundPlayed)
			{
				isBeginAttackSoundPlayed = true;
				AudioSource source = GetAudioSource(attackBeginClip, Controller.GetSFXValue());
				source.Play();
				Destroy(source, attackBeginClip.length);
			}
			
			SetFlyingModelPos(false);
			
			ShowBossNotification();
			StopSpecialEffects();
		}
	}
	
	/// <summary>
	/// Returns the enemy to the free state. It caches the animator, transform, rigidbody and
	/// player, cancels every timer, restores full health, the layer and the renderer, and positions
	/// lineCastEnd. A spawned enemy that was eaten is deactivated. Init must follow to make it idle
	/// and show its bar.
	/// </summary>
	public void Reset()
	{
		if (model == null)
		{
			model = gameObject;
		}
		
		if (myAnimator == null)
		{
			myAnimator = model.GetComponent<Animator>();
		}
		
		CancelInvoke();
		
		if (GameController.SharedController().player != null && playerTransform == null)
		{
			playerTransform = GameController.SharedController().player.transform;
		}
		
		gameObject.layer = LayerMask.NameToLayer(originalEnemyLayerName);
		isBeginAttackSoundPlayed = false;
		playerMate = null;
		state = Constants.EnemyState.kEnemyFree;
		PlayIdleAnimation();
		health = maxHealth;
		shouldStop = false;
		GetComponent<Collider>().isTrigger = false;
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody>();
		SetupAudioSources();
		SetupRenderers();
		myRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		
		float colliderCenterYFix = 0f;
		if (isSmall)
		{
			colliderCenterYFix = GetComponent<Collider>().bounds.extents.y / 2f * smallColliderMultiplier;
		}
		else
		{
			colliderCenterYFix = -(GetComponent<Collider>().bounds.extents.y / 2f);
		}
		
		if (gameObject.GetComponentInChildren<Renderer>() && !gameObject.GetComponentInChildren<Renderer>().enabled)
		{
			gameObject.GetComponentInChildren<Renderer>().enabled = true;
		}
	
		// Puts the cast end at the same height as CheckInFront's start point, using the collider's
		// current bounds.
		lineCastEnd.position = new Vector3(lineCastEnd.position.x, GetComponent<Collider>().bounds.center.y + colliderCenterYFix, lineCastEnd.position.z);
		
		if (!isColliderTriggerEnemy && isEaten)
		{
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Creates each source once at the current SFX volume. Later calls keep the existing sources.
	/// </summary>
	void SetupAudioSources()
	{
		if (attackClip != null && attackSource == null)
		{
			attackSource = GetAudioSource(attackClip, Controller.GetSFXValue());
		}
		
		if (deathClip != null && deathSource == null)
		{
			deathSource = GetAudioSource(deathClip, Controller.GetSFXValue());
		}
	}
	
	/// <summary>
	/// Attaches an EnemyRenderer, linked back to this enemy, to the first child renderer, only
	/// once. IsVisible reads the renderer found here.
	/// </summary>
	void SetupRenderers()
	{
		if (enemyRenderer == null)
		{
			Renderer targetRenderer = GetComponentInChildren<Renderer>();
			if (targetRenderer)
			{
				EnemyRenderer comp = targetRenderer.gameObject.AddComponent<EnemyRenderer>();
				comp.parentEnemy = this;
				enemyRenderer = targetRenderer;
			}
		}
	}
	
	/// <summary>
	/// Makes a reset enemy idle. It clears the tag, adds a new minimap icon, turns the ragdoll off,
	/// sets the optional mate target, fills the bar in green, restores the layer and syncs volumes.
	/// A spawned enemy is dropped onto the placement layer and tilted to the surface. Finding
	/// nothing, landing on something other than terrain or water, or a water-only enemy landing on
	/// terrain removes it as eaten. The removal timer, volume subscription, disabled idle physics
	/// and idle wandering follow.
	/// </summary>
	public void Init(FamilyMember mate = null)
	{
		gameObject.tag = "Untagged";
		GetComponent<BoxCollider>().isTrigger = false;
		
		CreateMiniMapItem();
		
		if (model == null)
		{
			model = gameObject;
		}
		
		if (myAnimator == null)
		{
			myAnimator = model.GetComponent<Animator>();
		}
		
		// With attacks globally off, this enemy deals no damage.
		if (!Constants.canAttack)
		{
			damageValue = 0;
		}
		
		if (ragdollSwitcher != null)
		{
			ragdollSwitcher.EnableRagdoll(false);
		}
		
		SetupAudioSources();
		SetupRenderers();
		playerMate = mate;	
		isBeginAttackSoundPlayed = false;
		isSafe = true;
		state = Constants.EnemyState.kEnemyIdle;
		energyBar.gameObject.SetActive(true);
		energyBar.SetValueMax(maxHealth);
		// Shows the health that Reset restored. Init does not reset health itself.
		energyBar.SetValueCurrent(health);
		EnergyBarToolkit.FilledRendererUGUI colorComp = energyBar.gameObject.GetComponent<EnergyBarToolkit.FilledRendererUGUI>();
		colorComp.spriteBarColor = Color.green;
		gameObject.layer = LayerMask.NameToLayer(originalEnemyLayerName);
		myRigidbody.drag = 0f;
		if (attackSource)
		{
			attackSource.volume = Controller.GetSFXValue();
		}
		
		if (deathSource)
		{
			deathSource.volume = Controller.GetSFXValue();
		}
		
		if (canDrown)
		{
			GetComponent<BoxCollider>().isTrigger = false;
		}
		
		bool shouldSetupIdle = false;
		if (!isColliderTriggerEnemy)
		{
			// Yaw is zeroed before snapping, so the surface tilt starts from upright.
			myTransform.eulerAngles = Vector3.zero;
			RaycastHit hit;
            if (Physics.Raycast(myTransform.position, Vector3.down, out hit, Mathf.Infinity, 
            	GameController.SharedController().enemyGenerator.enemyPlacementLayer.value))        // terrain checking
            {
            	if (hit.transform.tag.Equals("Terrain") ||  // check if we touching the terrain or water
            		hit.transform.tag.Equals("Water"))
				{
					if (onWaterOnly && hit.transform.tag.Equals("Terrain"))
					{
						Die(false);
						Remove(true);
					}
					else
					{
					 	myTransform.position = hit.point;
						Quaternion normalRotation = Quaternion.FromToRotation(transform.up, 
						                                                      hit.normal) * myTransform.rotation;
						normalRotation.eulerAngles = new Vector3(normalRotation.eulerAngles.x, 
						                                         normalRotation.eulerAngles.y, normalRotation.eulerAngles.z);
						// This lerp applies only part of the tilt. For example, at 60 fps it moves
						// about a sixth of the way.
						myTransform.rotation = Quaternion.Lerp(myTransform.rotation, 
						                                       normalRotation, Time.deltaTime * 10f);
						shouldSetupIdle = true;
					}
				}
				else
				{
					Die(false);
					Remove(true);
				}
			}
            else
            {
            	Die(false);
            	Remove(true);
            }
		}
		else
		{
			shouldSetupIdle = true;
		}
		
		SetGroundedModelPos(false);
		
		// Attackers check for removal every 2 seconds and others every 5, with the first check
		// after the same delay.
		int timeAmount = 5;
		if (canAttack)
		{
			timeAmount = 2;
		}
		
		CheckForBossDisabling();
		
		InvokeRepeating("CheckForRemoval", timeAmount, timeAmount);
		
		// Subscribes to volume changes 0.2 s later through Invoke. Die unsubscribes.
		Invoke("RegisterForVolumeEvents", 0.2f);
		
		// This relies on the idle state set above. It makes the body kinematic and fully frozen
		// and hides the bar until Provoked enables them again.
		EnableComponents(false);
		if (shouldSetupIdle)
		{
			SetupIdleMovement();
		}
	}
	
	/// <summary>
	/// Kill quests complete only for enemies killed in play. An enemy dead from the start uses
	/// CheckForEatQuestCompletion instead.
	/// </summary>
	void CheckForKillQuestCompletion()
	{
		MiniQuest quest = GetComponent<MiniQuest>();
		if (quest && quest.Type == QuestType.kAction && !isDeadAtStart)
		{
			quest.CompleteMiniQuest();
		}
	}
	
	void CheckForBossDisabling()
	{
		if (GetComponent<EnemyBoss>())
		{
			GetComponent<EnemyBoss>().CheckIfKilled();
		}
		else if (GetComponent<EnemyClanBoss>())
		{
			GetComponent<EnemyClanBoss>().CheckIfKilled();
		}
	}
	
	void RegisterForVolumeEvents()
	{
		GameController.SharedController().soundManager.AdjustVolume += HandleAdjustVolume;
	}
	
	void UnRegisterForVolumeEvents()
	{
		GameController.SharedController().soundManager.AdjustVolume -= HandleAdjustVolume;
	}
	
	/// <summary>
	/// Applies the new volume to the cached death and attack sources. The temporary begin-attack
	/// source keeps its volume.
	/// </summary>
	void HandleAdjustVolume(float volume)
	{
		if (deathSource)
		{
			deathSource.volume = volume;
		}
		
		if (attackSource)
		{
			attackSource.volume = volume;
		}
	}
	
	/// <summary>
	/// Calms a running or attacking enemy back to idle. It stops damage, allows the begin sound
	/// again, plays idle and releases the player's look-at. Other states, including run-away, are
	/// left unchanged.
	/// </summary>
	public void BecomeSafe()
	{
		if (state == Constants.EnemyState.kEnemyRunning || state == Constants.EnemyState.kEnemyAttacking)
		{
			isSafe = true;
			state = Constants.EnemyState.kEnemyIdle;
			CancelInvoke("DecreasePlayerHealth");
			isBeginAttackSoundPlayed = false;
			PlayIdleAnimation();
			StopLooking();
		}
	}
	
	/// <summary>
	/// Completes the action quest only for enemies dead from the start, the counterpart of
	/// CheckForKillQuestCompletion.
	/// </summary>
	public void CheckForEatQuestCompletion()
	{
		MiniQuest quest = GetComponent<MiniQuest>();
		if (quest && quest.Type == QuestType.kAction && isDeadAtStart)
		{
			quest.CompleteMiniQuest();
		}
	}
	
	/// <summary>
	/// Subtracts the damage, updates the bar and returns true only on the killing hit. Dead enemies
	/// return false and are not changed. For example, with maxHealth 80, a 60 hit leaves 20, which
	/// is 25 percent, so the bar turns yellow. At 8 or below it turns red.
	/// </summary>
	public bool ApplyDamage(int playerDamage)
	{
		bool result = false;
		
		if (state != Constants.EnemyState.kEnemyDead)
		{
			health -= playerDamage;
			energyBar.SetValueCurrent(health);
			
			// The percentage is truncated to an int before the colour thresholds. Negative health
			// after a kill still falls in the red band.
			float value = ((float) health / maxHealth) * 100f;
			
			int intVal = (int) value;
			
			if (health <= 0)
			{
				UpdateStats();
				Die(true);
				result = true;
			}
			
			if (intVal <= 10)
			{
				EnergyBarToolkit.FilledRendererUGUI colorComp = energyBar.gameObject.GetComponent<EnergyBarToolkit.FilledRendererUGUI>();
				if (colorComp.spriteBarColor != Color.red)
				{
					colorComp.spriteBarColor = Color.red;
				}
			}
			else if (intVal <= 30)
			{
				EnergyBarToolkit.FilledRendererUGUI colorComp = energyBar.gameObject.GetComponent<EnergyBarToolkit.FilledRendererUGUI>();
				if (colorComp.spriteBarColor != Color.yellow)
				{
					colorComp.spriteBarColor = Color.yellow;
				}
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Only a dead enemy is reported to ReduceEnemies. isEaten also deactivates it and makes Reset
	/// keep a spawned enemy hidden. The return value tells whether removal happened.
	/// </summary>
	public bool Remove(bool isEaten = false)
	{
		if (state == Constants.EnemyState.kEnemyDead)
		{
			GameController.SharedController().ReduceEnemies(this);
			if (isEaten)
			{
				this.isEaten = true;
				gameObject.SetActive(false);
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only idle enemies qualify, and scene enemies also need canColliderTriggerEnemyBeAttacked.
	/// </summary>
	public bool CanProvoke()
	{
		if (state == Constants.EnemyState.kEnemyIdle)
		{
			if (!isColliderTriggerEnemy || isColliderTriggerEnemy && canColliderTriggerEnemyBeAttacked)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool IsIdle()
	{
		if (state == Constants.EnemyState.kEnemyIdle)
		{
			return true;
		}
		return false;
	}
	
	public bool IsFree()
	{
		if (state == Constants.EnemyState.kEnemyFree)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Running, attacking and turning count as provoked. Run-away and the forced turn do not.
	/// </summary>
	public bool IsProvoked()
	{
		if (state == Constants.EnemyState.kEnemyRunning || state == Constants.EnemyState.kEnemyAttacking || 
			state == Constants.EnemyState.kEnemyChangingDirection)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only Reset clears shouldStop. Provoked and RunAway relax the FreezeAll set here to
	/// rotation-only, but only while the constraints are still exactly FreezeAll.
	/// </summary>
	public void Stop()
	{
		if (!shouldStop)
		{
			shouldStop = true;
			myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		
	}
	
	/// <summary>
	/// Fixes a heading straight away from the player, computed once, and stops damage. It always
	/// flees the player, even when a mate is the target.
	/// </summary>
	public void RunAway()
	{
		if (state != Constants.EnemyState.kEnemyDead && state != Constants.EnemyState.kEnemyRunAway && 
			state != Constants.EnemyState.kEnemyEaten)
		{
			state = Constants.EnemyState.kEnemyRunAway;
			CancelInvoke ("DecreasePlayerHealth");
			
			if (myRigidbody.constraints == RigidbodyConstraints.FreezeAll)
			{
				myRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			}
			
			targetDir = Vector3.Normalize(playerTransform.position - myTransform.position);
			targetDir *= -1;
			
			if (isOnWater && myAnimator.ContainsParam ("Swim"))
			{
				myAnimator.SetTrigger ("Swim");
			}
			else
			{
				myAnimator.SetTrigger("Run");
			}
			
			SetFlyingModelPos(false);
		}
	}
	
	/// <summary>
	/// Switches the collider, physics and energy bar only in the idle, free or forced-turn states,
	/// so calls during a chase or after death do nothing. Disabling makes the body kinematic and
	/// fully frozen, while enabling only clears kinematic. isExternal also pauses, in a resumable
	/// way, or resumes idle wandering.
	/// </summary>
	public void EnableComponents(bool enable, bool isExternal = false)
	{
		if (state == Constants.EnemyState.kEnemyIdle || 
			state == Constants.EnemyState.kEnemyFree ||
			state == Constants.EnemyState.kEnemeyChangingForcedDirection)
		{
			// The box collider is toggled only for spawned enemies whose
			// canColliderTriggerEnemyBeAttacked is false.
			if (!isColliderTriggerEnemy && !canColliderTriggerEnemyBeAttacked)
			{
				GetComponent<BoxCollider>().enabled = enable;
			}
			
			if (myRigidbody == null)
			{
				myRigidbody = GetComponent<Rigidbody>();
			}
			
			myRigidbody.isKinematic = !enable;
			
			energyBar.gameObject.SetActive(enable);
			
			if (!enable)
			{
				myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
			
			if (state == Constants.EnemyState.kEnemyIdle && isExternal)
			{
				if (enable)
				{
					ContinueIdleMovement();
				}
				else
				{
					StopIdleMovement(true);
				}
			}
		}
	}
	
	// used for Marine Mammals Cut Scene
	public float PlayAttackAnim()
	{
		myAnimator.SetTrigger ("Attack");
		
		return GetAttackAnimLength();
	}
	
	public float GetAttackAnimLength()
	{
		return myAnimator.GetCurrentAnimatorStateInfo(0).length;
	}
	
	public void PlayIdleAnim()
	{
		PlayIdleAnimation();
	}
	
	#endregion
	
	#region Properties
	
	public bool IsSafe
	{
		set { isSafe = value; }
		get { return isSafe; }
	}
	
	public Constants.EnemyType Type
	{
		get { return type; }
	}
	
	public Constants.EnemyState State
	{
		get {return state;}
	}
	
	/// <summary>
	/// Reads the child renderer that SetupRenderers stored.
	/// </summary>
	public bool IsVisible
	{
		get 
		{ 
			return enemyRenderer.isVisible;
		}
	}
	
	/// <summary>
	/// True from the killing hit onward, until Reset restores health.
	/// </summary>
	public bool IsHealthZero
	{
		get 
		{
			if (health <= 0)
			{
				return true;
			}
			return false;
		}
	}
	#endregion
}
