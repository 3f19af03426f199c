// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		/// <summary>
		/// The host project's layers: a name not seen before takes the next free number.
		/// </summary>
		private static readonly List<string> _layers = new List<string> { "Default" };

		public int value;

		public static int NameToLayer(string layerName)
		{
			if (!_layers.Contains(layerName))
				_layers.Add(layerName);
			return _layers.IndexOf(layerName);
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct SortingLayer
	{
		public string name;

		public static SortingLayer[] layers { get { return new[] { new SortingLayer { name = "Default" } }; } }
	}
}
