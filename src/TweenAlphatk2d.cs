using UnityEngine;

/// <summary>
/// Tweens the alpha of a 2D Toolkit sprite; the colour itself stays.
/// </summary>
public class TweenAlphatk2d : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private tk2dSprite _target;

    public float value
    {
        get { return Target.color.a; }
        set { Target.color = new Color(Target.color.r, Target.color.g, Target.color.b, value); }
    }

    private tk2dSprite Target
    {
        get
        {
            if (_target == null)
            {
                _target = GetComponent<tk2dSprite>();
            }
            return _target;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
