using UnityEngine;

/// <summary>
/// A component the scene holds once; Instance is the one last woken, so a reloaded scene takes over.
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : CustomUnitySingleton<T>
{
    public static T Instance { get; private set; }

    void Awake()
    {
        Instance = (T)this;
    }
}
