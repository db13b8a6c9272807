using UnityEngine;
using System.Collections;

public class EarnGoldMenu : MonoSingleton<EarnGoldMenu> 
{
	Transform _transform;
	
	[SerializeField]
	private float _TweenerDuration=0.3f;
	[SerializeField]
	private float _TweenerDelay;
	
	[SerializeField]
	private float _DelayMenu;
	
	[SerializeField]
	private TweenScale[] _tsElements;
	
	[SerializeField]
	private bool _isAlphaText;
	[SerializeField]
	private TweenAlphaText[] _taTextElements;
	
	[SerializeField]
	private TweenScale _tsFlag;
	private tk2dTextMesh _flagLabel;
	
	
	[SerializeField]
	private Transform[] _rateButtons; 
	
	[Header("Количество золота за посещения")]
	[SerializeField]
	private int _earnPFB = 500;
	[SerializeField]
	private int _earnDFB = 500;
	[SerializeField]
	private int _earnSFB = 500;
	[SerializeField]
	private int _earnRate = 500;
	[SerializeField]
	private int _earnReview = 500;
	
	[SerializeField]
	private int _earnVideo = 500;
	
	
	public float DelayMenu { get { return _DelayMenu; } }
	
	bool videoReady;
	
	public override void Init ()
	{
		base.Init ();
		
		_transform = transform;
		
		_tsElements = transform.GetComponentsInChildren<TweenScale>();
		
		for(int i=0,imax=_tsElements.Length-1;i < imax ;i++){
			_tsElements[i].duration = _TweenerDuration;
			_tsElements[i].delay = Mathf.Abs(_tsElements[i].delay-_TweenerDelay);
		}
		foreach(TweenAlphaText tse in _taTextElements){
				
			tse.duration = _TweenerDuration;
			tse.delay = Mathf.Abs(tse.delay-_TweenerDelay);
		}
		
		
		//Flag
		_flagLabel = _tsFlag.transform.GetChild(0).GetComponent<tk2dTextMesh>();
		
		
		//проверка бонуса
		if(EncryptedPlayerPrefs.GetInt("EarnGoldPFB") == 1){
			_rateButtons[0].GetChild(1).gameObject.SetActive(false);
		}else{
			_rateButtons[0].GetChild(0).gameObject.SetActive(false);
			_rateButtons[0].GetChild(1).GetComponent<tk2dTextMesh>().text = _earnPFB.ToString();
		}
		
		if(EncryptedPlayerPrefs.GetInt("EarnGoldDFB") == 1){
			_rateButtons[1].GetChild(1).gameObject.SetActive(false);
		}else{
			_rateButtons[1].GetChild(0).gameObject.SetActive(false);
			_rateButtons[1].GetChild(1).GetComponent<tk2dTextMesh>().text = _earnDFB.ToString();
		}
		
		if(EncryptedPlayerPrefs.GetInt("EarnGoldSFB") == 1){
			_rateButtons[2].GetChild(1).gameObject.SetActive(false);
		}else{
			_rateButtons[2].GetChild(0).gameObject.SetActive(false);
			_rateButtons[2].GetChild(1).GetComponent<tk2dTextMesh>().text = _earnSFB.ToString();
		}
		
		if(EncryptedPlayerPrefs.GetInt("EarnGoldRate") == 1){
			_rateButtons[3].GetChild(1).gameObject.SetActive(false);
		}else{
			_rateButtons[3].GetChild(0).gameObject.SetActive(false);
			_rateButtons[3].GetChild(1).GetComponent<tk2dTextMesh>().text = _earnRate.ToString();
		}
		
		if(EncryptedPlayerPrefs.GetInt("EarnGoldSTW") == 1){
			_rateButtons[4].GetChild(1).gameObject.SetActive(false);
		}else{
			_rateButtons[4].GetChild(0).gameObject.SetActive(false);
			_rateButtons[4].GetChild(1).GetComponent<tk2dTextMesh>().text = _earnReview.ToString();
		}
		
		_rateButtons[5].GetChild(1).GetComponent<tk2dTextMesh>().text = _earnVideo.ToString();
		
	}

	public void ShowMenu(float delay){
		Invoke("ShowElements",delay);
	}

	void ShowElements(){
		_transform.localPosition = Vector3.zero;
		
		for(int i=0,imax=_tsElements.Length-1;i < imax ;i++){
			_tsElements[i].delay = Mathf.Abs(_tsElements[i].delay-_TweenerDelay);
			_tsElements[i].PlayForward();
		}
		
		
		if(!_isAlphaText){
			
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
		
		for(int i=0,imax=_tsElements.Length-1;i < imax ;i++){
			_tsElements[i].delay = Mathf.Abs(_tsElements[i].delay-_TweenerDelay);
			_tsElements[i].PlayReverse();
		}
		
		if(!_isAlphaText){
			
			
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

	//0
	void PublisherFB(ButtonBlink sender){
		
		Application.OpenURL(MonoSingleton<URLS>.Instance.PUBLISHER_TW);
		if(EncryptedPlayerPrefs.GetInt("EarnGoldPFB") == 0){
			EncryptedPlayerPrefs.SetInt("EarnGoldPFB",1);
			StartCoroutine(ShowDone(sender.transform,_earnPFB));
		}
	}
	//1
	void DevelopersFB(ButtonBlink sender){
		Application.OpenURL(MonoSingleton<URLS>.Instance.DEVELOPER_TW);
		if(EncryptedPlayerPrefs.GetInt("EarnGoldDFB") == 0){
			EncryptedPlayerPrefs.SetInt("EarnGoldDFB",1);
			StartCoroutine(ShowDone(sender.transform,_earnDFB));
		}
	}
	//2
	void ScoresFB(ButtonBlink sender){
		
		if(EncryptedPlayerPrefs.GetInt("EarnGoldSFB") == 0){
			EncryptedPlayerPrefs.SetInt("EarnGoldSFB",1);
			StartCoroutine(ShowDone(sender.transform,_earnSFB));
		}
	}
	//3
	void RateApp(ButtonBlink sender){
		Application.OpenURL(MonoSingleton<URLS>.Instance.GOOGLE_PLAY);
		if(EncryptedPlayerPrefs.GetInt("EarnGoldRate") == 0){
			EncryptedPlayerPrefs.SetInt("EarnGoldRate",1);
			StartCoroutine(ShowDone(sender.transform,_earnRate));
		}
	}
	//4
	void ReviewApp(ButtonBlink sender){
		Application.OpenURL(MonoSingleton<URLS>.Instance.GOOGLE_PLAY);
		if(EncryptedPlayerPrefs.GetInt("EarnGoldSTW") == 0){
			EncryptedPlayerPrefs.SetInt("EarnGoldSTW",1);
			StartCoroutine(ShowDone(sender.transform,_earnReview));
		}
	}
	//5
	void WatchVideo(ButtonBlink sender){
		
		#if UNITY_EDITOR
		#else
		SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap Video to claim rewards",GameController.attributes);
		#endif
		
		MonoSingleton<AdsController>.Instance.ShowReward( sender.name );
	}

	public void RewardVideo(){
		_flagLabel.text = _earnVideo.ToString();
		
		_rateButtons[5].GetChild(0).gameObject.SetActive(true);
		_rateButtons[5].GetChild(1).gameObject.SetActive(false);
		_rateButtons[5].GetChild(2).GetComponent<TweenPosition>().enabled = false;
		_rateButtons[5].GetChild(2).transform.localPosition = new Vector3(0,0.7f,0);
		
		MonoSingleton<Stars>.Instance.Tween(new Vector3(2.5f,-5,0));
		
		StartCoroutine(ShowFlag());
		MonoSingleton<GUIController>.Instance.UpdateGold(_earnVideo);
		Invoke("AfterRewardVideo",2.0f);
	}

	void AfterRewardVideo(){
		
		//false
		_rateButtons[5].GetChild(0).gameObject.SetActive(false);
		_rateButtons[5].GetChild(1).gameObject.SetActive(true);
		//play
		_rateButtons[5].GetChild(2).GetComponent<TweenPosition>().PlayForward();
		
	}

	IEnumerator ShowDone(Transform sender,int reward){
		
		yield return new WaitForSeconds(1.0f);
		
		MonoSingleton<GUIController>.Instance.UpdateGold(reward);
		
		_flagLabel.text = reward.ToString();
		
		StartCoroutine(ShowFlag());
		
		MonoSingleton<SoundController>.Instance.PlayClip(16);
		
		sender.GetChild(0).gameObject.SetActive(true);
		sender.GetChild(1).gameObject.SetActive(false);
	}

	IEnumerator ShowFlag(){
		
		_tsFlag.PlayForward();
		
		yield return new WaitForSeconds(2.0f);
		
		_tsFlag.PlayReverse();
	}
	
}
