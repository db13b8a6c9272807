/*
 * Shows a score on a TextMesh, either as a plain "label: value" line or as a record line, and can
 * blink it by toggling the MeshRenderer with Unity's Invoke scheduling. The labels are looked up
 * once, on first use, and the last value is buffered so that Reset can restore the plain line.
 */
using UnityEngine;
using SmartLocalization;

public class GUICounterRecord : MonoBehaviour 
{
	[SerializeField] string _simpleFormat;
	[SerializeField] string _recordFormat;
	[SerializeField] string _localizationKeySimple;
	[SerializeField] string _localizationKeyRecord;
	[SerializeField] float _blinkRate;
	MeshRenderer _cachedRenderer;
	TextMesh _textMesh;
	int _buffer;
	bool _isLocalized = false;

	void Awake(){
		_cachedRenderer = GetComponent<MeshRenderer>();
		_textMesh = GetComponent<TextMesh>();
	}

	/// <summary>
	/// When record is true, only the record label and "!" are shown, but the value is still
	/// buffered for Reset.
	/// </summary>
	public void SetValue(int value, bool record){
		Localize();
		if(!record){
			_textMesh.text = string.Format("{0}: {1}",_simpleFormat , value);
		}else{
			_textMesh.text = string.Format("{0}!",_recordFormat);
		}
		_buffer = value;
	}
	
	public void SetValueAndBlink(int value){
		Localize();
		_textMesh.text = string.Format("{0}: {1}",_recordFormat , value);
		StartBlink(0);
	}
	
	public void StartBlink(float duration){
		// Blinking starts only if nothing is already invoked on this component. A duration of zero
		// or less blinks until StopBlink is called.
		if(!IsInvoking())InvokeRepeating("Blink",0,_blinkRate);
		if(duration >0) Invoke ("StopBlink",duration);
	}

	public void StopBlink(){	
		// Every pending invoke on this component stops, and then the renderer is turned back on so
		// that a stop mid-blink leaves the text shown.
		CancelInvoke();
		_cachedRenderer.enabled = true;
	}

	void Blink(){
		_cachedRenderer.enabled = !_cachedRenderer.enabled;
	}

	void Localize(){
		if(!_isLocalized){
			if(_localizationKeySimple != string.Empty && _localizationKeyRecord != string.Empty){
				_simpleFormat = LanguageManager.Instance.GetTextValue(_localizationKeySimple);
				_recordFormat = LanguageManager.Instance.GetTextValue(_localizationKeyRecord);
			}
			
			_isLocalized = true;
		}
	}

	public void HideCounterRecord(){
		_cachedRenderer.enabled = false;
	}

	public void Reset(){
		_textMesh.text = string.Format("{0}: {1}",_simpleFormat , _buffer);
		_textMesh.color = GUIColorize.Instance.Font;
		StopBlink();
	}
}
