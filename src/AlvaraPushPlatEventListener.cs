using UnityEngine;
using System;

public class AlvaraPushPlatEventListener : MonoBehaviour
{

    public AlvaraPushPlatEventListener()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
#if UNITY_ANDROID
		AlvaraPushPlatMannager.pushInitSuccessEvent += pushInitSuccessEvent;
		AlvaraPushPlatMannager.pushInitFailEvent += pushInitFailEvent;
		AlvaraPushPlatMannager.pushShowSuccessEvent += pushShowSuccessEvent;
		AlvaraPushPlatMannager.pushShowFailEvent += pushShowFailEvent;
        AlvaraPushPlatMannager.getAwardSuccessEvent += getAwardSuccessEvent;
        AlvaraPushPlatMannager.getAwardFailEvent += getAwardFailEvent;
        AlvaraPushPlatMannager.getTaskListSuccessEvent += getTaskListSuccessEvent;
        AlvaraPushPlatMannager.getTaskListFailEvent += getTaskListFailEvent;
        AlvaraPushPlatMannager.getTaskFinishReportSuccessEvent += getTaskFinishReportSuccessEvent;
        AlvaraPushPlatMannager.getTaskFinishReportFailEvent += getTaskFinishReportFailEvent;

#endif
	}
	
	void OnDisable()
	{
#if UNITY_ANDROID
		AlvaraPushPlatMannager.pushInitSuccessEvent -= pushInitSuccessEvent;
		AlvaraPushPlatMannager.pushInitFailEvent -= pushInitFailEvent;
		AlvaraPushPlatMannager.pushShowSuccessEvent -=  pushShowSuccessEvent;
		AlvaraPushPlatMannager.pushShowFailEvent -=  pushShowFailEvent;
        AlvaraPushPlatMannager.getTaskListSuccessEvent -= getTaskListSuccessEvent;
        AlvaraPushPlatMannager.getTaskListFailEvent -= getTaskListFailEvent;  
        AlvaraPushPlatMannager.getAwardSuccessEvent -= getAwardSuccessEvent;
        AlvaraPushPlatMannager.getAwardFailEvent -= getAwardFailEvent;
        AlvaraPushPlatMannager.getTaskFinishReportSuccessEvent -= getTaskFinishReportSuccessEvent;
        AlvaraPushPlatMannager.getTaskFinishReportFailEvent -= getTaskFinishReportFailEvent;
#endif
	}

	public void pushInitSuccessEvent()
	{
		Debug.Log("push plat init success");
        AlvaraPushPlatUnity.showPushPlatWithShowType(AlvaraPushPlatUnity.AlvaraShowType.LANDSCAPE);
	}
	
	public void pushInitFailEvent(String error)
	{
		Debug.Log("push plat init fail");
	}


	public void pushShowSuccessEvent()
	{
		Debug.Log("push plat show success");
	}
	
	public void pushShowFailEvent(String error)
	{
		Debug.Log("push plat show fail");
	}

    public void getAwardSuccessEvent(String data)
    {
        
        Debug.Log("get award success");
    }
    public void getAwardFailEvent(String error)
    {
        Debug.Log("get award fail");
    }
	

    public void getTaskListSuccessEvent(String data)
    {
        Debug.Log("push plat TaskList success");
    }

    public void getTaskListFailEvent(String error)
    {
        Debug.Log("push plat TaskList fail");
    }

    public void getTaskFinishReportSuccessEvent(String data)
    {
        Debug.Log("TaskList report success");
    }
    public void getTaskFinishReportFailEvent(String error)
    {
        Debug.Log("TaskList report fail");
    }


	

}
