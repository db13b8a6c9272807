/*
 * Holds the game's store and social-page link strings on one scene object, editable field by field
 * in the Inspector and reachable through the MonoSingleton<URLS> base.
 */
using UnityEngine;

//ссылки на ресурсы игры
public class URLS : MonoSingleton<URLS> {
    [Header("Эплстор")]
    public string APPLE_STORE="EMPTY_URL";
	public string APPLE_ID="EMPTY";
    [Header("Гуглстор")]
    public string GOOGLE_PLAY = "EMPTY_URL";
	
	[Header("Издатель в фейсбуке")]
	public string PUBLISHER_FB="EMPTY_URL";		
	[Header("Издатель в твиттере")]
	public string PUBLISHER_TW="EMPTY_URL"; 
	
	[Header("Разработчик в фейсбуке")]
	public string DEVELOPER_FB="EMPTY_URL";		
	[Header("Разработчик в твиттере")]
	public string DEVELOPER_TW="EMPTY_URL";	
	
}
