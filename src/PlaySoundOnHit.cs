/*
 * Plays the object's AudioSource, if it has one, when a Player-tagged object collides with it.
 */
using UnityEngine;

public class PlaySoundOnHit : MonoBehaviour {

	void OnCollisionEnter(Collision other)
    {
        if (other.transform.CompareTag("Player") && GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        } 
    }
}
