using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public Image[] starSprites;

    public Image lockSprite;

    public Text numberLabel;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    //MARK: Public methods
    public void Init(int levelNumber, bool isUnlocked, int stars)
    {
        this.numberLabel.text = levelNumber.ToString();

        // The lock icon is visible only while the level is locked.
        this.lockSprite.gameObject.SetActive(!isUnlocked);
    }
}
