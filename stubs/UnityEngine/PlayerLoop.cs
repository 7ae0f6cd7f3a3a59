// Stand-in for the Unity engine: the frame loop the host drives (PlayerLoop: Step, Run, Reset) and Time.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// Raised each frame after Update, invokes and coroutines, with the scaled delta time (the tweens run on it).
		internal static event Action<float> afterUpdate;
		// Raised by Reset; subscriptions stay.
		internal static event Action onReset;

		internal static int frame;

		// One frame: pending Starts, FixedUpdate (not while paused), Update, due invokes and coroutines, afterUpdate,
		// LateUpdate, OnGUI, then the deferred destroys and a pending scene load.
		public static void Step(float deltaTime = 0.02f)
		{
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Call("Start");
			if (Time.deltaTime > 0f)
				Call("FixedUpdate");
			Call("Update");
			MonoBehaviour.RunDue();
			afterUpdate?.Invoke(Time.deltaTime);
			Call("LateUpdate");
			Call("OnGUI");
			Object.DestroyDue();
			SceneManager.LoadPending();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
				Step();
		}

		// Every object gone (without callbacks), time, input and GUI clicks cleared, no scene.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			GameObject.all.Clear();
			Object.ClearDestroys();
			MonoBehaviour.invokes.Clear();
			Coroutine.running.Clear();
			frame = 0;
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.Clear();
			GUI.Clear();
			Application.platform = default;
			SceneManager.Clear();
			onReset?.Invoke();
		}

		// Start once for each running component that has not started; the other calls for those that have.
		static void Call(string method)
		{
			foreach (GameObject g in GameObject.all.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c.live && c.started == (method != "Start"))
					{
						c.started = true;
						c.Send(method);
					}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float time { get; internal set; }
	}
}
