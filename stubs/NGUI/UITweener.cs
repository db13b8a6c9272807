// Stand-in for the NGUI tweens (UITweener, TweenPosition, TweenScale, EventDelegate). Written from
// the game's calls: a tween waits its delay, interpolates every frame over its duration, forward or
// in reverse, once or ping-pong, and when a single pass ends calls its onFinished list.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A method on a script, called by name when a tween finishes.</summary>
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        PingPong
    }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool _started;
    float _startTime;
    float _factor;
    float _direction = 1f;

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        _direction = forward ? 1f : -1f;
        if (!enabled)
        {
            enabled = true;
            _started = false;
        }
        Update();
    }

    public void ResetToBeginning()
    {
        _started = false;
        _factor = _direction < 0f ? 1f : 0f;
        OnUpdate(_factor, false);
    }

    /// <summary>A tween rests until it is played, as the scene holds them.</summary>
    protected UITweener()
    {
        enabled = false;
    }

    protected void Update()
    {
        float delta = Time.deltaTime;
        if (!_started)
        {
            delta = 0f;
            _started = true;
            _startTime = Time.time + delay;
        }
        if (Time.time < _startTime)
        {
            return;
        }
        _factor += duration <= 0f ? _direction : _direction * delta / duration;
        if (style == Style.PingPong && (_factor > 1f || _factor < 0f))
        {
            _factor = _factor > 1f ? 2f - _factor : -_factor;
            _direction = -_direction;
        }
        if (style == Style.Once && (duration <= 0f || _factor > 1f || _factor < 0f))
        {
            _factor = Mathf.Clamp01(_factor);
            OnUpdate(_factor, true);
            enabled = false;
            foreach (EventDelegate finished in onFinished.ToArray())
            {
                finished.target.SendMessage(finished.methodName);
            }
        }
        else
        {
            OnUpdate(_factor, false);
        }
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.Lerp(from, to, factor); }
}
