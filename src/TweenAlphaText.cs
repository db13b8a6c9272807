using UnityEngine;

/// <summary>
/// Tweens the alpha of a Unity text mesh; the colour itself stays.
/// </summary>
public class TweenAlphaText : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { return GetComponent<TextMesh>().color.a; }
        set
        {
            TextMesh target = GetComponent<TextMesh>();
            target.color = new Color(target.color.r, target.color.g, target.color.b, value);
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
