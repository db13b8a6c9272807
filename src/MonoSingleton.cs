using UnityEngine;

/// <summary>
/// Base of every scene singleton. Instance finds the scene's object and runs Init once; Awake runs
/// Init when Instance has not done so yet.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;
    private bool _isInitialized;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance != null)
                {
                    _instance.InitOnce();
                }
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        _instance = (T)this;
        InitOnce();
    }

    private void InitOnce()
    {
        // Marked first, so an Init that reaches Instance again does not run twice.
        if (_isInitialized)
        {
            return;
        }
        _isInitialized = true;
        Init();
    }

    public virtual void Init()
    {
    }
}
