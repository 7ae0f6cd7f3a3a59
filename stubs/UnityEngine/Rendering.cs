// Stand-in for the Unity engine: Renderer, ParticleSystem, Sprite, Animator, AudioClip, AudioSource, Camera.
using System;

namespace UnityEngine
{
	// Nothing is drawn: a renderer counts as visible; the host sends OnBecameInvisible itself.
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible => true;
	}

	public class ParticleSystem : Component
	{
	}

	public class Sprite : Object
	{
		// Host side: a sprite of that name.
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public float length { get; }

		// Host side: a clip of that name lasting length seconds.
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
	}

	// Plays nothing aloud: it is playing from Play (or from being enabled, with playOnAwake) until its clip's length has
	// passed, or for good when it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float maxDistance = 500f;
		public float spatialBlend;

		bool playing;
		float startTime;

		public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		void OnEnable()
		{
			if (playOnAwake && clip != null)
				Play();
		}
	}

	public class AnimatorControllerParameter
	{
		public string name;
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) => name == state;
		// Every state lasts one second.
		public float length => 1f;
	}

	// No clips play: the current state is the last trigger set.
	public class Animator : Behaviour
	{
		// Settable by the host: the controller's parameters.
		public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];

		string state;

		public void SetTrigger(string name) => state = name;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

		// Nothing is playing to stop.
		public void Stop()
		{
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;

		const float aspect = 16f / 9f;

		// The enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		// x, y in 0..1 across the view (16:9), z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(0.5f + p.x / (2f * halfH * aspect), 0.5f + p.y / (2f * halfH), p.z);
		}
	}
}
