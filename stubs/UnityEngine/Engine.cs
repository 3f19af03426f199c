// Stand-in for the Unity engine's player loop, used only by the example and the tests. Not Unity
// itself: no physics, no rendering. Contacts are what the caller reports, delivered with SendMessage.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>
		/// One frame: Time is set, what has not started Starts, every active and enabled behaviour
		/// Updates, coroutines move on, then LateUpdate.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Live())
			{
				if (!b._started && b.isActiveAndEnabled)
				{
					b._started = true;
					if (b.Call("Start") is System.Collections.IEnumerator routine)
						b.StartCoroutine(routine);
				}
			}
			foreach (MonoBehaviour b in Live())
				if (b._started && b.isActiveAndEnabled)
					b.Call("Update");
			foreach (MonoBehaviour b in Live())
			{
				if (!b.gameObject.activeInHierarchy)
					continue;
				foreach (Coroutine c in b._coroutines.ToArray())
					c.Step();
				b._coroutines.RemoveAll(c => c.done);
			}
			foreach (MonoBehaviour b in Live())
				if (b._started && b.isActiveAndEnabled)
					b.Call("LateUpdate");
		}

		/// <summary>
		/// Destroys every object: a fresh scene.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Object.Destroy(go);
			Time.time = 0;
		}

		/// <summary>
		/// An object with the components, as a scene holds it: inactive at the root, so that every
		/// component wakes once its root is switched on, with its fields in place.
		/// </summary>
		public static GameObject Build(string name, Transform parent, params System.Type[] components)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			go.transform.parent = parent;
			foreach (System.Type type in components)
				go.Add(type);
			go.SetActive(parent != null);
			return go;
		}

		/// <summary>
		/// Hands a particle system its collision events with another object and sends
		/// OnParticleCollision to the system's object.
		/// </summary>
		public static void ParticleCollision(ParticleSystem system, GameObject other, params ParticleCollisionEvent[] events)
		{
			system.collisionEvents[other] = events.ToList();
			system.SendMessage("OnParticleCollision", other);
		}

		private static IEnumerable<MonoBehaviour> Live()
		{
			return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList().Where(b => !b._destroyed);
		}
	}
}
