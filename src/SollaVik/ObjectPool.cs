using System.Collections.Generic;
using UnityEngine;

namespace SollaVik
{
	/// <summary>
	/// A fixed set of inactive copies of a prefab, handed out by Spawn and taken back by Despawn.
	/// With the push model copies come back only through Despawn; without it Spawn also frees the
	/// copies it finds inactive.
	/// </summary>
	public class ObjectPool<T> where T : Component
	{
		#region Private Vars
		private readonly List<T> _free = new List<T>();
		private readonly List<T> _actives = new List<T>();
		private readonly bool _usePushModel;
		#endregion Private Vars

		/// <summary>
		/// A copy of the ones out, so despawning while walking it is safe.
		/// </summary>
		public List<T> Actives { get { return new List<T>(_actives); } }

		public ObjectPool(Transform parent, T prefab, int size, bool usePushModel)
		{
			_usePushModel = usePushModel;
			for (int i = 0; i < size; i++)
			{
				T item = Object.Instantiate(prefab, parent);
				item.gameObject.SetActive(false);
				_free.Add(item);
			}
		}

		#region Public Methods
		/// <summary>
		/// Hands out a free copy, active, or null when none is free.
		/// </summary>
		public void Spawn(ref T item)
		{
			if (!_usePushModel)
			{
				foreach (T active in Actives)
				{
					if (!active.gameObject.activeSelf)
						Despawn(active);
				}
			}

			if (_free.Count == 0)
			{
				item = null;
				return;
			}

			item = _free[_free.Count - 1];
			_free.RemoveAt(_free.Count - 1);
			_actives.Add(item);
			item.gameObject.SetActive(true);
		}

		public void Despawn(T item)
		{
			if (!_actives.Remove(item))
				return;
			item.gameObject.SetActive(false);
			_free.Add(item);
		}

		public void Reset()
		{
			foreach (T item in Actives)
				Despawn(item);
		}
		#endregion Public Methods
	}
}
