using UnityEngine;

public class AlvaraManager : MonoBehaviour
{
	void Awake()
	{
		// The one-second delay lets AlvaraHT.Awake set the activity and object name first. Renaming
		// InitPush breaks this string call.
		Invoke("InitPush",1);
	}


    void InitPush()
    {
        AlvaraHT.AlvaraHTEvent(AlvaraEvent.PushInit);
    }

    void InitCrossPromo()
    {
        AlvaraHT.AlvaraHTEvent(AlvaraEvent.HTInit);
    }

    void ShowRecommended()
    {
        AlvaraHT.AlvaraHTEvent(AlvaraEvent.HTShowRecommend);
    }
}
