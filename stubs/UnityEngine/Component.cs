// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		private static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal bool _awoken;
		internal bool _onEnableCalled;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string value) { return gameObject.CompareTag(value); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal virtual void ResetEngineState()
		{
			_awoken = false;
			_onEnableCalled = false;
		}

		internal void Wake()
		{
			if (_destroyed)
				return;
			if (!_awoken)
			{
				_awoken = true;
				Call("Awake");
			}
			if (!_destroyed && gameObject.activeInHierarchy && (!(this is Behaviour b) || b.enabled) && !_onEnableCalled)
			{
				_onEnableCalled = true;
				Call("OnEnable");
			}
		}

		internal virtual void Sleep()
		{
			if (!_onEnableCalled)
				return;
			_onEnableCalled = false;
			Call("OnDisable");
		}

		/// <summary>
		/// Calls the named method, public or not, declared on this class or a base, with the value
		/// when it takes one. Returns what it returned.
		/// </summary>
		internal object Call(string methodName, object value = null)
		{
			Type type = GetType();
			if (!_methods.TryGetValue((type, methodName), out MethodInfo[] methods))
			{
				var found = new List<MethodInfo>();
				for (Type t = type; t != null; t = t.BaseType)
					found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == methodName && m.GetParameters().Length <= 1));
				_methods[(type, methodName)] = methods = found.ToArray();
			}
			// An exception thrown by the called method reaches the caller unwrapped and stops the
			// frame step or activation under way, whereas Unity logs an exception from a script
			// message and goes on with the rest.
			foreach (MethodInfo method in methods)
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 0)
					return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
				if (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value))
					return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
				if (value == null && parameters[0].HasDefaultValue)
					return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, new[] { parameters[0].DefaultValue }, null);
			}
			return null;
		}
	}
}
