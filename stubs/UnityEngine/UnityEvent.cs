// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private Action _listeners = () => { };

		public void AddListener(Action call) { _listeners += call; }
		public void Invoke() { _listeners(); }
	}
}
