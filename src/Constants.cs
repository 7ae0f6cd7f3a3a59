/*
 * Holds game-wide settings and the enums that name states and kinds of things shared across the
 * game. It also defines AdventuresData, a record of one adventure goal (heading, description,
 * target enemy types, kill counts, a bonus value and an optional extra reward with its count),
 * readable only through accessor methods.
 */
using UnityEngine;
using System;

public static class Constants {
	
	/// <summary>
	/// Being const, this cannot change at run time, unlike canAttack below.
	/// </summary>
	public const bool hideSavers = false;
	/// <summary>
	/// Static and writable, so any code can flip it and every reader sees the same value.
	/// </summary>
	public static bool canAttack = true;

	public struct AdventuresData {
		
		String heading;
		String description;
		Constants.EnemyType[] targetType;
		int[] killCount;
		int bonusValue;
		Constants.ExtraType extraType;
		int extraCount;

		/// <summary>
		/// Argument order differs from field order: kill counts come before target types. Both
		/// arrays are stored by reference, not copied.
		/// </summary>
		public AdventuresData(String heading, String description, int[] killCount, int bonusValue, Constants.EnemyType[] targetType, Constants.ExtraType extraType, int extraCount) {
			this.heading = heading;
			this.description = description;
			this.killCount = killCount;
			this.bonusValue = bonusValue;
			this.targetType = targetType;
			this.extraType = extraType;
			this.extraCount = extraCount;
		}

		public String Heading() {
			return heading;
		}

		public String Description() {
			return description;
		}

		/// <summary>
		/// Returns the stored array itself, so a caller changing its elements changes this record's
		/// data.
		/// </summary>
		public int[] KillCount() {
			return killCount;
		}

		public int BonusValue() {
			return bonusValue;
		}

		public Constants.EnemyType[] TargetType() {
			return targetType;
		}

		public Constants.ExtraType Extra() {
			return extraType;
		}

		public int ExtraCount() {
			return extraCount;
		}
	}

	public enum EnemyState {
		kEnemyFree, 
		kEnemyIdle,
		kEnemyRunning,
		kEnemyDead,
		kEnemyChangingDirection,
		kEnemyAttacking,
		kEnemeyChangingForcedDirection,
		kEnemyEaten,
		kEnemyRunAway
	}
	
	public enum FamilyMemberState {
		kFamilyMemberIdle,
		kFamilyMemberRunning,
		kFamilyMemberDead,
		kFamilyMemberAttacking,
		kFamilyMemberRunningBack,
		kFamilyMemberFree,
		kFamilyMemberChangingDirection,
		kFamilyMemberFollow
	}
	
	public enum PlayerState {
		kPlayerIdle, 
		kPlayerWalking, 
		kPlayerRunning, 
		kPlayerJumpingUp, 
		kPlayerJumpingDown, 
		kPlayerJumping, 
		kPlayerAttacking,
		kPlayerTakingDamage, 
		kPlayerDead
	}
	
	public enum GameState {
		kGameStateNotStarted, 
		kGameStateStarted, 
		kGameStatePaused, 
		kGameStateEnded,
		kGameStateWaiting
	}
	
	public enum EnemyBossType {
		kBossNone,
		kBossSpider, 
		kBossPlantMonster,
		kBossBee,
		kBossDragonFly,
		kBossRhinoBeetle,
		kBossScorpion,
		kBossAnt,
		kEnemyButterFly,
		kBossEagle
	}
	
	public enum CameraState {
		kCameraStarting, 
		kCameraBack, 
		kCameraTop, 
		kCameraRotating
	}

	public enum HelpState {
		kHelpNoFamily, 
		kHelpNoEnemy, 
		kHelpOn
	}
	
	public enum GameType {
		kGameTypeNormal,
		kGameTypeAdventures,
		kGameTypeBattles
	}

	public enum AdventuresPanelType {
		kAdventuresPanelStart,
		kAdventuresPanelFailed,
		kAdventuresPanelCompleted
	}
	
	public enum EnemyTriggerType {
		kEnemyTriggerSmall,
		kEnemyTriggerBig
	}

	/// <summary>
	/// Ordered from highest to lowest, so a larger value means lower quality (kQualityLow is 2).
	/// </summary>
	public enum Quality {
		kQualityHigh, 
		kQualityMedium,
		kQualityLow,
	}
	
	public enum ExtraType {
		kExtraNone,
		kExtraMate,
		kExtraSpecialLion,
		kExtraBabyPteranodon,
		kExtraBabyFireAnt,
		/// <summary>
		/// Placed last, so its value, 5, equals the number of members above it.
		/// </summary>
		kExtraCount
	}
	
	public enum BossCategory {
		kBossNormal,
		kBossSuper
	}
	
	public enum LogOwner {
		kOwnerNone,
		kOwnerPlayer,
		kOwnerPlayerMate
	}

	/// <summary>
	/// kEnemyNone is 0, the default of any unset EnemyType field. Values follow declaration order,
	/// so inserting a member shifts every later value.
	/// </summary>
	public enum EnemyType {
		kEnemyNone,
		kEnemyFish,
		kEnemyRabbit,
		kEnemyFawn,
		kEnemyCougar,
		kEnemyBear,
		kEnemyStag,
		kEnemyElemental,
		kEnemyBee,
		kEnemySpider,
		kEnemyScorpion,
		kEnemyCerebus,
		kEnemyFireWolf,
		kEnemyPurpleWolf,
		kEnemyEagle,
		kEnemyWolf,
		kEnemyPhrynus,
		kEnemyFireDragon,
		kEnemyCat,
		kEnemyFireCat,
		kEnemyIceCat,
		kEnemyGoat,
		kEnemyBuffalo,
		kEnemyFireTiger,
		kEnemyBlackTiger,
		kEnemyFlyingMonster,
		kEnemyRhinoBeetle,
		kEnemyHorse
	}
}
