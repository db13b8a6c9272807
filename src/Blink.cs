/*
 * Makes an object flash by flipping its MeshRenderer on a repeating Invoke schedule. It starts
 * itself on Awake and OnEnable when runOnStart is set, and stopping always leaves the renderer
 * switched on.
 */
using UnityEngine;

/// <summary>
/// Simply toggles the mesh renderer every [delay] seconds.
/// </summary>

public class Blink : MonoBehaviour {
    #region CONSTS & ENUMS

    #endregion

    #region PUBLIC VARIABLES

    [SerializeField] bool runOnStart;

    [SerializeField]
    float _delay = 0.1f;

    #endregion

    #region PUBLIC PROPERTIES
    #endregion

    #region PUBLIC METHODS

    public void StartBlink() {
        StartBlink(0f);
    }

    public void StartBlink(float delay) {
        // IsInvoking with no name checks every pending Invoke on this component, so a second
        // StartBlink, or Awake and OnEnable both firing on first activation, does not add a second
        // schedule.
        if (!IsInvoking()) {
            InvokeRepeating("BlinkMethod", delay, _delay);
        }
    }

    public void StopBlink() {
        CancelInvoke();
        // The renderer is fetched here too, so StopBlink works even when called before Awake.
        if (_cachedRenderer == null) {
            _cachedRenderer = GetComponent<MeshRenderer>();
        }
        _cachedRenderer.enabled = true;
    }

    #endregion

    #region PRIVATE VARIABLES
    MeshRenderer _cachedRenderer;

    #endregion

    #region CALLBACKS & EVENTS

    void Awake() {
        _cachedRenderer = GetComponent<MeshRenderer>();

        if (runOnStart) {
            StartBlink();
        }
    }

    void OnEnable() {
        _cachedRenderer = GetComponent<MeshRenderer>();

        if (runOnStart) {
            StartBlink();
        }
    }

    void BlinkMethod() {
        _cachedRenderer.enabled = !_cachedRenderer.enabled;
    }

    #endregion

    #region PRIVATE METHODS

    #endregion
}
