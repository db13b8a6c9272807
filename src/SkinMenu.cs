/*
 * Animates the skin shop panel and starts and stops the skin buttons along with it. Init sets the
 * tween durations and shifts their delays. ShowMenu schedules ShowElements, which moves the panel
 * to its local origin, plays its tweens and calls SkinManager.ShowSkinButtons. HideMenu can play
 * sound clip 0, hides the skin buttons, reverses the tweens and parks the panel at local y 30
 * after DelayMenu seconds. _tsElements is a list so that AddTweenerElement can append the page
 * marker tweens that SkinManager creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinMenu : MonoSingleton<SkinMenu> {

    private Transform _transform;

    [SerializeField]
    private float _TweenerDelay;
    [SerializeField]
    private float _DelayMenu;
    [SerializeField]
    private float _TweenerDuration = .3f;

    [SerializeField]
    private List<TweenScale2dtk> _tsElements;
    [SerializeField]
    private TweenScale[] _tsTextElements;

    [SerializeField]
    private bool _isAlphaText;
    [SerializeField]
    private TweenAlphaText[] _taTextElements;

    public float DelayMenu
    {
        get { return _DelayMenu; }
    }
    public override void Init()
    {
        base.Init();

        _transform = transform;

        foreach (var t in _tsElements)
        {
            t.duration = _TweenerDuration;
            // Uses the same delay step as the show and hide paths: a delay d becomes |d -
            // _TweenerDelay| on each call. For example, 0 with _TweenerDelay 0.2 alternates
            // between 0.2 and 0.
            t.delay = Mathf.Abs(t.delay - _TweenerDelay);
        }

        foreach (var t in _tsTextElements)
        {
            // Text scale tweens run 0.1 s shorter than the rest, which is 0.2 s with the default
            // duration of 0.3.
            t.duration = _TweenerDuration - .1f;
            t.delay = Mathf.Abs(t.delay - _TweenerDelay);
            if (_isAlphaText)
            {
                t.value = t.to;
            }
        }

        foreach (var t in _taTextElements)
        {
            t.duration = _TweenerDuration;
            t.delay = Mathf.Abs(t.delay - _TweenerDelay);
            if (!_isAlphaText)
            {
                t.value = 1f;
            }
        }
    }

    public void ShowMenu(float delay)
    {
        // A hide that has not yet moved the panel off-screen would move it after this show.
        CancelInvoke("PositionTransform");
        Invoke("ShowElements", delay);
    }

    void ShowElements()
    {
        _transform.localPosition = Vector3.zero;

        foreach (var t in _tsElements)
        {
            t.delay = Mathf.Abs(t.delay - _TweenerDelay);
            t.PlayForward();
        }
        if (!_isAlphaText)
        {
            foreach (var t in _tsTextElements)
            {
                t.delay = Mathf.Abs(t.delay - _TweenerDelay);
                t.PlayForward();
            }
        }
        else
        {
            foreach (var t in _taTextElements)
            {
                t.delay = Mathf.Abs(t.delay - _TweenerDelay);
                t.PlayForward();
            }
        }
        // The skin buttons use their own delay steps from SkinManager, not _TweenerDelay.
        SkinManager.Instance.ShowSkinButtons();
    }

    public void HideMenu(bool playSound = true)
    {
        if (playSound)
        {
            SoundController.Instance.PlayClip(0);
        }
        // The skin buttons start reversing in the same call as the panel elements.
        SkinManager.Instance.HideSkinButtons();
        HideElements();
    }

    void HideElements()
    {
        foreach (var t in _tsElements)
        {
            t.delay = Mathf.Abs(t.delay - _TweenerDelay);
            t.PlayReverse();
        }
        if (!_isAlphaText)
        {
            foreach (var t in _tsTextElements)
            {
                t.delay = Mathf.Abs(t.delay - _TweenerDelay);
                t.PlayReverse();
            }
        }
        else
        {
            foreach (var t in _taTextElements)
            {
                t.delay = Mathf.Abs(t.delay - _TweenerDelay);
                t.PlayReverse();
            }
        }
        Invoke("PositionTransform", _DelayMenu);
    }

    void PositionTransform()
    {
        _transform.localPosition = new Vector3(0, 30, 0);
    }

    public void AddTweenerElement(TweenScale2dtk element)
    {
        element.duration = _TweenerDuration;
        // The new element copies the delay of the second list entry, so _tsElements needs at least
        // two entries before this call. Add keeps the earlier entries unchanged.
        element.delay = _tsElements[1].delay;
        _tsElements.Add(element);
    }
}
