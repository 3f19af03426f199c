/*
 * Empty singleton MonoBehaviour, giving a shared scene object for coroutines.
 */
using UnityEngine;

public class CoroutineHelper : MonoSingleton<CoroutineHelper> {
}
