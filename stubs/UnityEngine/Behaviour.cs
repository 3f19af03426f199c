// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (!_awoken || !gameObject.activeInHierarchy)
					return;
				if (value)
					Wake();
				else
					base.Sleep();
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}
}
