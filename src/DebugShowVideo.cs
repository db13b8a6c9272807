/*
 * Imitates a video ad by moving this object to local position (0, 0, -7), then three seconds later
 * moving it far away to (100, 100, 100).
 */
using UnityEngine;

public class DebugShowVideo : MonoSingleton<DebugShowVideo> {

    #region CONSTS & ENUMS

    #endregion

    #region PUBLIC VARIABLES

    #endregion

    #region PUBLIC PROPERTIES

    #endregion

    #region PUBLIC METHODS

    public void ShowVideoAds() {
        _transform.localPosition = new Vector3(0f, 0f, -7f);
        Invoke("HideVideoAds", 3f);
    }


    #endregion

    #region PRIVATE VARIABLES


    Transform _transform;

    #endregion

    #region CALLBACKS & EVENTS

    void Start() {
        // ShowVideoAds and HideVideoAds use this cached transform, so neither may run before
        // Start.
        _transform = transform;
    }

    void HideVideoAds() {
        _transform.localPosition = new Vector3(100f, 100f, 100f);
    }

    #endregion

    #region PRIVATE METHODS

    #endregion
}
