using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SollaVik;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Egg.Tests
{
	/// <summary>
	/// A fresh scene for each test.
	/// </summary>
	public abstract class Scene : IDisposable
	{
		private readonly List<Action> _cleanups = new List<Action>();

		protected Scene()
		{
			Engine.Reset();
		}

		public void Dispose()
		{
			foreach (Action cleanup in _cleanups)
				cleanup();
		}

		protected static GameObject Build(string name, Transform parent, params Type[] components)
		{
			return Engine.Build(name, parent, components);
		}

		protected static GameObject Player(params Type[] components)
		{
			GameObject player = Build("Gilbert", null, components);
			player.AddComponent<BoxCollider2D>();
			player.tag = "Player";
			return player;
		}

		/// <summary>
		/// Sets a field as the engine's serializer would, private ones included.
		/// </summary>
		protected static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// What each dispatch of T looked like, as select saw it then, added to seen.
		/// </summary>
		protected List<object> Record<T>(Func<T, object> select, List<object> seen = null) where T : Message
		{
			seen = seen ?? new List<object>();
			Messenger.MessageDelegate<T> listener = msg => seen.Add(select(msg));
			Messenger.AddListener(listener);
			_cleanups.Add(() => Messenger.RemoveListener(listener));
			return seen;
		}

		protected static string Output(Action action)
		{
			TextWriter console = Console.Out;
			var writer = new StringWriter();
			Console.SetOut(writer);
			action();
			Console.SetOut(console);
			return writer.ToString();
		}

		protected static void Steps(int count, float deltaTime)
		{
			for (int i = 0; i < count; i++)
				Engine.Step(deltaTime);
		}
	}
}
