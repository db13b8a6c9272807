/*
 * Drives the in-game menu. Child scale tweens play in with staggered delays, and the panel moves
 * to the origin to show and to y 30 after hiding. It also toggles a remove-up-row button with a
 * pulse tween, a pacman tween with a looping sound, and alpha alert targets, some of which
 * RemoveUpRowMenu triggers.
 */
using UnityEngine;

public class GameMenu : MonoSingleton<GameMenu> 
{
	Transform _transform;
	[SerializeField] GameObject _removeUpRowButton;
	TweenScale2dtk _tsRemoveUpRowButton;
	TweenScale _tssButtonPacman;
	[SerializeField] Transform _arrowHellpPacman;
	[SerializeField] float _DelayMenu;
	[SerializeField] float _TweenerDuration = 0.3f;
	[SerializeField] float _TweenerDelay = 0.15f;
	[SerializeField] TweenScale2dtk[] _tsElements;
	[SerializeField] TweenAlphatk2d[] _taElements;
	[SerializeField] TweenPosition _tpPacman;

	public float DelayMenu{get{return _DelayMenu;}}

	public override void Init () {
		base.Init ();
		_transform = transform;

		// The serialized array is replaced by all child scale tweens, and _transform is set here,
		// so Init must run before ShowMenu or HideMenu.
		_tsElements = transform.GetComponentsInChildren<TweenScale2dtk>();

		int i = 0;
		foreach (var element in _tsElements) {
			element.duration = _TweenerDuration;
			// Each element starts one step later: with the defaults 0.3 and 0.15, the third
			// element waits 0.3 seconds.
			element.delay = i * _TweenerDelay;
			i++;
		}
		_tsRemoveUpRowButton = _removeUpRowButton.GetComponent<TweenScale2dtk>();
		_tssButtonPacman = _removeUpRowButton.GetComponent<TweenScale>();
	}

	public void ShowMenu(float delay){
		Invoke ("ShowElements",delay);
	}

	void ShowElements () {
		_transform.localPosition = Vector3.zero;
		foreach (var element in _tsElements) {
			element.PlayForward();
		}
	}


	public void HideMenu(){
		foreach (var element in _tsElements) {
			element.PlayReverse();
		}
		// Parking waits for _DelayMenu, so the reverse tweens run while the panel is still in
		// place.
		Invoke ("PositionTransform",_DelayMenu);
	}

	void PositionTransform (){
		_transform.localPosition = new Vector3(0,30,0);
	}

	public void UpdatePositionElements(float yPos){
		foreach (var element in _tsElements) {
			element.transform.localPosition = new Vector3(element.transform.localPosition.x,yPos,element.transform.localPosition.z);
		}
		// The offsets follow yPos. For yPos 2, the pacman tween runs at y 0.35, the button sits at
		// 0.05, and the arrow sits at -0.95, 1.5 left of the button.
		_tpPacman.from.y = _tpPacman.to.y = yPos - 1.65f;
		_removeUpRowButton.transform.localPosition = new Vector3(_removeUpRowButton.transform.localPosition.x,yPos - 1.95f,_removeUpRowButton.transform.localPosition.z);
		_arrowHellpPacman.localPosition = new Vector3(_removeUpRowButton.transform.localPosition.x - 1.5f,yPos - 2.95f,-4);

	}


	public void ShowRemoveUpRowButton(){
		_removeUpRowButton.SetActive(true);
		_tsRemoveUpRowButton.PlayForward();
	}

	public void HideRemoveUpRowButton(bool whait){
		_tsRemoveUpRowButton.PlayReverse();
		// With whait true, the button is disabled after the tween's duration plus delay, so 0.3 +
		// 0.1 gives 0.4 seconds; with whait false it is disabled with no delay.
		Invoke("DisableRemoveUpRowButton",whait?_tsRemoveUpRowButton.duration + _tsRemoveUpRowButton.delay :0);
	}

	void DisableRemoveUpRowButton(){
		_removeUpRowButton.SetActive(false);
	}

	public void StartScaleRemoveUpRowButton(){
		// PingPong loops the pulse. Switching to Once and replaying lets it end after a single
		// pass.
		_tssButtonPacman.style = UITweener.Style.PingPong;
		_tssButtonPacman.ResetToBeginning();
		_tssButtonPacman.PlayForward();
	}

	public void StopScaleRemoveUpRowButton(){
		_tssButtonPacman.style = UITweener.Style.Once;
		_tssButtonPacman.ResetToBeginning();
		_tssButtonPacman.PlayForward();
	}

	public void RunAlertUpRow(){
		// Only the alpha targets change here; no tween is started.
		foreach (var element in _taElements) {
			element.to = 0;
		}
	}

	public void StopAlertUpRow(){
		foreach (var element in _taElements) {
			element.to = 1;
		}
	}

	public void ShowPacman(){
		MonoSingleton<SoundController>.Instance.PlayLoopClip(15);
		_tpPacman.ResetToBeginning();
		_tpPacman.PlayForward();
	}

	public void HidePacman(){
		MonoSingleton<SoundController>.Instance.StopLoopClip();
		_tpPacman.transform.localPosition = new Vector3(1000,1000,1000);
	}
}
