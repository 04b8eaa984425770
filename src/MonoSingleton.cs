using UnityEngine;

/// <summary>
/// Component singleton base: Instance is the last component of type T that woke, and null before
/// one has. Subclasses that declare their own Awake call base.Awake().
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    public void Awake()
    {
        Instance = this as T;
    }
}
