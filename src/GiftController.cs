using UnityEngine;

/// <summary>
/// Offers a gift of gold after a set number of rounds, on the Gift big button. An offer left unused
/// is shown again on return to the menu until it is taken or the next game over clears it.
/// </summary>
public class GiftController : MonoSingleton<GiftController> {

    #region PUBLIC VARIABLES

    [SerializeField]
    int _giftCounterGames = 3;

    [SerializeField]
    int _giftValue = 25;

    [SerializeField]
    tk2dTextMesh _valueGift;

    [SerializeField]
    TweenAlphaText _taCaption;

    #endregion

    #region PUBLIC METHODS

    public void OnPlay() {
        _currentGiftCounterGames++;
    }

    public bool CheckGiftAfterGameOver() {
        // Cleared first, so an offer from an earlier game over never carries into this one.
        giftReady = false;

        // Offered only when the play count exceeds _giftCounterGames; the count then restarts.
        if (_currentGiftCounterGames > _giftCounterGames) {
            _currentGiftCounterGames = 0;

            MonoSingleton<SoundController>.Instance.PlayClip(SoundController.ESound.UiRevard, GameMenu.Instance.DelayMenu + 0.4f);
            _valueGift.text = string.Format("{0}", _giftValue);
            MonoSingleton<GUIController>.Instance.ShowBigButton(GUIController.TypeBigButton.Gift);
            giftReady = true;
        }

        return giftReady;
    }

    /// <summary>
    /// Re-shows the button only for an offer still pending from CheckGiftAfterGameOver.
    /// </summary>
    public bool CheckGift() {
        if (giftReady) {
            MonoSingleton<GUIController>.Instance.ShowBigButton(GUIController.TypeBigButton.Gift);
        }

        return giftReady;
    }

    public void HideCaptionGift() {
        _taCaption.PlayReverse();
        _taCaption.GetComponent<Blink>().StopBlink();
        // The object is turned off only once the fade-out has run for its full duration.
        Invoke("AfterHideCaptionGift", _taCaption.duration);
    }

    #endregion

    #region PRIVATE VARIABLES

    int _currentGiftCounterGames;
    bool giftReady;

    #endregion

    #region CALLBACKS & EVENTS

    /// <summary>
    /// The Gift big button's handler; cleared first, so one offer cannot be taken twice.
    /// </summary>
    void GetGift() {
        if (!giftReady) {
            return;
        }
        giftReady = false;

        MonoSingleton<GUIController>.Instance.UpdateGold(_giftValue);
        Stars.Instance.Tween(new Vector3(0f, -7f, 0f));
        HideCaptionGift();
    }

    void AfterHideCaptionGift() {
        _taCaption.gameObject.SetActive(false);
    }

    #endregion
}
