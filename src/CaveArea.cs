/*
 * Switches a cave's inner fog objects on or off together; all start switched off.
 */
using UnityEngine;

public class CaveArea : MonoBehaviour {

	public GameObject[] innerFogEffects;
	
	// Use this for initialization
	void Start () {
		EnableFogEffect(false);
	}

	public void EnableFogEffect(bool enable){
		for (int i = 0; i < innerFogEffects.Length; i++) {
			// Leaves objects already in the requested state untouched.
			if(innerFogEffects[i].activeSelf != enable)
				innerFogEffects[i].SetActive(enable);
		}
	}
}
