/*
 * Animates a score panel in and out. Init gives every tween the shared duration and sets the
 * resting state of the text tweens. ShowMenu waits the given delay, then moves the panel to its
 * local origin and plays the tweens forward. HideMenu plays them in reverse and later parks the
 * panel at local y 30. The _isAlphaText flag decides whether the text scale tweens or the text
 * alpha tweens run, for both showing and hiding.
 */
using UnityEngine;

public class ScoreMenu : MonoSingleton<ScoreMenu> {

    private Transform _transform;

    [SerializeField]
    private float _TweenerDelay;
    [SerializeField]
    private float _TweenerDuration = .3f;

    [SerializeField]
    private TweenScale2dtk[] _tsElements;
    [SerializeField]
    private TweenScaleText2dtk[] _tsTextElements;

    [SerializeField]
    private bool _isAlphaText;
    [SerializeField]
    private TweenAlphaTexttk2d[] _taTextElements;

    [SerializeField]
    private TweenAlphaText[] _taTextElementsUI;
    [SerializeField]
    private TweenScale[] _tsTextElementsUI;

    public override void Init()
    {
        base.Init();

        _transform = transform;

        foreach (var t in _tsElements)
        {
            t.duration = _TweenerDuration;
        }

        foreach (var t in _tsTextElements)
        {
            t.duration = _TweenerDuration;
            // In alpha mode the text scale tweens never play, so they are set to their end value
            // here. This keeps the text at full size while only its alpha moves.
            if (_isAlphaText)
            {
                t.value = t.to;
            }
        }

        foreach (var t in _taTextElements)
        {
            t.duration = _TweenerDuration;
            // In scale mode the alpha tweens never play, so the text is made fully opaque and only
            // its size changes.
            if (!_isAlphaText)
            {
                t.value = 1f;
            }
        }

        foreach (var t in _tsTextElementsUI)
        {
            t.duration = _TweenerDuration;
            if (_isAlphaText)
            {
                t.value = t.to;
            }
        }

        foreach (var t in _taTextElementsUI)
        {
            t.duration = _TweenerDuration;
            if (!_isAlphaText)
            {
                t.value = 1f;
            }
        }
    }

    public void ShowMenu(float delay)
    {
        // Invoke looks the method up by its name string, so ShowElements must keep that name. For
        // example, ShowMenu(0.5f) starts the tweens half a second later.
        Invoke("ShowElements", delay);
    }

    void ShowElements()
    {
        _transform.localPosition = Vector3.zero;

        foreach (var t in _tsElements)
        {
            t.PlayForward();
        }
        if (!_isAlphaText)
        {
            foreach (var t in _tsTextElements)
            {
                t.PlayForward();
            }
            foreach (var t in _tsTextElementsUI)
            {
                t.PlayForward();
            }
        }
        else
        {
            foreach (var t in _taTextElements)
            {
                t.PlayForward();
            }
            foreach (var t in _taTextElementsUI)
            {
                t.PlayForward();
            }
        }
    }

    public void HideMenu()
    {
        foreach (var t in _tsElements)
        {
            t.PlayReverse();
        }
        if (!_isAlphaText)
        {
            foreach (var t in _tsTextElements)
            {
                t.PlayReverse();
            }
            foreach (var t in _tsTextElementsUI)
            {
                t.PlayReverse();
            }
        }
        else
        {
            foreach (var t in _taTextElements)
            {
                t.PlayReverse();
            }
            foreach (var t in _taTextElementsUI)
            {
                t.PlayReverse();
            }
        }
        // The panel moves after 1.5 times the tween duration. With the default 0.3 that is 0.45
        // seconds, later than a reverse tween of that length takes to run.
        Invoke("PositionTransform", _TweenerDuration * 1.5f);
    }

    void PositionTransform()
    {
        _transform.localPosition = new Vector3(0, 30, 0);
    }
}
