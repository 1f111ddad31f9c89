// Stand-in for DOTween (DG.Tweening): the tweens and sequences that the game's scripts build. They
// advance by Time.deltaTime in the frame loop from a component on a "[DOTween]" object, as DOTween's
// own do, linearly whatever the ease; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Only Linear exists here, whereas DOTween offers many eases.
	/// </summary>
	public enum Ease { Linear }
	public enum RotateMode { Fast, FastBeyond360 }

	public class Tween
	{
		internal float duration, elapsed;
		internal int loops = 1;
		internal Action onStart, onComplete;
		bool started, done;

		internal virtual bool TargetGone { get { return false; } }
		internal virtual void Begin () { }
		internal virtual void Apply (float time) { }

		// Moves the tween to the given time from its start; true once it has completed or stopped.
		internal bool Goto (float time)
		{
			if (done || TargetGone) return done = true;
			if (!started) { started = true; Begin (); onStart?.Invoke (); }
			elapsed = time;
			float total = loops < 0 ? float.PositiveInfinity : duration * loops;
			Apply (time >= total ? duration : duration > 0 ? time % duration : 0);
			if (time >= total) { done = true; onComplete?.Invoke (); }
			return done;
		}
	}

	public class Tweener : Tween
	{
		readonly UnityEngine.Object target;
		readonly Func<Action<float>> begin;
		Action<float> set;

		// begin reads the start value when the tween starts and gives the setter for a progress of 0 to 1.
		internal Tweener (UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			DOTween.Add (this);
		}

		internal override bool TargetGone { get { return target == null; } }
		internal override void Begin () { set = begin (); }
		internal override void Apply (float time) { set (duration > 0 ? time / duration : 1); }
	}

	public class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> items = new List<(float, Tween)> ();

		internal override bool TargetGone { get { return items.Exists (i => i.tween.TargetGone); } }
		internal override void Apply (float time)
		{
			foreach (var item in items) {
				if (time >= item.at) item.tween.Goto (time - item.at);
			}
		}

		public Sequence Append (Tween tween) { return Insert (duration, tween); }
		public Sequence AppendInterval (float interval) { duration += interval; return this; }
		public Sequence Insert (float atPosition, Tween tween)
		{
			DOTween.running.Remove (tween);
			items.Add ((atPosition, tween));
			duration = Math.Max (duration, atPosition + tween.duration * tween.loops);
			return this;
		}
	}

	public static class DOTween
	{
		internal static List<Tween> running = new List<Tween> ();
		static DOTweenComponent component;

		public static Sequence Sequence ()
		{
			var sequence = new Sequence ();
			Add (sequence);
			return sequence;
		}

		internal static void Add (Tween tween)
		{
			if (component == null) {
				var updater = new GameObject ("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad (updater);
				component = updater.AddComponent<DOTweenComponent> ();
			}
			running.Add (tween);
		}
	}

	public class DOTweenComponent : MonoBehaviour
	{
		void Update ()
		{
			foreach (var tween in DOTween.running.ToArray ()) {
				if (tween.Goto (tween.elapsed + Time.deltaTime)) DOTween.running.Remove (tween);
			}
		}
	}

	public static class TweenExtensions
	{
		public static T OnStart<T> (this T t, Action action) where T : Tween { t.onStart = action; return t; }
		public static T OnComplete<T> (this T t, Action action) where T : Tween { t.onComplete = action; return t; }
		public static T SetEase<T> (this T t, Ease ease) where T : Tween { return t; }
		public static T SetLoops<T> (this T t, int loops) where T : Tween { t.loops = loops; return t; }

		/// <summary>
		/// snapping is ignored here; in DOTween, true rounds the moved values to whole numbers.
		/// </summary>
		public static Tweener DOLocalMoveX (this Transform t, float endValue, float duration, bool snapping = false)
		{
			return LocalMove (t, duration, from => new Vector3 (endValue, from.y, from.z));
		}
		public static Tweener DOLocalMoveY (this Transform t, float endValue, float duration, bool snapping = false)
		{
			return LocalMove (t, duration, from => new Vector3 (from.x, endValue, from.z));
		}
		static Tweener LocalMove (Transform t, float duration, Func<Vector3, Vector3> end)
		{
			return new Tweener (t, duration, () => {
				var from = t.localPosition;
				var to   = end (from);
				return p => t.localPosition = from + (to - from) * p;
			});
		}
		/// <summary>
		/// mode is ignored here, and the Euler angles always go straight from start to end, while
		/// DOTween's Fast takes the shortest way round.
		/// </summary>
		public static Tweener DOLocalRotate (this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener (t, duration, () => {
				var from = t.localEulerAngles;
				return p => t.localEulerAngles = from + (endValue - from) * p;
			});
		}
		public static Tweener DOMove (this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener (t, duration, () => {
				var from = t.position;
				return p => t.position = from + (endValue - from) * p;
			});
		}
		public static Tweener DOFade (this AudioSource a, float endValue, float duration)
		{
			return new Tweener (a, duration, () => {
				var from = a.volume;
				return p => a.volume = from + (endValue - from) * p;
			});
		}
		public static Tweener DOFade (this CanvasGroup g, float endValue, float duration)
		{
			return new Tweener (g, duration, () => {
				var from = g.alpha;
				return p => g.alpha = from + (endValue - from) * p;
			});
		}
	}
}
