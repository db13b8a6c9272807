/*
 * Controls the logo letters. Init swaps in Chinese letter sprites for Chinese system languages,
 * ShowLogo and HideLogo play the letter tweens, and SetColor recolours one letter.
 */
using UnityEngine;

public class LogoManager : MonoSingleton<LogoManager> 
{
	[SerializeField] TweenScale2dtk[] _tsElements;
	tk2dSprite _colorSprite;
	public override void Init () {
		base.Init ();
		// These branches index four elements, so the array needs at least four entries.
		// Traditional and generic Chinese differ from simplified only in the third letter's
		// sprite.
		if(Application.systemLanguage == SystemLanguage.ChineseSimplified){
			_tsElements[0].GetComponent<tk2dSprite>().SetSprite("logoletterCh_Y");
			_tsElements[1].GetComponent<tk2dSprite>().SetSprite("logoletterCh_O");
			_tsElements[2].GetComponent<tk2dSprite>().SetSprite("logoletterCh_P");
			_tsElements[3].GetComponent<tk2dSprite>().SetSprite("logoletterCh_S");
		}else if(Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage  == SystemLanguage.Chinese ){
			_tsElements[0].GetComponent<tk2dSprite>().SetSprite("logoletterCh_Y");
			_tsElements[1].GetComponent<tk2dSprite>().SetSprite("logoletterCh_O");
			_tsElements[2].GetComponent<tk2dSprite>().SetSprite("logoletterCh_P_T");
			_tsElements[3].GetComponent<tk2dSprite>().SetSprite("logoletterCh_S");
		}
	}


	/// <summary>
	/// After every round one logo letter, picked at random, takes a random element colour.
	/// </summary>
	public void SetColor(){
		// Integer Random.Range excludes the upper bound, so both picked indices stay inside their
		// arrays.
		_colorSprite = _tsElements[Random.Range(0,_tsElements.Length)].GetComponent<tk2dSprite>();
		_colorSprite.color = MonoSingleton<GUIColorize>.Instance.elements[Random.Range(0,MonoSingleton<GUIColorize>.Instance.elements.Length)];
	}

	public void ShowLogo(){
		MonoSingleton<SoundController>.Instance.PlayClip(1);
		foreach (var element in _tsElements) {
			element.PlayForward();
		}
	}

	public void HideLogo(){
		foreach (var element in _tsElements) {
			element.PlayReverse();
		}
	}
}
