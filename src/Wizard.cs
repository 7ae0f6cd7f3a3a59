/*
 * Plays a sound and a petal animation the first time the player collides with the wizard, and
 * destroys the wizard once its renderer goes off screen after that meeting. Start attaches a
 * WizardRenderer to the first child renderer's object and listens for its invisibility event.
 * Visibility changes before a meeting are ignored.
 */
using UnityEngine;

public class Wizard : MonoBehaviour
{
    //MARK: Init
    
    private bool hasMet = false;

    private Animator myAnimator;
    
    void Start()
    {
        var renderer = GetComponentInChildren<Renderer>().gameObject.AddComponent<WizardRenderer>();
        renderer.onBecameInvisibleAction += this.OnRendererBecomeInvisible;
        this.myAnimator = GetComponentInChildren<Animator>();
    }

    //MARK: Delegate methods
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            this.Meet();
        }
    }

    private void OnRendererBecomeInvisible(WizardRenderer myRenderer)
    {
        if (this.hasMet)
        {
            // Unsubscribing first keeps a second invisibility event from calling DestroySelf
            // again.
            myRenderer.onBecameInvisibleAction -= this.OnRendererBecomeInvisible;
            this.DestroySelf();
        }
    }

    //MARK: Private methods
    private void Meet()
    {
        if (this.hasMet == false)
        {
            this.hasMet = true;
            if (GameController.SharedController())
            {
                GameController.SharedController().soundManager.PlayWizardSound();
            }
            
            myAnimator.SetTrigger("BlowPetals");
            
            // Any ParticleSystem component on this object is removed at the first meeting.
            if(GetComponent<ParticleSystem>())
                Destroy(GetComponent<ParticleSystem>());
        }
    }
    
    private void DestroySelf()
    {
        Destroy(this.gameObject);
    }
}
