// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Add(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public bool CompareTag(string value) { return tag == value; }

		/// <summary>
		/// Activation wakes (Awake, then OnEnable) what becomes active; deactivation disables it and
		/// stops its coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			if (_active == value)
				return;
			var tree = Tree().Select(go => (go, was: go.activeInHierarchy)).ToList();
			_active = value;
			foreach (var (go, was) in tree)
			{
				if (!was && go.activeInHierarchy)
					go.WakeSelf();
				else if (was && !go.activeInHierarchy)
				{
					foreach (Component c in go.components.ToArray())
						c.Sleep();
				}
			}
		}

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Tree().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
		}

		/// <summary>
		/// Unity's GetComponentInParent without includeInactive skips inactive objects; this walk
		/// checks the object and every ancestor whether active or not.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		/// <summary>
		/// Calls the named method, public or not, on every component of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			// Unity by default logs an error when no component has the method; here a message
			// without a receiver passes silently.
			foreach (Component c in components.ToArray())
			{
				if (!c._destroyed)
					c.Call(methodName, value);
			}
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Tree())
					yield return go;
		}

		/// <summary>
		/// Adds a new component of the type, after each component it requires that the object lacks,
		/// with an empty event in each serialized UnityEvent field left null; it wakes when the object
		/// is active.
		/// </summary>
		internal Component Add(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!require.type.IsAbstract && !components.Any(require.type.IsInstanceOfType))
					Add(require.type);
			var component = (Component)Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (field.FieldType == typeof(Events.UnityEvent) && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
					field.SetValue(component, new Events.UnityEvent());
			Add(component);
			if (activeInHierarchy)
				component.Wake();
			return component;
		}

		internal void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		internal void RemoveComponent(Component component)
		{
			component.Sleep();
			component._destroyed = true;
			components.Remove(component);
		}

		/// <summary>
		/// Unity defers destruction until after the current Update loop and calls OnDestroy; here
		/// the whole tree goes at once and only OnDisable runs.
		/// </summary>
		internal void DestroyTree()
		{
			if (transform.parent != null)
				transform.parent.children.Remove(transform);
			foreach (GameObject go in Tree().ToList())
			{
				foreach (Component c in go.components.ToArray())
					c.Sleep();
				foreach (Component c in go.components)
					c._destroyed = true;
				go._destroyed = true;
				Engine.objects.Remove(go);
			}
		}

		internal void WakeSelf()
		{
			foreach (Component c in components.ToArray())
				c.Wake();
		}

		/// <summary>
		/// Wakes every active object of this tree.
		/// </summary>
		internal void Wake()
		{
			foreach (GameObject go in Tree().Where(go => go.activeInHierarchy).ToList())
				go.WakeSelf();
		}

		internal GameObject CloneInto(Dictionary<Object, Object> map, Transform parent)
		{
			var copy = new GameObject(map.Count == 0 ? name + "(Clone)" : name);
			copy._active = _active;
			copy.tag = tag;
			copy.layer = layer;
			map[this] = copy;
			Transform t = copy.transform;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			t.parent = parent;
			map[transform] = t;
			foreach (Component c in components.Skip(1))
			{
				Component clone = (Component)c.ShallowCopy();
				clone.ResetEngineState();
				copy.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.CloneInto(map, t);
			return copy;
		}
	}
}
