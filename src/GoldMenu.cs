/*
 * Shows and hides the gold panel. Scale tweens drive the buttons, and either scale or alpha tweens
 * drive the text, chosen by _isAlphaText. The add button is the second scale element: its position
 * is stored in Init so it can be parked at (100,100,100) and put back later.
 */
using UnityEngine;

public class GoldMenu : MonoSingleton<GoldMenu> 
{
	Transform _transform;
	[SerializeField] float _TweenerDuration = 0.3f ;
	[SerializeField] float _TweenerDelay ;
	[SerializeField] TweenScale2dtk[] _tsElements;
	[SerializeField] TweenScaleText2dtk[] _tsTextElements;
	[SerializeField] bool _isAlphaText;
	[SerializeField] TweenAlphaTexttk2d[] _taTextElements;
	Vector3 _positionAddButton;
	bool _btnAdd = false;

	public override void Init () {
		base.Init ();
		_transform = transform;
		
		foreach (var element in _tsElements) {
			element.duration = _TweenerDuration;
			element.delay = _TweenerDelay;
		}
		foreach (var element in _tsTextElements) {
			element.duration = _TweenerDuration;
			element.delay = _TweenerDelay;
			// The text group that will not animate is set to its shown state up front: full target
			// scale when alpha text is used, and full opacity otherwise.
			if(_isAlphaText)element.value = element.to;
		}
		foreach (var element in _taTextElements) {
			element.duration = _TweenerDuration;
			element.delay = _TweenerDelay;
			if(!_isAlphaText)element.value = 1;
		}
		_positionAddButton = _tsElements[1].transform.localPosition;
	}

	public void ShowMenu(float delay , bool btnAdd = true){
		// The flag is stored because ShowElements runs later through Invoke by name and takes no
		// arguments.
		_btnAdd = btnAdd;
		Invoke ("ShowElements",delay);
	}

	void ShowElements () {
		foreach (var element in _tsElements) {
			if(!_btnAdd && element.name == "Btn_Add")continue;
				element.PlayForward();
		}
		if(!_isAlphaText){
			foreach (var element in _tsTextElements) {
				element.PlayForward();
			}
		}else{
			foreach (var element in _taTextElements) {
				element.PlayForward();
			}
		}
	}

	public void HideMenu(bool btnAdd = true ){
		foreach (var element in _tsElements) {
			// Unlike the show path, hiding reads its own argument rather than the stored flag.
			if(!btnAdd && element.name == "Btn_Add")continue;
			element.PlayReverse();
		}
		if(!_isAlphaText){
			foreach (var element in _tsTextElements) {
				element.PlayReverse();
			}
		}else{
			foreach (var element in _taTextElements) {
				element.PlayReverse();
			}
		}
	}

	public void HideAddButton(){
		_tsElements[1].PlayReverse();
		// The button is moved away 0.5 seconds after its reverse tween starts.
		Invoke ("RepositionAddButton",0.5f);
	}

	void RepositionAddButton (){
		_tsElements[1].transform.localPosition = new Vector3(100f,100,100f);
	}

	public void ShowAddButton(float delay){
		Invoke ("ShowButton",delay);
	}

	void ShowButton(){
		_tsElements[1].transform.localPosition = _positionAddButton;
		_tsElements[1].PlayForward();
	}

}
