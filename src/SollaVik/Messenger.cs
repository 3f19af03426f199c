using System;
using System.Collections.Generic;
using UnityEngine;

namespace SollaVik
{
	/// <summary>
	/// Delivers each message to the listeners of its runtime type, in the order they were added.
	/// A listener may add or remove listeners, or dispatch again, while it is being called.
	/// </summary>
	public static class Messenger
	{
		public delegate void MessageDelegate<T>(T msg) where T : Message;

		private class Listener
		{
			public Delegate callback;
			public Action<Message> invoke;
			public bool isPersistent;
		}

		#region Private Vars
		private static readonly Dictionary<Type, List<Listener>> _listeners = new Dictionary<Type, List<Listener>>();
		#endregion Private Vars

		#region Public Methods
		/// <summary>
		/// Dropped at the next dispatch once the component that listens has been destroyed.
		/// </summary>
		public static void AddListener<T>(MessageDelegate<T> listener) where T : Message
		{
			Add(listener, false);
		}

		/// <summary>
		/// Stays for the whole run.
		/// </summary>
		public static void AddPersistentListener<T>(MessageDelegate<T> listener) where T : Message
		{
			Add(listener, true);
		}

		public static void RemoveListener<T>(MessageDelegate<T> listener) where T : Message
		{
			GetListeners(typeof(T)).RemoveAll(l => l.callback.Equals(listener));
		}

		public static void Dispatch(Message msg)
		{
			List<Listener> listeners = GetListeners(msg.GetType());
			foreach (Listener listener in listeners.ToArray())
			{
				// Skips a listener that an earlier one removed during this dispatch.
				if (!listeners.Contains(listener))
					continue;
				if (!listener.isPersistent && listener.callback.Target is UnityEngine.Object owner && owner == null)
				{
					listeners.Remove(listener);
					continue;
				}
				listener.invoke(msg);
			}
		}

		/// <summary>
		/// The same delivery; the message itself names the target.
		/// </summary>
		public static void Dispatch(Message msg, GameObject target)
		{
			Dispatch(msg);
		}
		#endregion Public Methods

		#region Private Methods
		/// <summary>
		/// A listener already added is held once.
		/// </summary>
		private static void Add<T>(MessageDelegate<T> listener, bool isPersistent) where T : Message
		{
			List<Listener> listeners = GetListeners(typeof(T));
			if (listeners.Exists(l => l.callback.Equals(listener)))
				return;
			listeners.Add(new Listener { callback = listener, invoke = msg => listener((T)msg), isPersistent = isPersistent });
		}

		private static List<Listener> GetListeners(Type type)
		{
			if (!_listeners.TryGetValue(type, out List<Listener> listeners))
			{
				listeners = new List<Listener>();
				_listeners.Add(type, listeners);
			}
			return listeners;
		}
		#endregion Private Methods
	}
}
