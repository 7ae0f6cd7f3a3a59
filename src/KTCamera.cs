/*
 * Drives the gameplay camera as a small state machine. It starts with an intro glide to the back
 * pose and switches between the back and top poses through a rotating state. While at rest it lets
 * the player orbit the camera with the mouse or one finger and eases it back on release. It can
 * also be set to orbit the target at the end, or to follow a ragdoll. LateUpdate runs these steps
 * in a fixed order each frame, and the ragdoll follow goes last so it overrides the others.
 */
using UnityEngine;

public class KTCamera : MonoBehaviour
{
	public Transform target;
	public float speed;
	public bool changeZPos = false;
	public bool isRotationInverted = false;
	[HideInInspector]
	public  bool startingRotation;

	public Vector3 targetPos;
	public Vector3 targetRotation;

	public Vector3 topTargetPos;
	public Vector3 topTargetRotation; 
	
	public Transform targetTransform;
	
	/// <summary>
	/// Local offset from the target, recomputed by SetUpDiffs after every snap; a nonzero value is
	/// required before a revert can run.
	/// </summary>
	private Vector3 posDiff = Vector3.zero;
	
	
	/// <summary>
	/// Set by a player rotation and cleared once RevertCamera gets within 0.05 of the resting pose.
	/// </summary>
	private bool shouldRevert;
	
	private Vector3 angleDiff = Vector3.zero;
	private Vector3 rPosDiff = Vector3.zero;

	private bool isIndependent;
	private bool isEndRotation;
	private bool shouldChangeZPos;
	
	private Constants.CameraState state;
	private Constants.CameraState targetState;
	
	private Transform ragdoll;
	private Transform myTransform;
	private MouseOrbitImproved mouseOrbit;

	void Start ()
	{	
		state = Constants.CameraState.kCameraStarting;
		startingRotation = true;
		myTransform = transform;
		
		SetUpDiffs();
		
		SetMinMaxPositions();
		
		mouseOrbit = GetComponent<MouseOrbitImproved>();
	}

	void SetUpDiffs()
	{
		posDiff = new Vector3(myTransform.localPosition.x - target.localPosition.x,  myTransform.localPosition.y - target.localPosition.y, myTransform.localPosition.z - target.localPosition.z);
		angleDiff = new Vector3(myTransform.localEulerAngles.x - target.localEulerAngles.x, myTransform.localEulerAngles.y - target.localEulerAngles.y, myTransform.localEulerAngles.z - target.localEulerAngles.z);
	}
	
	void DisableStartingRotation()
	{
		SetNormalValues();
		SetUpDiffs();
		SetMinMaxPositions();
		GameController.SharedController().player.CameraRotationComplete();
	}

	/// <summary>
	/// Snaps straight to the back pose, turning off the intro look-at and hiding its spline path if
	/// the look-at is still active.
	/// </summary>
	public void SetNormalValues(bool stopSplineMove = false)
	{
		CameraLookAt cameraLookAt = gameObject.GetComponent<CameraLookAt>();
		
		if (cameraLookAt.enabled)
		{
			cameraLookAt.GetComponent<SWS.splineMove>().pathContainer.gameObject.SetActive(false);
			cameraLookAt.enabled = false;
		}
				
		if (stopSplineMove)
		{
			GetComponent<SWS.splineMove>().Stop();
		}
		
		myTransform = transform;
		myTransform.localEulerAngles = targetRotation;
		myTransform.localPosition = targetPos;
		startingRotation = false;
		state = Constants.CameraState.kCameraBack;
	}
	
	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		
		// Once RotateEndCamera has been called, this check returns early every frame, so the
		// camera only orbits and ignores input and state changes.
		if (isEndRotation)
		{
			CheckForPreDefinedRotation();
			return;
		}
		
		bool shouldRotate = GetToRotate();
		
		if (shouldRotate == false)
		{
			if (state == Constants.CameraState.kCameraBack || state == Constants.CameraState.kCameraTop )
			{
				CheckForLiveRotation();
			}
		}
		
		if (state == Constants.CameraState.kCameraRotating)
		{
			ChangeCameraAngles();
		}	
		
		CheckForRagdollMovement();
	}
	
	/// <summary>
	/// During the intro the position eases toward targetPos by deltaTime of the remaining gap each
	/// frame, so at 60 fps about 1.7 % closes per frame. Rotation only starts blending once the
	/// camera is within 25 units. Below 0.1 the pose is finalised. Every path returns false.
	/// </summary>
	bool GetToRotate()
	{
		bool shouldRotate = false;
		if (startingRotation)
		{
			myTransform.localPosition = Vector3.Slerp(myTransform.localPosition, targetPos, Time.deltaTime * 1f);
			float diff = Vector3.Distance(targetPos, myTransform.localPosition);
			if (diff <= 25f)
			{
				myTransform.localRotation = Quaternion.Lerp(myTransform.localRotation, Quaternion.Euler(targetRotation), Time.deltaTime * 1f);
				if (diff < 0.1f)
				{	
					shouldRotate = false;
					DisableStartingRotation();
				}
				else
				{
					shouldRotate = false;
				}
			}
			else
			{
				shouldRotate = false;
			}
		}
		
		return shouldRotate;
	}
	
	void CheckForPreDefinedRotation()
	{
		// The angle is in degrees per frame, so at 60 fps this gives 150°/s on phones and 60°/s
		// elsewhere, and the speed changes with the frame rate.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
        	myTransform.RotateAround(target.position, Vector3.down, 2.5f);
        } 
        else
		{
			myTransform.RotateAround(target.position, Vector3.down, 1f);
		}
	}
	
	void CheckForLiveRotation()
	{
		if (startingRotation)
		{
			return;
		}

		// On desktop, holding the left mouse button rotates the camera, and releasing it starts
		// the ease back. On phones only a single moving touch rotates; a resting single touch
		// neither rotates nor reverts.
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
		{
			if (Input.GetMouseButton(0) && GameController.SharedController().UsingControls == false)
			{
				RotateCamera(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), false);
			}
			else if (posDiff != Vector3.zero && GameController.SharedController().UsingControls == false && shouldRevert)
			{
				RevertCamera();
			}
		}
		else
		{
			if (GameController.SharedController().UsingControls == false && Input.touchCount == 1)
		    {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Moved)
				{
					// Touch deltas are in pixels, so they are scaled by 0.1 to sit closer to the
					// mouse-axis range.
					RotateCamera(touch.deltaPosition.x * 0.1f, touch.deltaPosition.y * 0.1f, true);
				}
		    }
		    else
		    {
		    	if (posDiff != Vector3.zero && GameController.SharedController().UsingControls == false && shouldRevert)
		    	{
		    		RevertCamera();
		    	}
		    }
		}
	}
	
	void CheckForRagdollMovement()
	{
		if (isIndependent)
		{
			// The world offset captured in SetupForRagdoll is kept fixed, so the camera trails the
			// ragdoll at a constant distance while looking at it.
			Vector3 rPos = new Vector3(ragdoll.position.x + rPosDiff.x, ragdoll.position.y + rPosDiff.y, ragdoll.position.z + rPosDiff.z);
			myTransform.position = rPos;
			myTransform.LookAt(ragdoll.position);
		}
	}
	
	/// <summary>
	/// Re-parents the camera beside the player and retargets it to the target's parent, then
	/// measures fresh offsets from that new target.
	/// </summary>
	void DeAttachCamera()
	{
		myTransform.parent = GameController.SharedController().player.transform.parent;
		target = target.parent;
		SetUpDiffs();
	}
	
	private void RotateCamera(float xVal, float yVal, bool touch)
	{
		// Input is ignored until the game has started and interaction is allowed.
		if (GameController.SharedController().CanInteract == false || GameController.SharedController().HasGameStarted == false)
		{
			return;
		}
		
		if (shouldRevert == false)
		{
			SetMinMaxPositions();
		}
		
		Vector3 axis1 = Vector3.zero;
		Vector3 axis2 = Vector3.zero;
		Vector3 tPos = target.position;
		
		// Mouse and touch turn in opposite directions, and isRotationInverted swaps both.
		if (touch)
		{
			axis1 = Vector3.down;
			axis2 = Vector3.left;
			
			if (isRotationInverted)
			{
				axis1 = Vector3.up;
				axis2 = Vector3.right;
			}
		}
		else
		{
			axis1 = Vector3.up;
			axis2 = Vector3.right;
			
			if (isRotationInverted)
			{
				axis1 = Vector3.down;
				axis2 = Vector3.left;
			}
		}
		
		if (changeZPos)
		{
			tPos = targetTransform.position;
		}
		
		xVal = xVal * 20;
		yVal = yVal * 20;
		
		// The rotation angle is input × 20 × speed; for example, a Mouse X of 0.5 with speed 1
		// turns the camera 10° about the vertical axis through the pivot.
		myTransform.RotateAround(tPos, axis1, (xVal * speed));

		shouldRevert = true;
	}
	
	/// <summary>
	/// Shifts the angle by one full turn when it lies beyond ±360 and then clamps it; for example,
	/// 400 with limits -90..90 becomes 40.
	/// </summary>
	private float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
		{
			angle += 360;
		}
		if (angle > 360)
		{
			angle -= 360;
		}

		return Mathf.Clamp (angle, min, max);
	}
	
	private void RevertCamera()
	{
		// The ease back heads for whichever resting pose matches the current state, at three times
		// deltaTime per frame.
		Vector3 revertPos = state == Constants.CameraState.kCameraTop ? topTargetPos : targetPos;
		myTransform.localPosition = Vector3.Lerp(myTransform.localPosition, revertPos, Time.deltaTime * 3f);

		Vector3 revertRotation = state == Constants.CameraState.kCameraTop ? topTargetRotation : targetRotation;
		myTransform.localRotation = Quaternion.Slerp(myTransform.localRotation, Quaternion.Euler(revertRotation), Time.deltaTime * 3f);

		float distance = Vector3.Distance(myTransform.localPosition, revertPos);
		if (distance < 0.05f)
		{
			shouldRevert = false;
		}
	}
	
	void SetMinMaxPositions()
	{
	}
	
	void ChangeCameraAngles()
	{
		Vector3 lpos = Vector3.zero;
		Vector3 lrot = Vector3.zero;
		
		if (targetState == Constants.CameraState.kCameraBack)
		{
			lpos = targetPos;
			lrot = targetRotation;
		}
		else if (targetState == Constants.CameraState.kCameraTop)
		{
			lpos = topTargetPos;
			lrot = topTargetRotation;
		}
		
		// The camera eases at twice deltaTime toward the pose chosen by targetState. Within 0.1 it
		// snaps exactly, takes on that state and re-measures its offsets.
		myTransform.localPosition = Vector3.Lerp(myTransform.localPosition, lpos, Time.deltaTime * 2f);
		myTransform.localRotation = Quaternion.Lerp(myTransform.localRotation, Quaternion.Euler(lrot), Time.deltaTime * 2f);
		
		float distance = Vector3.Distance(myTransform.localPosition, lpos);
		
		if (distance <= 0.1f)
		{
			state = targetState;
			myTransform.localPosition = lpos;
			myTransform.localEulerAngles = lrot;
			SetUpDiffs();
			SetMinMaxPositions();
		}
	}

	/// <summary>
	/// Requests are only accepted from a resting state; calls made during the intro or
	/// mid-transition are ignored.
	/// </summary>
	public void SwitchCamera()
	{
		if (state == Constants.CameraState.kCameraBack)
		{
			state = Constants.CameraState.kCameraRotating;
			targetState = Constants.CameraState.kCameraTop;
		}
		else if (state == Constants.CameraState.kCameraTop)
		{
			state = Constants.CameraState.kCameraRotating;
			targetState = Constants.CameraState.kCameraBack;
		}
	}

	/// <summary>
	/// Snaps to the back pose without any easing and clears any pending transition by setting the
	/// state to back.
	/// </summary>
	public void ResetCamera()
	{
		myTransform.localPosition = targetPos;
		myTransform.localEulerAngles = targetRotation;
		SetUpDiffs();
		SetMinMaxPositions();
		state = Constants.CameraState.kCameraBack;
	}
	
	public void SetupForRagdoll(Transform trg)
	{
		ragdoll = trg;
		// Stores the camera's current world offset from the ragdoll so that
		// CheckForRagdollMovement can keep the same offset.
		rPosDiff = new Vector3(transform.position.x - trg.position.x, transform.position.y - trg.position.y, transform.position.z - trg.position.z);
		isIndependent = true;
	}
	
	public void RotateEndCamera()
	{
		isEndRotation = true;
	}
}
