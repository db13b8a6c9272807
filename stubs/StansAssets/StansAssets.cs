// Stand-in for Stan's mobile native plug-ins: SA_Singleton makes its object on first use, and
// MobileNativeMessage is a native alert on the device, recorded for the host, which can press its
// button (Press) to close it.
using System;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }
}

public class MobileNativeMessage
{
    static MobileNativeMessage _shown;
    readonly string _ok;

    public Action OnComplete = delegate { };

    public MobileNativeMessage(string title, string message) : this(title, message, "Ok") { }

    public MobileNativeMessage(string title, string message, string ok)
    {
        _ok = ok;
        _shown = this;
        Host.Record("alert", title + ": " + message + " [" + ok + "]");
    }

    internal static void Forget() { _shown = null; }

    /// <summary>The player taps the shown alert's button; false when no alert has that button.</summary>
    public static bool Press(string button)
    {
        MobileNativeMessage shown = _shown;
        if (shown == null || shown._ok != button)
        {
            return false;
        }
        _shown = null;
        shown.OnComplete();
        return true;
    }
}
