using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD: its text labels, the health bar and the player's buttons.
/// </summary>
public class UIController : MonoBehaviour
{
	public Text achNotificationText;
	public Text taskText;
	public Text tipText;
	public Text messageText;
	public Text scoreText;
	public Text currencyText;

	public EnergyBar energyBar;

	public GameObject saveTimer;

	public Button attackButton;
	public Button eatButton;
	public Button pickUpButton;
	public Button dropButton;
	public Button callButton;
	public Button playButton;

	/// <summary>
	/// Root of the HUD, hidden while a scripted scene plays.
	/// </summary>
	public GameObject gameUI;

	public GameObject upgradesPanel;

	void Start()
	{
		attackButton.onClick.AddListener(() => GameController.SharedController().player.Attack());
		eatButton.onClick.AddListener(() => GameController.SharedController().player.Eat());
		pickUpButton.onClick.AddListener(PickUpPressed);
		dropButton.onClick.AddListener(() => GameController.SharedController().player.DropFood());
		playButton.onClick.AddListener(() => GameController.SharedController().StartGame());
	}

	public void DisableGameUI()
	{
		gameUI.SetActive(false);
	}

	public void EnableGameUI()
	{
		gameUI.SetActive(true);
	}

	public void ShowEatButton(bool show)
	{
		eatButton.gameObject.SetActive(show);
	}

	public void EnableCallButton(bool enable)
	{
		callButton.gameObject.SetActive(enable);
	}

	/// <summary>
	/// The player picks up the food it has prepared.
	/// </summary>
	public void PickUpPressed()
	{
		GameController.SharedController().player.PickUpFood();
	}

	/// <summary>
	/// Turning the panel off and on makes every item UI and craft button on it read the saved state
	/// again.
	/// </summary>
	public void UpdateUpgradesUI()
	{
		upgradesPanel.SetActive(false);
		upgradesPanel.SetActive(true);
	}
}
