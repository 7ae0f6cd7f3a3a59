using UnityEngine;

/// <summary>
/// Spins its object about the world-up axis at a steady rate.
/// </summary>
public class Rotate : MonoBehaviour 
{	
	public int speed = 35; //velocità di rotazione

	void Update () 
	{
		// Scaling by deltaTime makes speed degrees per second, independent of frame rate: 35 gives
		// about one turn every 10.3 seconds.
		transform.Rotate(Vector3.up * Time.deltaTime * speed);  // rotazione nel Time.Delta secondi alla velocità speed
	}
}
