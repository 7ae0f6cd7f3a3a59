// Replacement for DOTween (DG.Tweening): linear tweens and sequences advanced every frame by scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	// Every tween here runs linearly, the only ease the code asks for.
	public enum Ease { Linear }

	public delegate void DOSetter<T>(T value);

	public abstract class Tween
	{
		internal float duration, delay, elapsed;
		internal int loops = 1, loopsDone;
		internal Action onComplete;
		internal bool killed;

		// Puts the tween at `time` seconds into one lap (0..duration).
		internal abstract void Goto(float time);

		// True when it animates the given object, or its animated object was destroyed.
		internal abstract bool Targets(UnityEngine.Object obj);
		internal abstract bool TargetGone { get; }

		internal void Advance(float deltaTime)
		{
			if (TargetGone)
			{
				killed = true;
				return;
			}
			elapsed += deltaTime;
			float time = elapsed - delay;
			if (time < 0f)
				return;
			int lap = duration > 0f ? (int)(time / duration) : int.MaxValue;
			if (loops >= 0 && lap >= loops)
			{
				Goto(duration);
				killed = true;
				if (onComplete != null)
					onComplete();
				return;
			}
			if (lap > loopsDone)
			{
				// Finish the lap before restarting from its beginning.
				Goto(duration);
				loopsDone = lap;
			}
			Goto(time - lap * duration);
		}
	}

	public class Tweener : Tween
	{
		private readonly UnityEngine.Object target;
		private readonly Func<Action<float>> begin;
		private Action<float> apply;

		// begin reads the start value when the tween first plays and returns what applies progress 0..1.
		internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
		}

		internal override void Goto(float time)
		{
			if (apply == null)
				apply = begin();
			apply(duration > 0f ? Math.Min(time / duration, 1f) : 1f);
		}

		internal override bool Targets(UnityEngine.Object obj) => ReferenceEquals(target, obj);
		internal override bool TargetGone => !ReferenceEquals(target, null) && target == null;
	}

	public class Sequence : Tween
	{
		private readonly List<Tween> parts = new List<Tween>();

		internal Sequence() { }

		public Sequence Append(Tween t)
		{
			DOTween.playing.Remove(t);
			parts.Add(t);
			duration += t.duration;
			return this;
		}

		internal override void Goto(float time)
		{
			float start = 0f;
			foreach (Tween t in parts)
			{
				if (time < start)
					break;
				t.Goto(Math.Min(time - start, t.duration));
				start += t.duration;
			}
		}

		internal override bool Targets(UnityEngine.Object obj) => parts.Exists(t => t.Targets(obj));
		internal override bool TargetGone => parts.Exists(t => t.TargetGone);
	}

	public static class DOTween
	{
		internal static readonly List<Tween> playing = new List<Tween>();

		static DOTween()
		{
			PlayerLoop.afterUpdate += Update;
			PlayerLoop.onReset += () => playing.Clear();
		}

		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return Play(new Tweener(null, duration, () => p => setter(startValue + (endValue - startValue) * p)));
		}

		public static Sequence Sequence()
		{
			return Play(new Sequence());
		}

		internal static T Play<T>(T t) where T : Tween
		{
			playing.Add(t);
			return t;
		}

		internal static void Kill(UnityEngine.Object target)
		{
			foreach (Tween t in playing)
				if (t.Targets(target))
					t.killed = true;
		}

		private static void Update(float deltaTime)
		{
			// Tweens started by a callback this frame begin on the next one.
			foreach (Tween t in playing.ToArray())
				if (!t.killed)
					t.Advance(deltaTime);
			playing.RemoveAll(t => t.killed);
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>
		/// The ease argument is ignored and every tween stays linear, unlike DOTween, which applies
		/// the chosen ease and whose default ease is OutQuad, not Linear.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T OnComplete<T>(this T t, Action action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			return DOTween.Play(new Tweener(target, duration, () =>
			{
				Vector2 from = target.anchoredPosition;
				return p => target.anchoredPosition = from + (endValue - from) * p;
			}));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Play(new Tweener(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return p => target.localScale = from + (endValue - from) * p;
			}));
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return DOTween.Play(new Tweener(target, duration, () =>
			{
				float from = target.color.a;
				return p =>
				{
					Color c = target.color;
					c.a = from + (endValue - from) * p;
					target.color = c;
				};
			}));
		}

		/// <summary>
		/// This stub returns nothing and always stops tweens where they are, unlike DOTween, whose
		/// DOKill returns how many tweens it killed and takes a complete flag to jump them to their
		/// end first.
		/// </summary>
		public static void DOKill(this Component target)
		{
			DOTween.Kill(target);
		}
	}
}
