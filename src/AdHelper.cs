/*
 * Survives scene loads and keeps ad callbacks registered under its name only while enabled.
 */
using UnityEngine;

public class AdHelper : MonoBehaviour 
{
	void Start()
	{
		DontDestroyOnLoad( gameObject );
	}

	void OnEnable()
	{
		AdManager.RegisterCallbacks( gameObject.name );
	}

	void OnDisable()
	{
		AdManager.UnRegisterCallbacks();
	}
}
