// Stand-in for the DOTween tweening library: only what the game's scripts call. Not DOTween itself.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InQuad
	}

	public delegate void TweenCallback();

	public static class ShortcutExtensions
	{
		/// <summary>
		/// Moves the transform to the end over the duration, frame by frame.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			Tweener tween = target.gameObject.AddComponent<Tweener>();
			tween.from = target.position;
			tween.to = endValue;
			tween.duration = duration;
			return tween;
		}
	}

	/// <summary>
	/// The hidden behaviour that runs one tween and removes itself at the end.
	/// </summary>
	public class Tweener : MonoBehaviour
	{
		internal Vector3 from;
		internal Vector3 to;
		internal float duration;
		private float _elapsed;
		private Ease _ease = Ease.Linear;
		private TweenCallback _onComplete;

		public Tweener SetEase(Ease ease) { _ease = ease; return this; }
		public Tweener OnComplete(TweenCallback action) { _onComplete = action; return this; }

		private void Update()
		{
			_elapsed += Time.deltaTime;
			float t = duration > 0 ? Math.Min(1f, _elapsed / duration) : 1f;
			float eased = _ease == Ease.InQuad ? t * t : t;
			transform.position = from + (to - from) * eased;
			if (t < 1f)
				return;
			Destroy(this);
			if (_onComplete != null)
				_onComplete();
		}
	}
}
