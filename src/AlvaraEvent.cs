/// <summary>
/// Requests that AlvaraHT passes on to the Java side.
/// </summary>
public enum AlvaraEvent
{
    HTInit,
    HTShowRecommend,
    HTGetRewards,
    HTGetTaskList,
    HTReportingTasks,
    PushInit
}
