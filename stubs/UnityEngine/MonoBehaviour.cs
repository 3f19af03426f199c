// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _started;
		internal List<Coroutine> _coroutines = new List<Coroutine>();

		/// <summary>
		/// Runs the routine at once up to its first yield; the engine moves it on each frame.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(routine);
			_coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in _coroutines)
				c.done = true;
			_coroutines.Clear();
		}

		internal override void ResetEngineState()
		{
			base.ResetEngineState();
			_started = false;
			_coroutines = new List<Coroutine>();
		}

		internal override void Sleep()
		{
			base.Sleep();
			if (!gameObject.activeInHierarchy || _destroyed)
				StopAllCoroutines();
		}
	}

	public class Coroutine
	{
		private readonly IEnumerator _routine;
		private float _resumeTime;
		internal bool done;

		internal Coroutine(IEnumerator routine) { _routine = routine; }

		internal void Step()
		{
			if (done || Time.time < _resumeTime)
				return;
			if (!_routine.MoveNext())
				done = true;
			else if (_routine.Current is WaitForSeconds wait)
				_resumeTime = Time.time + wait.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
