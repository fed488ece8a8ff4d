// Small working replacement of the DG.Tweening tween library, written from the calls in src/. Tweens
// run in the engine's frames, from a driver script on a hidden object made with the first tween: after
// its delay a tween takes its start value, moves linearly over its duration, lands exactly on its end
// value and then calls OnComplete once. Rotations go the shortest way.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { Fast }

	public class Tweener
	{
		internal Transform target;
		internal float duration;
		internal Func<Action<float>> begin;
		internal bool killed;
		Action<float> apply;
		float delay, elapsed;
		int loops = 1;
		LoopType loopType;
		bool backward;
		TweenCallback onComplete;

		public Tweener OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		/// <summary>Every tween here moves linearly.</summary>
		public Tweener SetEase(Ease ease) => this;

		public Tweener SetDelay(float delay)
		{
			this.delay = delay;
			return this;
		}

		/// <summary>-1 loops until the tween is killed; Yoyo goes back and forth.</summary>
		public Tweener SetLoops(int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		/// <summary>Advances one frame; true once the tween has completed.</summary>
		internal bool Update(float dt)
		{
			if (apply == null)
			{
				delay -= dt;
				if (delay > 0.0001f)
					return false;
				apply = begin();
			}
			elapsed += dt;
			float p = elapsed >= duration - 0.0001f ? 1 : elapsed / duration;
			apply(backward ? 1 - p : p);
			if (p < 1)
				return false;
			if (loops < 0 || --loops > 0)
			{
				elapsed = 0;
				backward = loopType == LoopType.Yoyo && !backward;
				return false;
			}
			onComplete?.Invoke();
			return true;
		}
	}

	class TweenDriver : MonoBehaviour
	{
		internal readonly List<Tweener> tweens = new List<Tweener>();

		void Update()
		{
			foreach (Tweener tween in tweens.ToArray())
				if (tween.killed || tween.Update(Time.deltaTime))
					tweens.Remove(tween);
		}
	}

	public static class ShortcutExtensions
	{
		static TweenDriver driver;

		/// <summary>begin takes the start value when the tween starts and gives how to set progress p.</summary>
		static Tweener Add(Transform target, float duration, Func<Action<float>> begin)
		{
			if (!driver)
				driver = new GameObject("[DOTween]").AddComponent<TweenDriver>();
			var tween = new Tweener { target = target, duration = duration, begin = begin };
			driver.tweens.Add(tween);
			return tween;
		}

		static Vector3 Lerp(Vector3 from, Vector3 to, float p) => p >= 1 ? to : from + (to - from) * p;

		static Quaternion Lerp(Quaternion from, Quaternion to, float p) => p >= 1 ? to : Quaternion.Lerp(from, to, p);

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
			Add(target, duration, () =>
			{
				Vector3 from = target.localPosition;
				return p => target.localPosition = Lerp(from, endValue, p);
			});

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) => MoveAxis(target, 0, endValue, duration);

		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration) => MoveAxis(target, 2, endValue, duration);

		/// <summary>Moves one local axis only, so tweens on the other axes run beside it.</summary>
		static Tweener MoveAxis(Transform target, int axis, float endValue, float duration) =>
			Add(target, duration, () =>
			{
				float from = target.localPosition[axis];
				return p =>
				{
					Vector3 position = target.localPosition;
					position[axis] = p >= 1 ? endValue : from + (endValue - from) * p;
					target.localPosition = position;
				};
			});

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Add(target, duration, () =>
			{
				Quaternion from = target.localRotation, to = Quaternion.Euler(endValue);
				return p => target.localRotation = Lerp(from, to, p);
			});

		/// <summary>Turns the world rotation to face the point.</summary>
		public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration) =>
			Add(target, duration, () =>
			{
				Quaternion from = target.rotation, to = Quaternion.LookRotation(towards - target.position);
				return p => target.rotation = Lerp(from, to, p);
			});

		public static Tweener DOScale(this Transform target, float endValue, float duration) =>
			Add(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return p => target.localScale = Lerp(from, new Vector3(endValue, endValue, endValue), p);
			});

		/// <summary>Stops the target's tweens without completing them.</summary>
		public static void DOKill(this Transform target)
		{
			if (driver)
				foreach (Tweener tween in driver.tweens)
					if (tween.target == target)
						tween.killed = true;
		}
	}
}
