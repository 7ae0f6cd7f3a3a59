/*
 * Fills in a tutorial popup's message and button label. On click, it runs the optional callback
 * and then destroys the popup. Init also places the popup at its anchor origin, extends it 5 units
 * past its anchors on every side, and sets its local depth to -326.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialView : MonoBehaviour
{
    public System.Action onButtonAction;
    
    public Text tutorialText;

    public Text buttonText;

    public Button button;


    public void Init(string tutorialMessage, string btnMessage)
    {
        this.tutorialText.text = tutorialMessage;
        this.buttonText.text = btnMessage;
        this.button.onClick.AddListener(() =>
        {
            if(this.onButtonAction != null)
                this.onButtonAction();
            
            Destroy(gameObject);
        });

        this.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        // An offsetMax of (5,5) and an offsetMin of (-5,-5) push both corners outward by 5 units.
        this.GetComponent<RectTransform>().offsetMax = Vector2.one * 5;
        this.GetComponent<RectTransform>().offsetMin = Vector2.one * -5;
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -326);
    }
}
