/*
 * Drives the about screen's show and hide animation: Init tunes the child scale and alpha tweens
 * once, ShowMenu schedules ShowElements to move the root to the origin and play them forward, and
 * HideMenu plays them in reverse and then parks the root at (0, 30, 0) after _DelayMenu seconds.
 * _isAlphaText picks whether text animates by scale or by alpha, so Init and the show and hide
 * paths must agree on it.
 */
using UnityEngine;

public class AboutMenu : MonoSingleton<AboutMenu> 
{
	Transform _transform;
	
	[SerializeField]
	private float _TweenerDuration=0.3f;
	[SerializeField]
	private float _TweenerDelay;
	
	[SerializeField]
	private float _DelayMenu;
	
	[SerializeField]
	private TweenScale2dtk[] _tsElements;
	[SerializeField]
	private TweenScale[] _tsTextElements;
	
	[SerializeField]
	private bool _isAlphaText;
	[SerializeField]
	private TweenAlphaText[] _taTextElements;
	
	public float DelayMenu { get { return _DelayMenu; } }
	
	public override void Init ()
	{
		base.Init ();
		
		_transform = transform;
		
		// These two arrays are refilled from the children here, replacing anything set in the
		// inspector; _taTextElements is not refilled and keeps its inspector contents.
		_tsElements = transform.GetComponentsInChildren<TweenScale2dtk>();
		_tsTextElements = transform.GetComponentsInChildren<TweenScale>();
		
		foreach(TweenScale2dtk tse in _tsElements){
			tse.duration = _TweenerDuration;
			// Each pass replaces delay with |delay - _TweenerDelay|, and ShowElements and HideMenu
			// repeat it, so a start delay of 0.5 with _TweenerDelay 0.2 becomes 0.3, then 0.1,
			// then 0.1.
			tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
		}
		foreach(TweenScale tse in _tsTextElements){
			
			tse.duration = (_TweenerDuration-0.1f);
			tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
			
			if(_isAlphaText){
				// Text that animates by alpha instead is snapped to its end scale here.
				tse.value = tse.to;
			}
			
		}
		
		foreach(TweenAlphaText tse in _taTextElements){
				
			tse.duration = (_TweenerDuration-0.1f);
			tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
			
			if(!_isAlphaText){
				tse.value = 1;
			}
		}
		
	}

	public  void ShowMenu(float delay){
		Invoke("ShowElements",delay);
	}

	void ShowElements(){
		_transform.localPosition = Vector3.zero;
		
		foreach(TweenScale2dtk tse in _tsElements){
			tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
			tse.PlayForward();
		}
		
		if(!_isAlphaText){
			
			foreach(TweenScale tse in _tsTextElements){
			
				tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
				tse.PlayForward();
			}
			
		}
		else{
			foreach(TweenAlphaText tse in _taTextElements){
			
				tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
				tse.PlayForward();
			}
			
		}
	}

	public void HideMenu(){
		
		MonoSingleton<SoundController>.Instance.PlayClip(0);
		
		foreach(TweenScale2dtk tse in _tsElements){
			tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
			tse.PlayReverse();
		}
		
		if(!_isAlphaText){
			
			foreach(TweenScale tse in _tsTextElements){
				
				tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
				tse.PlayReverse();
			}
			
		}
		else{
			foreach(TweenAlphaText tse in _taTextElements){
			
				tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
				tse.PlayReverse();
			}
			
		}
		
		Invoke("PositionTransform",_DelayMenu);
	}

	void PositionTransform(){
		_transform.localPosition = new Vector3(0,30,0);
	}

	void PublisherFB(){
		
		Application.OpenURL(MonoSingleton<URLS>.Instance.PUBLISHER_FB);
	}

	void DeveloperFB(){
		Application.OpenURL(MonoSingleton<URLS>.Instance.DEVELOPER_FB);
	}

	void PublisherTW(){
		Application.OpenURL(MonoSingleton<URLS>.Instance.PUBLISHER_TW);
	}

	void DeveloperTW(){
		Application.OpenURL(MonoSingleton<URLS>.Instance.DEVELOPER_TW);
	}
}
