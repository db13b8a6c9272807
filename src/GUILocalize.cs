/*
 * Fills text meshes with localized strings and picks the app language from the device setting.
 */
using UnityEngine;
using SmartLocalization;

public class GUILocalize : MonoBehaviour {
	[SerializeField] string _locolizedKey = "EMPTY";

	// Use this for initialization
	void Start () {
		// Both mesh types are checked, so an object that carries both gets the text in each.
		if(GetComponent<tk2dTextMesh>()){
			GetComponent<tk2dTextMesh>().text = LanguageManager.Instance.GetTextValue(_locolizedKey);
		}
		if(GetComponent<TextMesh>()){
			GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(_locolizedKey);
		}
	}

	public static void SetSystemLanguage(){
		SmartCultureInfo systemCulture = LanguageManager.Instance.GetDeviceCultureIfSupported();
		
		// Generic Chinese maps to traditional. Other languages use the device culture when it is
		// supported, and otherwise the current language stays.
		if(Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese ){
			LanguageManager.Instance.ChangeLanguage("zh-CHT");
		}
		else if(Application.systemLanguage == SystemLanguage.ChineseSimplified){
			LanguageManager.Instance.ChangeLanguage("zh-CHS");
		}
		else if(systemCulture != null){
			LanguageManager.Instance.ChangeLanguage(systemCulture);
		}
	}
}
