using UnityEngine;

/// <summary>
/// Saved progress: every flag and counter goes through KTPlayerPrefs under a key built from its
/// numbers or enum names, e.g. "Quest_1_2" or "Chest_kBlue".
/// </summary>
public static class Controller
{
	/// <summary>
	/// Number of enemy clans, numbered 1 to this; all killed means every clan boss is defeated.
	/// </summary>
	const int kEnemyClanCount = 4;

	/// <summary>
	/// The chapter the cut-scene scene plays; not saved.
	/// </summary>
	public static int cutSceneStoryNumber;

	#region Quests and tasks

	public static bool IsQuestComplete(int story, int quest)
	{
		return IsSet("Quest_" + story + "_" + quest);
	}

	public static void CompleteQuest(int story, int quest)
	{
		Set("Quest_" + story + "_" + quest);
	}

	public static bool IsTaskCompleted(int task)
	{
		return IsSet("Task_" + task);
	}

	public static void CompleteTask(int task)
	{
		Set("Task_" + task);
	}

	public static bool IsMiniTaskCompleted(int task, int miniTask)
	{
		return IsSet("MiniTask_" + task + "_" + miniTask);
	}

	public static void CompleteMiniTask(int task, int miniTask)
	{
		Set("MiniTask_" + task + "_" + miniTask);
	}

	#endregion

	#region Currency

	public static void UpdateCurrency(int amount)
	{
		KTPlayerPrefs.SetInt("Currency", GetCurrency() + amount);
	}

	public static int GetCurrency()
	{
		return KTPlayerPrefs.GetInt("Currency");
	}

	#endregion

	#region Unlocks and crafting

	public static bool IsPotionUnlocked(PotionType type)
	{
		return IsSet("Potion_" + type);
	}

	public static void UnlockPotion(PotionType type)
	{
		Set("Potion_" + type);
	}

	public static bool IsKeyUnlocked(KeyType type)
	{
		return IsSet("Key_" + type);
	}

	public static void UnlockKey(KeyType type)
	{
		Set("Key_" + type);
	}

	public static bool IsBookUnlocked(BookType type)
	{
		return IsSet("Book_" + type);
	}

	public static void UnlockBook(BookType type)
	{
		Set("Book_" + type);
	}

	public static bool IsChestUnlocked(ChestType type)
	{
		return IsSet("Chest_" + type);
	}

	public static void UnlockChest(ChestType type)
	{
		Set("Chest_" + type);
	}

	public static bool IsGemUnlocked(GemType type)
	{
		return IsSet("Gem_" + type);
	}

	public static void UnlockGem(GemType type)
	{
		Set("Gem_" + type);
	}

	public static bool IsOtherMagicItemUnlocked(OtherMagicItemType type)
	{
		return IsSet("OtherMagicItem_" + type);
	}

	public static void UnlockOtherMagicItem(OtherMagicItemType type)
	{
		Set("OtherMagicItem_" + type);
	}

	public static bool IsSpawnPointUnlocked(int spawnPoint)
	{
		return IsSet("SpawnPoint_" + spawnPoint);
	}

	public static void UnlockSpawnPoint(int spawnPoint)
	{
		Set("SpawnPoint_" + spawnPoint);
	}

	public static bool IsMagicCrafted(MagicType type)
	{
		return IsSet("Magic_" + type);
	}

	public static void CraftMagic(MagicType type)
	{
		Set("Magic_" + type);
	}

	public static bool IsTatooCrafted(int tatoo)
	{
		return IsSet("Tatoo_" + tatoo);
	}

	public static void CraftTatoo(int tatoo)
	{
		Set("Tatoo_" + tatoo);
	}

	#endregion

	#region Bosses and clans

	/// <summary>
	/// Saves the clan as killed; true when every clan is killed.
	/// </summary>
	public static bool KillEnemyClan(int clan)
	{
		Set("EnemyClan_" + clan);
		for (int i = 1; i <= kEnemyClanCount; i++)
		{
			if (!IsEnemyClanKilled(i))
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsEnemyClanKilled(int clan)
	{
		return IsSet("EnemyClan_" + clan);
	}

	public static void KillBoss(Constants.EnemyBossType type)
	{
		Set("Boss_" + type);
	}

	public static bool IsBossKilled(Constants.EnemyBossType type)
	{
		return IsSet("Boss_" + type);
	}

	#endregion

	#region Settings

	/// <summary>
	/// The saved counter modulo count, then advanced, so tips take turns.
	/// </summary>
	public static int GetWiseIndex(int count)
	{
		int index = KTPlayerPrefs.GetInt("WiseIndex") % count;
		KTPlayerPrefs.SetInt("WiseIndex", index + 1);
		return index;
	}

	/// <summary>
	/// On unless the saved setting turns it off.
	/// </summary>
	public static bool IsAmbushEnabled()
	{
		return !IsSet("AmbushDisabled");
	}

	public static Constants.Quality GetQuality()
	{
		return (Constants.Quality) KTPlayerPrefs.GetInt("Quality");
	}

	public static void SetQuality(Constants.Quality quality)
	{
		KTPlayerPrefs.SetInt("Quality", (int) quality);
	}

	/// <summary>
	/// Sound effects volume, 0 to 1, full when never set.
	/// </summary>
	public static float GetSFXValue()
	{
		return PlayerPrefs.GetFloat("SFXValue", 1f);
	}

	public static void SetSFXValue(float value)
	{
		PlayerPrefs.SetFloat("SFXValue", value);
		PlayerPrefs.Save();
	}

	#endregion

	static bool IsSet(string key)
	{
		return KTPlayerPrefs.GetInt(key) == 1;
	}

	static void Set(string key)
	{
		KTPlayerPrefs.SetInt(key, 1);
	}
}
