using UnityEngine;

/// <summary>
/// Tweens the alpha of a 2D Toolkit text mesh; the colour itself stays.
/// </summary>
public class TweenAlphaTexttk2d : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { return GetComponent<tk2dTextMesh>().color.a; }
        set
        {
            tk2dTextMesh target = GetComponent<tk2dTextMesh>();
            target.color = new Color(target.color.r, target.color.g, target.color.b, value);
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
