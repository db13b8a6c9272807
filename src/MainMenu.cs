/*
 * Shows and hides the main menu together with the logo. Scale tweens drive the buttons, and scale
 * or alpha tweens drive the text, chosen by _isAlphaText. The panel moves to the origin before
 * showing and to y 30 after _DelayMenu once hidden, and scale elements on inactive objects are
 * skipped when playing.
 */
using UnityEngine;

public class MainMenu : MonoSingleton<MainMenu> 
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
	[SerializeField] TweenAlphaText[] _taTextElementsUI;

	public float DelayMenu{get{return _DelayMenu;}}

	public override void Init () {
		base.Init ();
		_transform = transform;
		
		foreach (var element in _tsElements) {
			if(!element.gameObject.activeSelf)continue;
			element.duration = _TweenerDuration;
		}
		foreach (var element in _tssElements) {
			element.duration = _TweenerDuration;
		}
		foreach (var element in _tsTextElements) {
			// Text tweens run 0.1 seconds shorter than the buttons, so 0.2 seconds with the
			// default 0.3.
			element.duration = _TweenerDuration -.1f;
			// Each pass maps delay d to |d - _TweenerDelay|. For d 0 and _TweenerDelay 0.1, the
			// delay is 0.1 after Init, 0 after a show, and 0.1 after a hide.
			element.delay = Mathf.Abs(element.delay - _TweenerDelay);
			if(_isAlphaText)element.value = element.to;
		}
		foreach (var element in _taTextElements) {
			element.duration = _TweenerDuration -.1f;
			element.delay = Mathf.Abs(element.delay - _TweenerDelay);
			if(!_isAlphaText)element.value = 1;
		}
		foreach (var element in _taTextElementsUI) {
			element.duration = _TweenerDuration -.1f;
			element.delay = Mathf.Abs(element.delay - _TweenerDelay);
			if(!_isAlphaText)element.value = 1;
		}
	}

	public void ShowMenu(float delay){
		Invoke ("ShowElements",delay);
	}

	void ShowElements () {
		
		_transform.localPosition = Vector3.zero;
		foreach (var element in _tsElements) {
			if(!element.gameObject.activeSelf)continue;
			// Button delays go through the same step, starting from their serialized value because
			// Init leaves them unchanged.
			element.delay = Mathf.Abs(element.delay - _TweenerDelay);
			element.PlayForward();
		}
		foreach (var element in _tssElements) {
			if(!element.gameObject.activeSelf)continue;
			element.PlayForward();
		}
		if(!_isAlphaText){
			foreach (var element in _tsTextElements) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayForward();
			}
		}else{
			foreach (var element in _taTextElements) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayForward();
			}
			foreach (var element in _taTextElementsUI) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayForward();
			}
		}
		MonoSingleton<LogoManager>.Instance.ShowLogo();
	}


	public void HideMenu(bool playSound = true){
		// The click sound is optional; everything else runs the same.
		if(playSound)MonoSingleton<SoundController>.Instance.PlayClip(0);
		foreach (var element in _tsElements) {
			if(!element.gameObject.activeSelf)continue;
			element.delay = Mathf.Abs(element.delay - _TweenerDelay);
			// The second button's delay is forced to 0.1 seconds, overriding its computed value
			// when its turn comes.
			_tsElements[1].delay = 0.1f;
			element.PlayReverse();
		}
		foreach (var element in _tssElements) {
			if(!element.gameObject.activeSelf)continue;
			// The other scale tweens hide after a fixed 0.1 seconds.
			element.delay = 0.1f;
			element.PlayReverse();
		}
		if(!_isAlphaText){
			foreach (var element in _tsTextElements) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayReverse();
			}
		}else{
			foreach (var element in _taTextElements) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayReverse();
			}
			foreach (var element in _taTextElementsUI) {
				element.delay = Mathf.Abs(element.delay - _TweenerDelay);
				element.PlayReverse();
			}
		}
		// The logo hides with the menu, just as ShowElements shows it.
		MonoSingleton<LogoManager>.Instance.HideLogo();
		Invoke ("PositionTransform",_DelayMenu);
	}

	void PositionTransform (){
		_transform.localPosition = new Vector3(0,30,0);
	}
}
