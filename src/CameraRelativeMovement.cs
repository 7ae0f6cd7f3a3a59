using UnityEngine;

/// <summary>
/// Move player via physics or character controller in the direction the player is currently looking.
/// </summary>
public class CameraRelativeMovement : MonoBehaviour
{
	[SerializeField]
	[Tooltip("Ground movement speed")]
	protected float movementSpeed = 5f;

	[Tooltip("Player rotation speed")]
	[SerializeField]
	protected float rotationSpeed = 3f;

	[Tooltip("Jump speed")]
	[SerializeField]
	protected float jumpSpeed = 8f;

	[Tooltip("Limiter for ground speed while jumping")]
	[SerializeField]
	protected float inAirMultiplier = 0.25f;

	[SerializeField]
	[Tooltip("Main camera reference, leave empty for auto-detect")]
	protected Transform cameraTransform;

	[Tooltip("VirtualAxis to use for horizontal movement")]
	[SerializeField]
	protected VirtualInput.Axis horizontalAxis = VirtualInput.Axis.Horizontal;

	[SerializeField]
	[Tooltip("VirtualAxis to use for vertical movement")]
	protected VirtualInput.Axis verticalAxis;

	/// <summary> Cached local transform reference </summary>
	private Transform transformRef;

	/// <summary> Cached rigidbody component attached to object </summary>
	private Rigidbody rigidbodyRef;

	/// <summary> Cached character controller attached to object </summary>
	private CharacterController characterRef;

	/// <summary> Current movement axis </summary>
	private Vector2 movementAxis;

	/// <summary> Direction relative to object orientation </summary>
	private Vector3 normalizedMovement;

	/// <summary> Current velocity </summary>
	private Vector3 velocity;


	/// <summary>
	/// On enable, check if attached character controller or rigidbody exists, skip player if missing both
	/// </summary>
	private void OnEnable ()
	{
		// check for mandatory rigidbody / character controller
		transformRef = this.transform;
		// Either component is enough. When both exist, the CharacterController path is used.
		rigidbodyRef = this.GetComponent<Rigidbody>();
		characterRef = this.GetComponent<CharacterController>();

		// character controller and rigidbody not found? Skip character
		if (characterRef == null && rigidbodyRef == null)
		{
			Debug.LogWarning("CameraRelativeMovement > character needs either Rigidbody or CharacterController attached");
			// Disabling stops Update from running, so the missing components are never
			// dereferenced.
			this.enabled = false;
			return;
		}

		this.movementAxis = Vector2.zero;
		this.normalizedMovement = Vector3.zero;
		this.velocity = Vector3.zero;

		// auto-detect camera transform
		if (this.cameraTransform == null)
		{
			// Throws if no camera is tagged MainCamera.
			this.cameraTransform = Camera.main.transform;
		}
	}

	/// <summary>
	/// Orient character in direction of movement
	/// </summary>
	private void FaceMovementDirection()
	{
		// Horizontal speed of 0.1 or less leaves the facing unchanged, avoiding jitter from tiny
		// velocities.
		var speed = (characterRef != null ? characterRef.velocity : rigidbodyRef.velocity);
		speed.y = 0;
		if (speed.magnitude > 0.1f) // below threshold do not rotate
		{
			// Slerp by rotationSpeed * deltaTime eases toward the target: at 3 and 60 fps each
			// frame closes 5% of the remaining angle.
			transformRef.rotation = Quaternion.Slerp(transformRef.rotation, Quaternion.LookRotation(speed.normalized), this.rotationSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Process movement logic
	/// </summary>
	private void Update()
	{
		VirtualInput.UpdateAxis(ref this.movementAxis, this.horizontalAxis, this.verticalAxis);

		var rawMovement = this.movementAxis.magnitude;
		// Atan2(x, y) measures the angle from forward (+z). Input (1, 0) gives 90 degrees, so
		// Sin/Cos below produce (1, 0, 1·0) = right.
		var movementDirection = rawMovement != 0 ? Mathf.Atan2(this.movementAxis.x, this.movementAxis.y) : 0;

		this.normalizedMovement.Set(Mathf.Sin(movementDirection), 0, Mathf.Cos(movementDirection));

		var movement = this.cameraTransform.TransformDirection(this.normalizedMovement);
		// Dropping y after the camera transform keeps a tilted camera from pushing the player into
		// or off the ground. Normalize then restores unit length.
		movement.y = 0;
		movement.Normalize();

		// Stick magnitude scales speed, so half deflection at 5 gives 2.5 units per second.
		movement *= this.movementSpeed * rawMovement;

		if (characterRef != null)
		{
			UpdateCharacter(movement);
		}
		else
		{
			UpdateRigidbody(movement);
		}

		// Facing follows the velocity reported after the move, not the raw input.
		this.FaceMovementDirection();
	}

	/// <summary>
	/// Update using character logic
	/// </summary>
	/// <param name="movement">Movement relative to player</param>
	private void UpdateCharacter(Vector3 movement)
	{
		if (this.characterRef.isGrounded == false)
		{
			// Gravity accumulates in velocity only while airborne and is reset on landing.
			velocity.y += Physics.gravity.y * Time.deltaTime;
			movement.x *= this.inAirMultiplier;
			movement.z *= this.inAirMultiplier;
		}
		
		movement += velocity;
		// A full gravity step is applied every frame, even when grounded, which keeps isGrounded
		// true against the floor.
		movement += Physics.gravity;
		movement *= Time.deltaTime;

		this.characterRef.Move(movement);

		if (this.characterRef.isGrounded == true)
		{
			// Landing clears any built-up fall speed.
			this.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Update physics using rigidbody
	/// </summary>
	/// <param name="movement">Movement relative to player</param>
	private void UpdateRigidbody(Vector3 movement)
	{
		movement.y = this.rigidbodyRef.velocity.y;
		this.rigidbodyRef.velocity = movement;
	}
}
