using UnityEngine;

/// <summary>
/// Idle wandering of the Enemy's kinematic body, moved itself at the Enemy's running speed, with a
/// new random heading every headingTime seconds.
/// </summary>
public class PhysicalIdleMovement : MonoBehaviour
{
	private const float headingTime = 4f;

	private int speed;
	private bool isMoving;
	private bool canResume;
	private Vector3 heading;
	private Transform myTransform;
	private Enemy myEnemy;

	void FixedUpdate()
	{
		// Only an idle enemy wanders: one that died idle stays where it fell.
		if (isMoving && myEnemy.IsIdle())
		{
			// The same turn and velocity as Enemy's running, speed scaled by deltaTime; velocity
			// moves no kinematic body, so the object itself moves by it.
			myTransform.forward = Vector3.Slerp(myTransform.forward, heading, Time.fixedDeltaTime * 2f);
			myTransform.position += (myTransform.forward * speed) * Time.deltaTime * Time.fixedDeltaTime;
		}
	}

	void ChangeHeading()
	{
		heading = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f) * Vector3.forward;
	}

	public void InitMovement(int speed)
	{
		this.speed = speed;
		myTransform = transform;
		myEnemy = GetComponent<Enemy>();
		canResume = true;
		ResumeMovement();
	}

	public void StopMovement(bool canResume)
	{
		this.canResume = canResume;
		isMoving = false;
		CancelInvoke("ChangeHeading");
	}

	public void ResumeMovement()
	{
		if (canResume && !isMoving)
		{
			isMoving = true;
			ChangeHeading();
			InvokeRepeating("ChangeHeading", headingTime, headingTime);
		}
	}
}
