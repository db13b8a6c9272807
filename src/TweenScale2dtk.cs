using UnityEngine;

/// <summary>
/// Tweens the scale of a 2D Toolkit sprite, which tk2d keeps apart from the transform.
/// </summary>
public class TweenScale2dtk : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return GetComponent<tk2dSprite>().scale; }
        set { GetComponent<tk2dSprite>().scale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector3.Lerp(from, to, factor);
    }
}
