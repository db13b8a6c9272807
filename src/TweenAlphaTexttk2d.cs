using UnityEngine;

/// <summary>
/// Tweens the alpha of a 2D Toolkit text mesh; the colour itself stays.
/// </summary>
public class TweenAlphaTexttk2d : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private tk2dTextMesh _target;

    public float value
    {
        get { return Target.color.a; }
        set { Target.color = new Color(Target.color.r, Target.color.g, Target.color.b, value); }
    }

    private tk2dTextMesh Target
    {
        get
        {
            if (_target == null)
            {
                _target = GetComponent<tk2dTextMesh>();
            }
            return _target;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
