/*
 * Holds the shared color palette set in the inspector; the Alpha getters return the same RGB with
 * alpha 0, and ColorizeObject reads flicker.
 */
using UnityEngine;

public class GUIColorize : MonoSingleton<GUIColorize> 
{
	[SerializeField]
	private Color _dayMode;
	public Color DayMode{ get { return _dayMode;} }
	/// <summary>
	/// A new Color is built on each read, so a DayMode of (1, 0.5, 0, 1) gives (1, 0.5, 0, 0).
	/// </summary>
	public Color DayModeAlpha{ get { return new Color(_dayMode.r,_dayMode.g,_dayMode.b,0);} }
	
	[SerializeField]
	private Color _nightMode;
	public Color NightMode{ get { return _nightMode;} }
	public Color NightModeAlpha{ get { return new Color(_nightMode.r,_nightMode.g,_nightMode.b,0);} }
	
	
	[SerializeField]
	private Color _font;
	public Color Font{ get { return _font;} }
	public Color FontAlpha{ get { return new Color(_font.r,_font.g,_font.b,0);} }
	
	[SerializeField]
	private Color _fontRed;
	public Color FontRed{ get { return _fontRed;} }
	
	public Color[] elements;
	public Color[] flicker;
	
	
}
