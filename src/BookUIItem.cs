/*
 * Shows each book's unlocked state on its Toggle whenever enabled.
 */
using UnityEngine.UI;
using UnityEngine;

public class BookUIItem : MonoBehaviour
{
    public BookType type;
    void OnEnable()
    {
        bool unlocked = Controller.IsBookUnlocked(type);
        GetComponent<Toggle>().isOn = unlocked;
    }

}
