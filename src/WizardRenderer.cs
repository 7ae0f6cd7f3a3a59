/*
 * Forwards Unity's OnBecameInvisible call to any subscriber, passing itself so that the listener
 * can unsubscribe.
 */
using System;
using UnityEngine;


public class WizardRenderer : MonoBehaviour
{
    public Action<WizardRenderer> onBecameInvisibleAction;
    
    //MARK: Delegate methods
    private void OnBecameInvisible()
    {
        if(this.onBecameInvisibleAction != null)
            this.onBecameInvisibleAction(this);
    }

}
