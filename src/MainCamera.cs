/*
 * Sizes the main orthographic camera at Init and records the visible world area in WorldSize.
 * SetBackgroundColor needs Init to have run, because it uses the camera cached there.
 */
using UnityEngine;

public class MainCamera : MonoSingleton<MainCamera> {

    #region CONSTS & ENUMS

    enum ESizeMode {
        Proportional,
        PixelPerfect
    }

    #endregion

    #region PUBLIC VARIABLES

    [SerializeField]
    ESizeMode _sizeMode = ESizeMode.Proportional;

    [SerializeField]
    int anchorHeight;

    [SerializeField]
    float pixelsToUnit = 100f;

    #endregion

    #region PUBLIC PROPERTIES

    public Vector2 WorldSize { get; private set; }

    public Vector2 HalfWorldSize {
        get { return WorldSize / 2f; }
    }

    #endregion

    #region PUBLIC METHODS

    public override void Init() {
        base.Init();
        _camera = Camera.main;
        // Half the view height in world units: Proportional uses the fixed anchorHeight and
        // PixelPerfect the real screen height. Example: anchorHeight 1280 at 100 pixels per unit
        // gives 6.4.
        _camera.orthographicSize = (_sizeMode == ESizeMode.Proportional ? anchorHeight : Screen.height) / 2f / pixelsToUnit;
        // The top-right viewport corner, doubled, equals the full visible width and height when
        // the camera is centred on the world origin; the z part is dropped on conversion to
        // Vector2.
        WorldSize = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, Camera.main.nearClipPlane)) * 2f;
    }

    public void SetBackgroundColor(int mode) {
        // Values other than 0 and 1 leave the colour unchanged.
        switch(mode) {
            case 0:
                _camera.backgroundColor = GUIColorize.Instance.DayMode;
                break;
            case 1:
                _camera.backgroundColor = GUIColorize.Instance.NightMode;
                break;
        }

        
    }

    #endregion

    #region PRIVATE VARIABLES

    Camera _camera;

    #endregion

    #region CALLBACKS & EVENTS

    #endregion

    #region PRIVATE METHODS

    #endregion
}
