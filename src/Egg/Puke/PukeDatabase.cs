using System;
using UnityEngine;

namespace Egg.Puke
{
	/// <summary>
	/// What each puke type looks like, looked up by type.
	/// </summary>
	[Serializable]
	public class PukeDatabase
	{
		[Serializable]
		public class Entry
		{
			public PukeType type;
			public Material deathMaterial;
		}

		public Entry[] entries;

		public Entry this[PukeType type]
		{
			get { return Array.Find(entries, e => e.type == type); }
		}
	}
}
