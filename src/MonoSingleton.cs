using UnityEngine;

/// <summary>
/// The one T in the scene, registered in Awake, or made on a new GameObject when there is none.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Never makes one.
	/// </summary>
	public static bool HasInstance { get { return _instance != null; } }

	protected virtual void Awake()
	{
		_instance = (T)this;
	}
}
