using UnityEngine;

/// <summary>
/// Singleton kept across scene loads; a newer instance replaces the older one and destroys its
/// object.
/// </summary>
public class MonoSingleMode<T> : MonoBehaviour where T : MonoSingleMode<T>
{
    public static T mInstance;

    protected virtual void Awake()
    {
        if (mInstance != null && mInstance != this)
        {
            Destroy(mInstance.gameObject);
        }
        mInstance = (T)this;
        DontDestroyOnLoad(gameObject);
    }
}
