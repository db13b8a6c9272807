/*
 * Shows and hides the how-to panel by playing child tweens forward or in reverse. The panel moves
 * to the origin to show and to y 30 once _DelayMenu has passed after hiding, and a click sound
 * plays on hide.
 */
using UnityEngine;

public class HowtoMenu : MonoSingleton<HowtoMenu> 
{
	Transform _transform;
	[SerializeField] float _TweenerDuration = 0.3f ;
	[SerializeField] float _TweenerDelay ;
	[SerializeField] float _DelayMenu;
	[SerializeField] TweenScale2dtk[] _tsElements;
	[SerializeField] TweenScale[] _tsTextElements;
	[SerializeField] bool _isAlphaText;
	[SerializeField] TweenAlphaText[] _taTextElements;

	public float DelayMenu{get{return _DelayMenu;}}

	public override void Init () {
		base.Init ();
		_transform = transform;

		// All three serialized arrays are replaced by the child components found here.
		_tsElements = transform.GetComponentsInChildren<TweenScale2dtk>();
		_tsTextElements = transform.GetComponentsInChildren<TweenScale>();
		_taTextElements = transform.GetComponentsInChildren<TweenAlphaText>();

		foreach (var element in _tsElements) {
			element.duration = _TweenerDuration;
		}
		foreach (var element in _tsTextElements) {
			element.duration = _TweenerDuration;
			// Each pass maps a delay d to |d - _TweenerDelay|. With a starting delay of 0 and
			// _TweenerDelay 0.2, Init gives 0.2, ShowElements gives 0, and HideMenu gives 0.2, so
			// the value alternates on each show and hide.
			element.delay = Mathf.Abs(element.delay - _TweenerDelay);
			// Only one text group plays, so the other is left in its shown state: full target
			// scale or full opacity.
			if(_isAlphaText)element.value = element.to;
		}
		foreach (var element in _taTextElements) {
			element.duration = _TweenerDuration;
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
		}
	}


	public void  HideMenu(){
		MonoSingleton<SoundController>.Instance.PlayClip(0);
		foreach (var element in _tsElements) {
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
		}
		Invoke ("PositionTransform",_DelayMenu);
	}

	void PositionTransform (){
		_transform.localPosition = new Vector3(0,30,0);
	}

}
