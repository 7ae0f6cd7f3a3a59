using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene's hub: holds the scene's parts, shows the HUD texts, keeps this game's score
/// and the player's health.
/// </summary>
public class GameController : MonoBehaviour
{
	/// <summary>
	/// How long a task text stays on the HUD.
	/// </summary>
	const float kTaskTextSeconds = 3f;

	static GameController sharedController;

	public KTPlayer player;
	public UIController uiController;
	public SoundManager soundManager;
	public Camera cutSceneCamera;
	public EnemyGenerator enemyGenerator;
	public QuestController questController;
	public TutorialController tutorialController;

	int score;

	/// <summary>
	/// Set by the play button; a returning player's game waits paused until then.
	/// </summary>
	public bool HasGameStarted { get; private set; }

	/// <summary>
	/// False until the intro camera has settled, and again once the player dies.
	/// </summary>
	public bool CanInteract { get; set; }

	/// <summary>
	/// True while a movement axis is held.
	/// </summary>
	public bool UsingControls
	{
		get { return Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0; }
	}

	public static GameController SharedController()
	{
		return sharedController;
	}

	#region Unity Functions

	void Awake()
	{
		sharedController = this;
	}

	void Start()
	{
		UpdateHealthBar();
		UpdateData(0, Constants.EnemyType.kEnemyNone, Constants.ExtraType.kExtraNone);
	}

	#endregion

	#region Game

	public void StartGame()
	{
		HasGameStarted = true;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Adds the reward to this game's score and shows the score and the saved currency.
	/// </summary>
	public void UpdateData(int reward, Constants.EnemyType enemyType, Constants.ExtraType extra)
	{
		score += reward;
		uiController.scoreText.text = score.ToString();
		uiController.currencyText.text = Controller.GetCurrency().ToString();
	}

	public void ApplyPlayerDamage(int damage)
	{
		player.health = System.Math.Max(player.health - damage, 0);
		UpdateHealthBar();
		if (player.health == 0)
		{
			player.Die();
		}
	}

	public void RefillEnergy()
	{
		player.health = player.maxHealth;
		UpdateHealthBar();
	}

	public void StopJoystickMovement()
	{
		Input.ResetInputAxes();
	}

	public void ReduceEnemies(Enemy enemy)
	{
		enemyGenerator.RemoveEnemy(enemy);
	}

	public void StopSaveTimer()
	{
		uiController.saveTimer.SetActive(false);
	}

	public void ChangeQuality(bool applyExpensiveChanges)
	{
		QualitySettings.SetQualityLevel((int) Controller.GetQuality(), applyExpensiveChanges);
	}

	void UpdateHealthBar()
	{
		uiController.energyBar.SetValueMax(player.maxHealth);
		uiController.energyBar.SetValueCurrent(player.health);
	}

	#endregion

	#region HUD Texts

	/// <summary>
	/// Shows the notification for the given number of quarter seconds.
	/// </summary>
	public void ShowAchNotification(string text, int quarterSeconds)
	{
		ShowText(uiController.achNotificationText, text, "HideAchNotification", quarterSeconds * 0.25f);
	}

	public void ShowTaskText(string text)
	{
		ShowText(uiController.taskText, text, "HideTaskText", kTaskTextSeconds);
	}

	public void ShowTipText(string text, float seconds)
	{
		ShowText(uiController.tipText, text, "HideTipText", seconds);
	}

	public void ShowMessage(string text, float seconds)
	{
		ShowText(uiController.messageText, text, "HideMessage", seconds);
	}

	/// <summary>
	/// A newer text on the same label restarts its hiding time.
	/// </summary>
	void ShowText(Text label, string text, string hideMethod, float seconds)
	{
		label.text = text;
		label.gameObject.SetActive(true);
		CancelInvoke(hideMethod);
		Invoke(hideMethod, seconds);
	}

	void HideAchNotification()
	{
		uiController.achNotificationText.gameObject.SetActive(false);
	}

	void HideTaskText()
	{
		uiController.taskText.gameObject.SetActive(false);
	}

	void HideTipText()
	{
		uiController.tipText.gameObject.SetActive(false);
	}

	void HideMessage()
	{
		uiController.messageText.gameObject.SetActive(false);
	}

	#endregion
}
