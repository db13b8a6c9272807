using UnityEngine;

/// <summary>
/// Tweens the alpha of a 2D Toolkit sprite; the colour itself stays.
/// </summary>
public class TweenAlphatk2d : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { return GetComponent<tk2dSprite>().color.a; }
        set
        {
            tk2dSprite target = GetComponent<tk2dSprite>();
            target.color = new Color(target.color.r, target.color.g, target.color.b, value);
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
