using UnityEngine;

/// <summary>
/// Tweens the dimensions of a 2D Toolkit sliced sprite, so its border keeps its size.
/// </summary>
public class TweenScaleSliced2dtk : UITweener
{
    public Vector2 from = new Vector2(100f, 100f);
    public Vector2 to = new Vector2(100f, 100f);

    public Vector2 value
    {
        get { return GetComponent<tk2dSlicedSprite>().dimensions; }
        set { GetComponent<tk2dSlicedSprite>().dimensions = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector2.Lerp(from, to, factor);
    }
}
