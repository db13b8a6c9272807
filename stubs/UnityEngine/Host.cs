// Stand-in for the Unity player as the host program drives it (not a Unity API): it steps the game
// clock frame by frame, loads the scene that the host registered, presses OnGUI buttons, and keeps
// what reached the device and service stand-ins (URLs, alerts, ads, scores, shares, Java calls,
// sounds, analytics) for the host to print.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<string> _records = new List<string>();
        static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();

        public const float FrameTime = 1f / 30f;

        /// <summary>What reached the stand-ins, oldest first, as "kind: text".</summary>
        public static IReadOnlyList<string> Records { get { return _records; } }

        public static void Record(string kind, string text) { _records.Add(kind + ": " + text); }

        /// <summary>Returns the records since the last call and forgets them.</summary>
        public static string[] TakeRecords()
        {
            string[] taken = _records.ToArray();
            _records.Clear();
            return taken;
        }

        /// <summary>The builder that SceneManager.LoadScene runs for this build index.</summary>
        public static void RegisterScene(int buildIndex, Action build) { _scenes[buildIndex] = build; }

        internal static void LoadScene(int buildIndex)
        {
            Scene.Clear();
            _scenes[buildIndex]();
        }

        /// <summary>
        /// Forgets every object, record, stored pref and clock reading, and what the plug-ins held:
        /// a fresh device.
        /// </summary>
        public static void Reset()
        {
            Scene.Clear();
            _records.Clear();
            PlayerPrefs.DeleteAll();
            Time.now = 0;
            SmartLocalization.LanguageManager.Forget();
            Heyzap.HeyzapAds.Forget();
            AlvaraPushPlatUnity.initialized = false;
            MobileNativeMessage.Forget();
        }

        public static void Frame() { Scene.Frame(FrameTime); }

        /// <summary>Steps frames until the given game time has passed.</summary>
        public static void Wait(float seconds)
        {
            double end = Time.now + seconds - 1e-6;
            while (Time.now < end)
            {
                Scene.Frame(FrameTime);
            }
        }

        /// <summary>Presses an OnGUI button by its label; false when no script drew one.</summary>
        public static bool PressLabel(string label)
        {
            GUI.pressed = label;
            GUI.found = false;
            foreach (GameObject go in Scene.Objects.ToArray().Where(o => o.activeInHierarchy))
            {
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                {
                    if (b.enabled)
                    {
                        Scene.Call(b, "OnGUI");
                    }
                }
            }
            GUI.pressed = null;
            return GUI.found;
        }
    }
}
