// Stand-in for the Alvara push SDK (a cross-promotion service is not rebuilt): each call is recorded
// and answered through the AlvaraPushPlatMannager events, success once the SDK is initialised and
// failure before.
using System;
using UnityEngine;

public static class AlvaraPushPlatMannager
{
    public static event Action pushInitSuccessEvent;
    public static event Action<string> pushInitFailEvent;
    public static event Action pushShowSuccessEvent;
    public static event Action<string> pushShowFailEvent;
    public static event Action<string> getAwardSuccessEvent;
    public static event Action<string> getAwardFailEvent;
    public static event Action<string> getTaskListSuccessEvent;
    public static event Action<string> getTaskListFailEvent;
    public static event Action<string> getTaskFinishReportSuccessEvent;
    public static event Action<string> getTaskFinishReportFailEvent;

    internal static void Answer(Action success, Action<string> fail)
    {
        if (AlvaraPushPlatUnity.initialized)
        {
            if (success != null)
            {
                success();
            }
        }
        else if (fail != null)
        {
            fail("not initialized");
        }
    }

    internal static void Answer(Action<string> success, Action<string> fail, string data)
    {
        Answer(success == null ? null : (Action)(() => success(data)), fail);
    }

    internal static void Init() { Answer(pushInitSuccessEvent, pushInitFailEvent); }
    internal static void Show() { Answer(pushShowSuccessEvent, pushShowFailEvent); }
    internal static void Award() { Answer(getAwardSuccessEvent, getAwardFailEvent, ""); }
    internal static void TaskList() { Answer(getTaskListSuccessEvent, getTaskListFailEvent, ""); }
    internal static void Report(string eventId) { Answer(getTaskFinishReportSuccessEvent, getTaskFinishReportFailEvent, eventId); }
}

public static class AlvaraPushPlatUnity
{
    public enum AlvaraShowType
    {
        LANDSCAPE,
        PORTRAIT
    }

    internal static bool initialized;

    public static void initWithAppkey(string appKey, string appSecret, string channel, bool debug)
    {
        Host.Record("push", "init " + appKey + " " + channel);
        initialized = true;
        AlvaraPushPlatMannager.Init();
    }

    public static void showPushPlatWithShowType(AlvaraShowType showType)
    {
        Host.Record("push", "show " + showType);
        AlvaraPushPlatMannager.Show();
    }

    public static void getAward()
    {
        Host.Record("push", "get award");
        AlvaraPushPlatMannager.Award();
    }

    public static void getTaskList()
    {
        Host.Record("push", "get task list");
        AlvaraPushPlatMannager.TaskList();
    }

    public static void commitTaskWithEventID(string eventId)
    {
        Host.Record("push", "commit task " + eventId);
        AlvaraPushPlatMannager.Report(eventId);
    }
}
