using UnityEngine;

/// <summary>
/// Scene singleton base. Instance finds the scene's object the first time it is asked for, and
/// again once the cached one has been destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _Instance;

    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<T>();
            }
            return _Instance;
        }
    }
}
