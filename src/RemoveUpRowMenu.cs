/*
 * Shows and hides the remove-up-row panel. Before showing, it picks which buttons to enable from
 * the saved gold and skin counts, and showing also shows the skin buttons. Hiding starts
 * GameMenu's up-row alert, shows its remove button and hides the skin buttons. The panel moves to
 * the origin to show and to y 30 after DelayMenu.
 */
using UnityEngine;

public class RemoveUpRowMenu : MonoSingleton<RemoveUpRowMenu> 
{
	Transform _transform;
	[SerializeField] float _TweenerDuration = 0.3f ;
	[SerializeField] float _TweenerDelay ;
	[SerializeField] float _DelayMenu ;
	[SerializeField] TweenScale2dtk[] _tsElements;
	[SerializeField] TweenScale[] _tssElements;
	[SerializeField] TweenScaleText2dtk[] _tsTextElements;
	[SerializeField] bool _isAlphaText;
	[SerializeField] TweenAlphaTexttk2d[] _taTextElements;
	[SerializeField] TweenAlphatk2d _taBckground;
	[SerializeField] GameObject[] _buttons;
	[SerializeField] Transform _background;

	public float DelayMenu{get{return _DelayMenu;}}

	public override void Init () {
		base.Init ();
		_transform = transform;
		
		foreach (var element in _tsElements) {
			element.duration = _TweenerDuration;
			// All button tweens get the same delay, so they scale in together.
			element.delay = _TweenerDelay;
		}
		foreach (var element in _tssElements) {
			element.duration = _TweenerDuration;
			element.delay = _TweenerDelay;
		}
		foreach (var element in _tsTextElements) {
			element.duration = _TweenerDuration;
			element.delay =  Mathf.Abs(element.delay - _TweenerDelay);
			if(_isAlphaText)element.value = element.to;
		}
		foreach (var element in _taTextElements) {
			element.duration = _TweenerDuration;
			element.delay =  Mathf.Abs(element.delay - _TweenerDelay);
			if(!_isAlphaText)element.value = 1;
		}
		// The background alpha tween gets the same |d - _TweenerDelay| step as the text, and it
		// plays only in alpha-text mode.
		_taBckground.delay =  Mathf.Abs(_taBckground.delay - _TweenerDelay);
	}

	public void ShowMenu(float delay){
		// Button availability is decided at once, before the show delay elapses.
		CheckAvailableGold();

		Invoke ("ShowElements",delay);
	}

	void ShowElements () {
		
		_transform.localPosition = Vector3.zero;
		foreach (var element in _tsElements) {
			element.PlayForward();
		}
		foreach (var element in _tssElements) {
			element.PlayForward();
		}
		if(!_isAlphaText){
			foreach (var element in _tsTextElements) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayForward();
			}
		}else{
			_taBckground.delay =  Mathf.Abs(_taBckground.delay - _TweenerDelay);
			_taBckground.PlayForward();
			foreach (var element in _taTextElements) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayForward();
			}
		}
		MonoSingleton<SkinManager>.Instance.ShowSkinButtons();
	}

	public void HideMenu(){
		foreach (var element in _tsElements) {
			element.PlayReverse();
		}
		foreach (var element in _tssElements) {
			element.PlayReverse();
		}
		if(!_isAlphaText){
			foreach (var element in _tsTextElements) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayReverse();
			}
		}else{
			_taBckground.delay =  Mathf.Abs(_taBckground.delay - _TweenerDelay);
			_taBckground.PlayReverse();

			foreach (var element in _taTextElements) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayReverse();
			}
		}
		// These calls run immediately, not after the reverse tweens finish.
		MonoSingleton<GameMenu>.Instance.RunAlertUpRow();
		MonoSingleton<GameMenu>.Instance.ShowRemoveUpRowButton();
		MonoSingleton<SkinManager>.Instance.HideSkinButtons();
		Invoke ("PositionTransform",DelayMenu);
	}

	public void UpdatePositionElements(float yPos){
		_tsElements[0].transform.localPosition = new Vector3(_tsElements[0].transform.localPosition.x,yPos,_tsElements[0].transform.localPosition.z);
		// The background sits 7.84 below the title: for yPos 5 it goes to y -2.84.
		_background.localPosition = new Vector3(_background.localPosition.x,yPos - 7.84f ,_background.localPosition.z);
	}
	
	void PositionTransform (){
		_transform.localPosition = new Vector3(0,30,0);
	}

	void CheckAvailableGold(){
		Debug.Log(EncryptedPlayerPrefs.GetInt("OpenSkins") + "  " + EncryptedPlayerPrefs.GetInt("TotalSkins"));
		// Gold must exceed 50 and the open-skin count must equal the total. With gold 51 and 5 of
		// 5 skins, the first two buttons are enabled and the third is disabled; with gold 50 or 4
		// of 5 skins, the reverse happens.
		if(SavingData.GetData("Gold") > 50 && EncryptedPlayerPrefs.GetInt("OpenSkins") == EncryptedPlayerPrefs.GetInt("TotalSkins")){
			_buttons[0].SetActive(true);
			_buttons[1].SetActive(true);
			_buttons[2].SetActive(false);
		}else{
			_buttons[0].SetActive(false);
			_buttons[1].SetActive(false);
			_buttons[2].SetActive(true);
		}
	}
}
