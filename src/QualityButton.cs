/*
 * Keeps three toggles in sync with the stored quality setting and lets each button store a new
 * setting. A press saves the choice through Controller and then refreshes the toggles, which also
 * has GameController apply the quality. When a GameController exists, the press ends with a click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityButton : MonoBehaviour
{
    public Toggle lowToggle;

    public Toggle mediumToggle;

    public Toggle highToggle;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    public void SetQualityLevel()
    {
        var newQuality = Controller.GetQuality();
        bool low, medium, high;
        // All three start off, so a quality value outside the three cases leaves every toggle
        // unchecked.
        low = medium = high = false;
        switch (newQuality)
        {
            case Constants.Quality.kQualityHigh:
                high = true;
                break;
            case Constants.Quality.kQualityMedium:
                medium = true;
                break;
            case Constants.Quality.kQualityLow:
                low = true;
                break;
        }

        // Assigning isOn raises a toggle's value-changed event whenever the value actually
        // changes.
        this.lowToggle.isOn = low;
        this.mediumToggle.isOn = medium;
        this.highToggle.isOn = high;

        // Applies the stored quality through GameController, where there is one, each time the
        // toggles are refreshed.
        if (GameController.SharedController())
        {
            GameController.SharedController().ChangeQuality(true);
        }
    }
    
    public void ChangeQualitySettings(Constants.Quality newQuality)
    {
        // The value is stored first because SetQualityLevel reads it back from Controller.
        Controller.SetQuality(newQuality);
        this.SetQualityLevel();

        if (GameController.SharedController())
        {
            GameController.SharedController().soundManager.PlayButtonClickSound();
        }
    }

    public void HighPressed()
    {
        this.ChangeQualitySettings(Constants.Quality.kQualityHigh);
    }

    public void MediumPressed()
    {
        this.ChangeQualitySettings(Constants.Quality.kQualityMedium);
    }

    public void LowPressed()
    {
        this.ChangeQualitySettings(Constants.Quality.kQualityLow);
    }
}
