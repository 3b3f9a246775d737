using UnityEngine;

/// <summary>
/// A persistent component that non-component code (the windows) runs coroutines on.
/// </summary>
public class MonoMgr : MonoSingleton<MonoMgr>
{
}
