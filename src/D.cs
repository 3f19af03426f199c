using UnityEngine;

/// <summary>
/// Short log calls that hand on to Debug.
/// </summary>
public static class D
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void LogWarning(object message)
	{
		Debug.LogWarning(message);
	}

	public static void Warn(object message, Object context)
	{
		Debug.LogWarning(message, context);
	}
}
