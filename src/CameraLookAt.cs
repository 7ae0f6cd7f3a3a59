/*
 * Turns the camera toward its target every frame while a spline mover carries it along a path
 * starting 1.5 s in; SetSpeed only takes effect if called before then.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour
{
	public Transform target;
	private Transform myTransform;
    private float speed = 5f;

	void Start()
	{
		myTransform = transform;
		Invoke("StartMove", 1.5f);
	}

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

	void StartMove()
	{
		GetComponent<SWS.splineMove>().speed = speed;
		GetComponent<SWS.splineMove>().StartMove();
	}

	void LateUpdate()
	{
		myTransform.LookAt(target);
	}

	public void RevertToNormalCamera()
	{
		gameObject.GetComponent<KTCamera>().enabled = true;
	}
}
