/*
 * Fades an Image from transparent to opaque, holds it for one second, then fades it out and
 * deactivates the object, raising the optional callbacks at each end. FadeIn is the entry point,
 * and FadeOut is chained from its completion.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeInFadeOut : MonoBehaviour
{
    public System.Action OnFadeInComplete;
    public System.Action OnFadeOutComplete;
    
    public float fadeInterval = .5f;
    
    public void FadeIn()
    {
        this.gameObject.SetActive(true);
        var image = this.GetComponent<Image>();
            
        image.color = new Color(image.color.r,image.color.g,image.color.b,0);
            
        // With the default 0.5 second interval, a full cycle lasts 0.5 + 1 + 0.5 = 2 seconds.
        image.DOFade(1, this.fadeInterval).SetEase(Ease.Linear).OnComplete(() =>
        {
            this.FadeOut();
            if(this.OnFadeInComplete != null)
                this.OnFadeInComplete();
        });
    }

    private void FadeOut()
    {
        this.gameObject.SetActive(true);
        var image = this.GetComponent<Image>();
        image.DOFade(0, this.fadeInterval).SetDelay(1).SetEase(Ease.Linear).OnComplete(() =>
        {
            if(this.OnFadeOutComplete != null)
                this.OnFadeOutComplete();
            
            this.gameObject.SetActive(false);
        });
    }
}
