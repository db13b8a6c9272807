/*
 * Writes numbers or plain strings into the tk2dTextMesh on the same object, which is cached in
 * Awake, so SetText and SetColor work only after Awake has run.
 */
using UnityEngine;
using System;
using SmartLocalization;

public class GUICounter : MonoBehaviour
{
	[SerializeField] string _localizationKey;
	[SerializeField] string _format = "{0}";
	// Private members
	private tk2dTextMesh _label;

	public string SetFormat {
		set { _format = value; }
	}

	void Awake (){
		_label = GetComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// With the default format "{0}", a value of 42 shows as "42".
	/// </summary>
	public void SetText(Int32 value){
		_label.text = string.Format(_format, value);
	}
	
	public void SetText(Int32 value1, Int32 value2){
		_label.text = string.Format(_format, value1,value2);
	}

	public void SetText(string value){
		_label.text =value;
	}

	public void SetColor(Color value){
		_label.color = value;
	}
}
