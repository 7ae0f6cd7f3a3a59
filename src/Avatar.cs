/*
 * Shows an avatar sprite with a name, either as fixed label text or, when an input field is
 * assigned, as an editable name saved in PlayerPrefs. SetItems must run before OnEndEditName,
 * because it stores the text that later serves as the PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

public class Avatar : MonoBehaviour
{
    public Image icon;
    public Text iconName;
    public InputField inputField;

    private string nameKey;

    //MARK: private methods
    private void Start()
    {
    }

    //MARK: public methods
    public void SetItems(Sprite sprite, string text)
    {
        this.icon.sprite = sprite;
        this.gameObject.SetActive(true);
        if (this.inputField == null)
        {
            this.iconName.text = text;
        }
        else
        {
            // The passed text is both the storage key and the name shown until one has been saved.
            this.nameKey = text;
            this.inputField.text = this.GetPersistedName();
        }
    }
    
    public void OnEndEditName(string name)
    {
        this.inputField.text = name;
        this.PersistName(name);
    }

    //MARK: Private methods
    private string GetPersistedName()
    {
        var key = PlayerPrefs.GetString(this.nameKey);
        if(string.IsNullOrEmpty(key))
            return this.nameKey;
        
        return key;
    }

    private void PersistName(string name)
    {
        PlayerPrefs.SetString(this.nameKey, name);
        PlayerPrefs.Save();
    }

}
