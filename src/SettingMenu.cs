/*
 * Animates the settings panel in and out and switches its purchase buttons on or off. Init
 * collects the scale tweens from its children, sets their duration and shifts their delays.
 * ShowMenu schedules ShowElements, which moves the panel to its local origin and plays the tweens
 * forward. HideMenu can play sound clip 0, plays the tweens in reverse and parks the panel at
 * local y 30 after DelayMenu seconds.
 */
using UnityEngine;

public class SettingMenu : MonoSingleton<SettingMenu> {

    private Transform _transform;

    [SerializeField]
    private float _TweenerDelay;
    [SerializeField]
    private float _DelayMenu;
    [SerializeField]
    private float _TweenerDuration = .3f;

    [SerializeField]
    private TweenScale2dtk[] _tsElements;
    [SerializeField]
    private TweenScale[] _tsTextElements;

    [SerializeField]
    private bool _isAlphaText;
    [SerializeField]
    private TweenAlphaText[] _taTextElements;

    [SerializeField]
    private GameObject[] _purshaseButtons;
    public GameObject _buttonExit;

    public float DelayMenu
    {
        get { return _DelayMenu; }
    }

    public override void Init()
    {
        base.Init();

        _transform = transform;

        // These two arrays are replaced by the components found on active children, so the
        // inspector values for them are not kept. _taTextElements stays as assigned.
        _tsElements = GetComponentsInChildren<TweenScale2dtk>();
        _tsTextElements = GetComponentsInChildren<TweenScale>();

        foreach (var t in _tsElements)
        {
            t.duration = _TweenerDuration;
            // Each delay becomes its distance from _TweenerDelay, and ShowElements and HideMenu
            // apply the same step again on every call. For example, with delay 0 and _TweenerDelay
            // 0.2 this gives 0.2 here, 0 on the next show and 0.2 on the hide after it.
            t.delay = Mathf.Abs(t.delay - _TweenerDelay);
        }

        foreach (var t in _tsTextElements)
        {
            t.duration = _TweenerDuration;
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
    }

    public void HideMenu(bool playSound = true)
    {
        if (playSound)
        {
            // Callers pass false to hide the panel silently.
            SoundController.Instance.PlayClip(0);
        }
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
        // The panel moves only after this wait, and DelayMenu exposes the same value.
        Invoke("PositionTransform", _DelayMenu);
    }

    void PositionTransform()
    {
        _transform.localPosition = new Vector3(0, 30, 0);
    }

    public void SetPurchaseButtons(bool state)
    {
        // Sets every object in _purshaseButtons active or inactive together. An empty array does
        // nothing.
        foreach (var t in _purshaseButtons)
        {
            t.SetActive(state);
        }
    }
}
