using UnityEngine;

/// <summary>Runs coroutines for code that is not a behaviour.</summary>
public class CoroutineManager : MonoBehaviour
{
}
