// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds the parameters that the scripts set. No state machine runs, so a trigger stays set
	/// until it is reset or the animator is rebound.
	/// </summary>
	public class Animator : Behaviour
	{
		private readonly HashSet<string> _triggers = new HashSet<string>();
		private readonly Dictionary<string, int> _integers = new Dictionary<string, int>();

		public bool isInitialized { get { return isActiveAndEnabled; } }

		public void SetTrigger(string name) { _triggers.Add(name); }
		public void ResetTrigger(string name) { _triggers.Remove(name); }
		public bool GetBool(string name) { return _triggers.Contains(name); }
		public void SetInteger(string name, int value) { _integers[name] = value; }
		public int GetInteger(string name) { return _integers.TryGetValue(name, out int v) ? v : 0; }

		public void Rebind()
		{
			_triggers.Clear();
			_integers.Clear();
		}
	}

	public class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
		/// <summary>
		/// Set by the engine side: the plays of the state so far.
		/// </summary>
		public float normalizedTime { get; set; }
	}
}
