// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object. A destroyed object equals null, as in the engine.
	/// </summary>
	public class Object
	{
		internal bool _destroyed;
		private string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a._destroyed;
			bool bNull = b is null || b._destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Copies the whole GameObject with its children and components. References that point into
		/// the copied hierarchy are pointed at the copies.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneInto(map, parent);
			foreach (Object clone in map.Values)
			{
				for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(clone) is Object value && map.TryGetValue(value, out Object mapped))
							field.SetValue(clone, mapped);
					}
				}
			}
			copy.Wake();
			return (T)map[original];
		}

		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
				go.DestroyTree();
			else if (obj is Component component)
				component.gameObject.RemoveComponent(component);
			else
				obj._destroyed = true;
		}

		/// <summary>
		/// Components of type T on active objects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
		}

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}
}
