/*
 * Draws five buttons with Unity's immediate-mode GUI, and each click makes one static call on
 * AlvaraPushPlatUnity: setup with app key, secret and channel, landscape display, award, task
 * list, or task report.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlvaraPushPlatUnity3dPluginsDemo : MonoBehaviour {
	public Texture Button0;
	public Texture Button1;

	void OnGUI()
	{
		// Copies the skin's button style so the size, font and color changes don't alter the
		// shared skin; the copy is rebuilt on every OnGUI pass.
		GUIStyle Button_Style = new GUIStyle(GUI.skin.button);
		Button_Style.fontSize = 30;
		Button_Style.font = Resources.Load("Fonts/comic", typeof(Font)) as Font;
		Button_Style.normal.textColor = Color.white;
		Button_Style.hover.textColor = Color.white;

		// GUI.Button returns true only in the pass where a click lands, so each call runs once per
		// click.
		if (GUI.Button(new Rect(40, 144, 220, 150), "device init", Button_Style))
		{
			AlvaraPushPlatUnity.initWithAppkey("YOUR_APP_ID","YOUR_APP_SECRET","chanel_123",true);
		}
		if (GUI.Button(new Rect(40, 364, 220, 150), "show pushplat", Button_Style))
		{
			AlvaraPushPlatUnity.showPushPlatWithShowType(AlvaraPushPlatUnity.AlvaraShowType.LANDSCAPE);
		}
		if (GUI.Button(new Rect(300, 364, 220, 150), "get award", Button_Style))
		{
			AlvaraPushPlatUnity.getAward();
		}
		if (GUI.Button(new Rect(40, 624, 220, 150), "get TaskList", Button_Style))
		{
			AlvaraPushPlatUnity.getTaskList();
		}
		if (GUI.Button(new Rect(300, 624, 220, 150), "TaskList report", Button_Style))
		{
			AlvaraPushPlatUnity.commitTaskWithEventID("eventID");
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

}
