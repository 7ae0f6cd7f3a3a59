/*
 * Pulses the object's scale between 0.9 and 1.1 while it is enabled, taking half a second per full
 * pulse, and kills the tweens when it is disabled.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleInOut : MonoBehaviour
{
    void OnEnable()
    {
        this.StartAnimation();
    }

    private void OnDisable()
    {
        this.StopAnimation();
    }

    private void StartAnimation()
    {
        var startScale = .9f;
        var endScale = 1.1f;
        var animationSpeed = .25f;

        // Setting the scale first means each enable starts the pulse from 0.9, even if the last
        // pulse stopped partway through.
        this.transform.localScale = Vector3.one * startScale;

        var mySequence = DOTween.Sequence();

        mySequence.Append(this.transform.DOScale(Vector3.one * endScale, animationSpeed))
                .Append(this.transform.DOScale(Vector3.one * startScale, animationSpeed))
                .SetEase(Ease.Linear)
                .SetLoops(-1);
    }

    private void StopAnimation()
    {
        this.transform.DOKill();
    }
}
