using UnityEngine;

/// <summary>
/// Tweens the alpha of a Unity text mesh; the colour itself stays.
/// </summary>
public class TweenAlphaText : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private TextMesh _target;

    public float value
    {
        get { return Target.color.a; }
        set { Target.color = new Color(Target.color.r, Target.color.g, Target.color.b, value); }
    }

    private TextMesh Target
    {
        get
        {
            if (_target == null)
            {
                _target = GetComponent<TextMesh>();
            }
            return _target;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
