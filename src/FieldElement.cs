/*
 * Stores a named element's colour state together with its transform, sprite and tween components.
 * The position and scale helpers write their arguments onto one shared tween component and restart
 * it, so any value not passed comes from that component's last settings. Twist schedules four
 * timed steps that carry a tk2d scale tween through the sizes in FieldElementSize and back to
 * normal size, playing a sound clip first when its id is positive.
 */
using UnityEngine;

public class FieldElement : MonoBehaviour
{
    public enum EState
    {
        Empty,
        Grey,
        Yellow,
        Green,
        Blue,
        DarkBlue,
        Violet,
        Red
    }

    private string _name;
    [SerializeField] private EState _state;
    [SerializeField] private Transform _transform;
    [SerializeField] private tk2dSprite _sprite;
    [SerializeField] private TweenPosition _tweenPosition;
    [SerializeField] private TweenScale _tweenScale;
    [SerializeField] private TweenScale2dtk _tweenScaletk2d;
    [SerializeField] private Blink _blink;
    [SerializeField] private float _twistTime = 0.2f;
    private int _clip;

    /// <summary>
    /// Sets the state to Empty and clears the component references; Unity applies serialized field
    /// values after construction.
    /// </summary>
    public FieldElement()
    {
        State = EState.Empty;
        CachedTransform = null;
        Sprite = null;
        TweenPosition = null;
        TweenScaletk2d = null;
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public EState State
    {
        get { return _state; }
        set { _state = value; }
    }

    public Transform CachedTransform
    {
        get { return _transform; }
        set { _transform = value; }
    }

    public tk2dSprite Sprite
    {
        get { return _sprite; }
        set { _sprite = value; }
    }

    public TweenPosition TweenPosition
    {
        get { return _tweenPosition; }
        set { _tweenPosition = value; }
    }

    public TweenScale TweenScale
    {
        get { return _tweenScale; }
        set { _tweenScale = value; }
    }

    public TweenScale2dtk TweenScaletk2d
    {
        get { return _tweenScaletk2d; }
        set { _tweenScaletk2d = value; }
    }

    public Blink Blink
    {
        get { return _blink; }
        set { _blink = value; }
    }

    /// <summary>
    /// Resets only the name and state; component references and tween settings stay as they are.
    /// </summary>
    public void Clear()
    {
        Name = string.Empty;
        State = EState.Empty;
    }

    /// <summary>
    /// The shorter overloads fill missing arguments from the tween's current values, so earlier
    /// calls carry over: after PlayTweePosition(a, b, 0.3f), PlayTweePosition(c) starts from a with
    /// delay 0.3.
    /// </summary>
    public void PlayTweePosition(Vector3 from, Vector3 to)
    {
        PlayTweePosition(from, to, TweenPosition.duration, TweenPosition.delay);
    }

    public void PlayTweePosition(Vector3 from, Vector3 to, float delay)
    {
        PlayTweePosition(from, to, TweenPosition.duration, delay);
    }

    public void PlayTweePosition(Vector3 to)
    {
        PlayTweePosition(TweenPosition.from, to, TweenPosition.duration, TweenPosition.delay);
    }

    public void PlayTweePosition(Vector3 to, float delay)
    {
        PlayTweePosition(TweenPosition.from, to, TweenPosition.duration, delay);
    }

    public void PlayTweePosition(Vector3 from, Vector3 to, float duration, float delay)
    {
        TweenPosition.from = from;
        TweenPosition.to = to;
        TweenPosition.duration = duration;
        TweenPosition.delay = delay;
        // Resetting before playing makes each call start at the new from value rather than
        // continue a run already in progress.
        TweenPosition.ResetToBeginning();
        TweenPosition.PlayForward();
    }

    /// <summary>
    /// As with the position overloads, an omitted from, to or delay reuses the value left on the
    /// scale tween.
    /// </summary>
    public void PlayTweenScale()
    {
        PlayTweenScale(TweenScale.duration);
    }

    public void PlayTweenScale(float duration)
    {
        PlayTweenScale(TweenScale.from, TweenScale.to, duration);
    }

    public void PlayTweenScale(Vector3 from, Vector3 to, float duration)
    {
        PlayTweenScale(from, to, duration, TweenScale.delay);
    }

    public void PlayTweenScale(Vector3 from, Vector3 to, float duration, float delay)
    {
        TweenScale.duration = duration;
        TweenScale.delay = delay;
        TweenScale.from = from;
        TweenScale.to = to;
        TweenScale.ResetToBeginning();
        TweenScale.PlayForward();
    }

    /// <summary>
    /// With delay 0.5 and _twistTime 0.2, the steps fire at 0.5, 0.7, 0.9 and 1.1 seconds. Each
    /// step's tween lasts _twistTime, so one ends as the next begins. The clip id waits in _clip
    /// until step one reads it, so a second Twist call before then replaces it.
    /// </summary>
    public void Twist(float delay, int clip)
    {
        _clip = clip;
        Invoke("TwistStep1", delay);
        Invoke("TwistStep2", delay + _twistTime);
        Invoke("TwistStep3", delay + _twistTime * 2);
        Invoke("TwistStep4", delay + _twistTime * 3);
    }

    private void TwistStep1()
    {
        if (_clip > 0)
        {
            MonoSingleton<SoundController>.Instance.PlayClip(_clip);
        }

        // The duration is set only here; steps two to four reuse it.
        TweenScaletk2d.duration = _twistTime;
        TweenScaletk2d.from = FieldElementSize.normalSize;
        TweenScaletk2d.to = FieldElementSize.twistStep2;
        TweenScaletk2d.ResetToBeginning();
        TweenScaletk2d.PlayForward();
    }

    private void TwistStep2()
    {
        // Starting from the previous target chains the steps without a jump in scale.
        TweenScaletk2d.from = TweenScaletk2d.to;
        TweenScaletk2d.to = FieldElementSize.twistStep3;
        TweenScaletk2d.ResetToBeginning();
        TweenScaletk2d.PlayForward();
    }

    private void TwistStep3()
    {
        TweenScaletk2d.from = TweenScaletk2d.to;
        TweenScaletk2d.to = FieldElementSize.twistStep4;
        TweenScaletk2d.ResetToBeginning();
        TweenScaletk2d.PlayForward();
    }

    private void TwistStep4()
    {
        TweenScaletk2d.from = TweenScaletk2d.to;
        // Ends at normalSize, so the element returns to its resting scale.
        TweenScaletk2d.to = FieldElementSize.normalSize;
        TweenScaletk2d.ResetToBeginning();
        TweenScaletk2d.PlayForward();
    }
}
