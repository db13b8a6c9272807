using UnityEngine;

/// <summary>
/// Tweens the scale of a 2D Toolkit sprite, which tk2d keeps apart from the transform.
/// </summary>
public class TweenScale2dtk : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    private tk2dSprite _target;

    public Vector3 value
    {
        get { return Target.scale; }
        set { Target.scale = value; }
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
        value = Vector3.Lerp(from, to, factor);
    }
}
