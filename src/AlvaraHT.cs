/*
 * Forwards game requests to a Java activity class and logs the answers that come back. Awake
 * caches the current activity and this object's name in statics. AlvaraHTEvent passes both of
 * them, plus arguments for each request, to a matching static method on that class, so the Java
 * side knows which object to answer. Each callback echoes its payload to the Java log helper and
 * the Unity console. InitComplete also chains straight into a recommendation request.
 */
using UnityEngine;

/// <summary>
/// Static bridge: AlvaraHTEvent sends requests to the Java side, and results come back as string
/// messages to the methods below, each logged on both sides.
/// </summary>
public class AlvaraHT : MonoBehaviour
{

	/// <summary>
	/// Inspector flag that Awake copies into the static debugMode, so changing it after Awake has
	/// no effect on requests.
	/// </summary>
	[SerializeField]
	private bool _debugMode;
	private static bool debugMode;

	/// <summary>
	/// UnityPlayer class handle, used only to read currentActivity.
	/// </summary>
	static AndroidJavaClass ajc;
	static AndroidJavaObject ajo;
	
	/// <summary>
	/// Name of the GameObject this component sits on, sent with every request so replies are
	/// addressed to it; renaming the object after Awake leaves the old name here.
	/// </summary>
	static string _objectName;
	
	/// <summary>
	/// Fills the statics that AlvaraHTEvent needs, so a call before any instance's Awake passes a
	/// null activity. With several instances, the last Awake wins.
	/// </summary>
	void Awake()
	{
		debugMode = _debugMode;
		
		_objectName = transform.name;
		ajc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		ajo = ajc.GetStatic <AndroidJavaObject>("currentActivity");
	}
	
	/// <summary>
	/// Each enum value is tested in its own if block and only one can match, so any other value
	/// sends nothing. Every branch builds a new MainActivity class handle, passes the cached
	/// activity first and the object name last.
	/// </summary>
	public static void AlvaraHTEvent(AlvaraEvent EventName)
	{
	
		if(EventName == AlvaraEvent.HTInit)
		{
			Debug.LogError("------------AlvaraHTInit");

			// The Java side receives the debug flag as the string "1" or "0", not as a boolean.
			string debugmode = debugMode ? "1" : "0";
			AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
			acjObj.CallStatic("AlvaraHTInit",ajo,debugmode,_objectName);
		}
		
		if(EventName == AlvaraEvent.HTShowRecommend)
		{
			Debug.LogError("------------AlvaraHTShowRecommend");
			string screenType;
			// Both portrait orientations send "2"; every other value, such as LandscapeLeft or
			// AutoRotation, sends "1".
			switch (Screen.orientation)
			{
			case ScreenOrientation.Portrait:
			case ScreenOrientation.PortraitUpsideDown:
				screenType = "2";
				break;
			default:
				screenType = "1";
				break;
			}
            AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
			acjObj.CallStatic("AlvaraHTShowRecommend",ajo,screenType,_objectName);
			
		}
		
		if(EventName == AlvaraEvent.HTGetRewards)
		{
			Debug.LogError("------------AlvaraHTGetRewards");
			AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
			acjObj.CallStatic("AlvaraHTGetRewards",ajo,_objectName);
		}
		
		if(EventName == AlvaraEvent.HTGetTaskList)
		{
			Debug.LogError("------------AlvaraHTGetTaskList");
			AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
			acjObj.CallStatic("AlvaraHTGetTaskList",ajo,_objectName);
		}
		
		if(EventName == AlvaraEvent.HTReportingTasks)
		{
			Debug.LogError("------------AlvaraHTReportingTasks");
			AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
			// The second argument is the fixed string "TasksId".
			acjObj.CallStatic("AlvaraHTReportingTasks",ajo,"TasksId",_objectName);
		}
		
		if(EventName == AlvaraEvent.PushInit)
		{
			Debug.LogError("------------AlvaraPushInit");
			AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
			acjObj.CallStatic("AlvaraPushInit",ajo,_objectName);
		}
	}
	
	
//---------------------------------------------CallBack--------------------------------------//
	public void InitComplete (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
		Debug.LogError("[InitComplete] : '" + data + "'");
		// Requests a recommendation as soon as init reports back, so HTInit leads to
		// HTShowRecommend without a separate call, using the orientation at that moment.
		AlvaraHTEvent(AlvaraEvent.HTShowRecommend);
	}

	/// <summary>
	/// Sends the payload unchanged to showLog, then to the console; the callbacks down to
	/// onReportingTasksFail follow this pattern and differ only in their tag.
	/// </summary>
	private void onShowSuccess (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onShowSuccess] : '" + data + "'");
	}
	
	private void onShowFail (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onShowFail] : '" + data + "'");
	}
	
    private void onShowClose (string data)
    {
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onShowClose] : '" + data + "'");
    }
	private void onGetRewardsSuccess (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onGetRewardsSuccess] : '" + data + "'");
	}
	
	private void onGetRewardsFail (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onGetRewardsFail] : '" + data + "'");
	}
	
	private void onGetTaskListSuccess (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onGetTaskListSuccess] : '" + data + "'");
        
	}
	
	private void onGetTaskListFail (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onGetTaskListFail] : '" + data + "'");
	}
	
	private void onReportingTasksSuccess (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onReportingTasksSuccess] : '" + data + "'");
	}
	private void onReportingTasksFail (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog",data);
		
        Debug.LogError("[onReportingTasksFail] : '" + data + "'");
        
	}
	
	/// <summary>
	/// Unlike the other callbacks, this one adds the prefix "notifiercallback=" to the payload
	/// before sending it to showLog.
	/// </summary>
	public void onNotifierCallBack (string data)
	{
		AndroidJavaClass acjObj = new AndroidJavaClass("com.example.zplayhtunitydemo.MainActivity");
		acjObj.CallStatic("showLog","notifiercallback=" + data);
		
        Debug.LogError("[onNotifierCallBack] '" + data + "'");
	}
	
}
