/*
 * Greys out a button by painting its images and text in one disabled color, and restores their
 * recorded colors when it is enabled again. Init must run before Enable, because it records the
 * normal colors that Enable copies back.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableDisableButton : MonoBehaviour
{
    public Color disabledColor;
    
    public Image[] images;

    public Text text;
    
    public Button button;

    private Color[] normalColors;

    private Color normalTextColor;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    //MARK: public methods
    public void Init()
    {
        this.normalTextColor = text.color;

        // The saved colors match images by index, so images must keep the same length after Init
        // for Enable(true) to restore each one.
        this.normalColors = new Color[images.Length];
        for (var i = 0; i < images.Length; i++)
        {
            this.normalColors[i] = images[i].color;
        }
    }

    public void Enable(bool enable)
    {
        if (enable)
        {
            for(var i = 0; i < images.Length; i++)
            {
                  images[i].color = this.normalColors[i];
            }

            this.text.color = this.normalTextColor;
        }
        else
        {
            for(var i = 0; i < images.Length; i++)
            {
                images[i].color = this.disabledColor;
            }

            this.text.color = this.disabledColor;
        }

        this.button.interactable = enable;
    }
}
