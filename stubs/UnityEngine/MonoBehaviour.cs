// Stand-in for Unity's MonoBehaviour: Invoke, InvokeRepeating and coroutines on the game clock that
// the host steps (see Host). Methods are found by name, private ones too, as Unity does.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Scene.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Scene.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Scene.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Scene.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Scene.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Scene.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Scene.StartCoroutine(this, (IEnumerator)Scene.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { Scene.StopCoroutines(this, methodName); }
    }

    /// <summary>
    /// Unlike Unity's, neither Coroutine nor WaitForSeconds here derives from YieldInstruction;
    /// each only holds its fields for the scene.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal double resumeAt;
        internal long frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        internal static double now;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
    }
}
