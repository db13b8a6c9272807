/*
 * Runs the game's ads on the Heyzap SDK: banners, interstitials tried every few Reset calls, and
 * rewarded videos that pay gold. Init must run first, since it loads the saved payout and the
 * localized texts used when no video is ready; InitHeyzapAds then starts the SDK and registers the
 * display listeners. The games counted by OnPlay decide when CheckVideoAfterGameOver offers a
 * video button. GetVideo passes the pressed button's name through ShowReward into a static field,
 * and the incentivized listener reads it back in RewardVideoSwitcher to choose who pays out.
 */
using UnityEngine;
using System;
using Heyzap;
using SmartLocalization;

public class AdsController : MonoSingleton<AdsController> {

    #region CONSTS & ENUMS

    #endregion

    #region PUBLIC VARIABLES

    [SerializeField]
    string _publisherID = "EMPTY";

    /// <summary>
    /// Games to play before a video is offered; the counter must exceed it, so the default 1 offers
    /// one after every second game.
    /// </summary>
    int videoCounterGames = 1;

    /// <summary>
    /// Bounds of the gold payout; each paid video lowers the next payout by the step, never below
    /// the minimum and never above the maximum.
    /// </summary>
    int videoRewardMin = 20;

    int videoRewardMax = 50;

    int videoRewardStep = 10;

    [SerializeField]
    tk2dTextMesh _valueReward;

    [SerializeField]
    tk2dTextMesh _valueResultRevard;

    [SerializeField]
    TweenAlphaText _taCaption;

    /// <summary>
    /// Number of Reset calls per interstitial attempt; with 3, every third call tries to show one.
    /// </summary>
    [SerializeField]
    int _interstitialInterval = 3;

    #endregion

    #region PUBLIC PROPERTIES

    public int CounterVideo {
        get { return _currentVideoCounterGames; }
    }

    public int VideoCounterGames {
        set { videoCounterGames = value; }
    }

    public int VideoRewardMin {
        set { videoRewardMin = value; }
    }

    public int VideoRewardMax {
        set { videoRewardMax = value; }
    }

    public int VideoRewardStep {
        set { videoRewardStep = value; }
    }

    #endregion

    #region PUBLIC METHODS

    public override void Init() {
        base.Init();
        // With no saved value the payout starts at the maximum, taken as it stands when Init runs.
        _videoRewardValue = EncryptedPlayerPrefs.GetInt("VideoReward", videoRewardMax);
        
        _titleAdsNoAvailable = LanguageManager.Instance.GetTextValue("HARD_MODE_MESSAGE_CAPTION");
        _messageAdsNoAvailable = LanguageManager.Instance.GetTextValue("ADS_NO_AVAILABLE");
    }

    public void InitHeyzapAds() {
        // The listeners are attached once the SDK has started, and a rewarded video is requested
        // up front so one can be ready at the first game over.
        HeyzapAds.Start(_publisherID, HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.SetDisplayListener(InterstitialListener);
        HZIncentivizedAd.Fetch();
        HZIncentivizedAd.SetDisplayListener(IncentivizedListener);
        ReloadBanners();
    }

    public void MediationTest() {
        HeyzapAds.ShowMediationTestSuite();
    }

    public void OnPlay() {
        _currentVideoCounterGames++;
    }

    public bool CheckVideoAfterGameOver() {
        rewardReady = false;

        // Example with videoCounterGames = 1: two OnPlay calls give 2 > 1, so the offer is checked
        // and the counter restarts at 0 even when no video turns out to be available.
        if (_currentVideoCounterGames > videoCounterGames) {
            _currentVideoCounterGames = 0;

            if (HZIncentivizedAd.IsAvailable()) {
                MonoSingleton<SoundController>.Instance.PlayClip(SoundController.ESound.UiRevard, GameMenu.Instance.DelayMenu + 0.4f);
                // Both labels show the amount RewardVideo will add, before it lowers the payout.
                var textValue = string.Format("{0}", _videoRewardValue);
                _valueResultRevard.text = textValue;
                _valueReward.text = textValue;
                MonoSingleton<GUIController>.Instance.ShowBigButton(GUIController.TypeBigButton.Video);
                // The flag lets CheckVideo show the button again later while the offer still
                // stands.
                rewardReady = true;
            }
        }

        return rewardReady;
    }

    public bool CheckVideo() {
        // A missing video starts a new fetch and withdraws any standing offer, so the button is
        // not shown again.
        if (!HZIncentivizedAd.IsAvailable()) {
            HZIncentivizedAd.Fetch();
            rewardReady = false;
            return false;
        }

        if (rewardReady) {
            MonoSingleton<GUIController>.Instance.ShowBigButton(GUIController.TypeBigButton.Video);
        }

        return rewardReady;
    }

    public void GetVideo(ButtonBlink sender) {
        // The offer is withdrawn as soon as a video is requested, so CheckVideo will not show the
        // button for it again.
        rewardReady = false;
        ShowReward(sender.name);
    }

    public void ShowCaption() {
        _taCaption.PlayForward();
    }

    /// <summary>
    /// Static because the incentivized listener is a field initializer and can reach only static
    /// members. It dispatches on the button name stored by ShowReward, and names not listed pay
    /// nothing.
    /// </summary>
    static void RewardVideoSwitcher() {
        Debug.LogError("[RewardVideoSwitcher] " + _callbackRewardWideo);
        switch(_callbackRewardWideo) {
            case "Btn_Big_Video":
                MonoSingleton<AdsController>.Instance.RewardVideo();
                break;

            case "Btn_Earn_Video":
                MonoSingleton<EarnGoldMenu>.Instance.RewardVideo();
                break;

            case "Btn_Video_Center":
            case "Btn_Video_Right":
                MonoSingleton<GUIController>.Instance.RemoveUpRowForVideo();
                break;
            }
    }

    public void RewardVideo() {
        // Pays the current value, then lowers it for next time. Example: min 20, max 50 and step
        // 10 give 50, 40, 30, 20, 20; a stored 250 drops to 240 and is clamped to 50.
        MonoSingleton<GUIController>.Instance.UpdateGold(_videoRewardValue);
        _videoRewardValue = Mathf.Clamp(_videoRewardValue - videoRewardStep, videoRewardMin, videoRewardMax);
        EncryptedPlayerPrefs.SetInt("VideoReward", _videoRewardValue);

        // Hides the offer label's parent and swaps in the result label, with its scale tween
        // restarted from the beginning.
        var tScale = _valueReward.transform.parent.GetComponent<TweenScale>();
        tScale.ResetToBeginning();
        tScale.gameObject.SetActive(false);
        _valueResultRevard.gameObject.SetActive(true);

        tScale = _valueResultRevard.transform.GetComponent<TweenScale>();
        tScale.ResetToBeginning();
        tScale.PlayForward();

        Stars.Instance.Tween(new Vector3(0f, -7f, 0f));

        HideCaptionEarnGold();
    }

    void CheckNewSkinAfterAddGold() {
        if(SkinManager.Instance.CheckNewSkinAfterAddGold()) {
            var tScale = _valueResultRevard.transform.GetComponent<TweenScale>();
            tScale.PlayReverse();
        }
    }

    public void HideCaptionEarnGold() {
        _taCaption.PlayReverse();
        _taCaption.GetComponent<Blink>().StopBlink();
        // Deactivation waits for the fade's duration, because switching the object off at once
        // would cut the fade short; StopBlink has left the renderer on so the fade stays visible.
        Invoke("AfterHideCaptionEarnGold", _taCaption.duration);
    }

    void AfterHideCaptionEarnGold() {
        _taCaption.gameObject.SetActive(false);
    }

    public void Reset() {
        // Counts toward the next interstitial, and the counter restarts at 0 whenever it reaches
        // the interval.
        _interstitialAdCounter++;

        if (_interstitialAdCounter >= _interstitialInterval) {
            _interstitialAdCounter = 0;
            ShowInterstitial();
        }
    }

    public void ShowInterstitial() {
        if (IAPController.NoAdsPurchased) {
            return;
        }

        Debug.Log("[HZInterstitialAd.Show()] " + HZInterstitialAd.IsAvailable());

        if (HZInterstitialAd.IsAvailable()) {
            HZInterstitialAd.Show();
        }
        else {
            // Requests an interstitial so that a later call may find one ready.
            HZInterstitialAd.Fetch();
        }
    }

    void OnApplicationPause(bool pauseStatus) {
        // False means the app is resuming, and that is when the banner is rebuilt.
        if (!pauseStatus) {
            ReloadBanners();
        }
    }

    public void OnNoAds() {
        HZBannerAd.Destroy();
    }

    void ReloadBanners() {
        if(IAPController.NoAdsPurchased) {
            return;
        }

        // The current banner is destroyed before a new one is shown with default options.
        HZBannerAd.Destroy();
        HZBannerShowOptions options = new HZBannerShowOptions(); //https://developers.heyzap.com/reference/unity_integration_guide#banner-ad-formats
        HZBannerAd.ShowWithOptions(options);
    }

    #endregion

    #region PRIVATE VARIABLES

    /// <summary>
    /// Games since the last video offer, raised by OnPlay and cleared by CheckVideoAfterGameOver.
    /// </summary>
    int _currentVideoCounterGames;
    int _interstitialAdCounter;
    
    int _videoRewardValue;
    bool rewardReady;

    /// <summary>
    /// Name of the button that started the running video; it is static so the listener can read it.
    /// </summary>
    static string _callbackRewardWideo;

    /// <summary>
    /// Requests the next interstitial on both show and hide, so one is loading for the following
    /// Reset cycle.
    /// </summary>
    HZInterstitialAd.AdDisplayListener InterstitialListener = delegate (string adState, string adTag) {
        if (adState.Equals("show")) {
            // HZInterstitialAd.Fetch() may already have been called by the didHide listener.
            HZInterstitialAd.Fetch();
        }

        if (adState.Equals("hide")) {
            HZInterstitialAd.Fetch();
        }
    };

    /// <summary>
    /// Only a completed video pays out, and both outcomes request the next video.
    /// </summary>
    HZIncentivizedAd.AdDisplayListener IncentivizedListener = delegate (string adState, string adTag) {
        Debug.Log("[IncentivizedListener] adState = " + adState);
        if (adState.Equals("incentivized_result_complete")) {
            // The user has watched the entire video and should be given a reward.
            Debug.LogError("incentivized_result_complete");
            RewardVideoSwitcher();
            HZIncentivizedAd.Fetch();
        }
        if (adState.Equals("incentivized_result_incomplete")) {
            // The user did not watch the entire video and should not be given a reward.
            Debug.LogError("incentivized_result_incomplete");
            HZIncentivizedAd.Fetch();
        }
    };

    string _titleAdsNoAvailable;
    string _messageAdsNoAvailable;

    #endregion

    #region CALLBACKS & EVENTS

    public void ShowReward(string sender) {
        Debug.Log("[ShowReward] " + sender + " :: " + HZIncentivizedAd.IsAvailable());
        if (HZIncentivizedAd.IsAvailable()) {
            _callbackRewardWideo = sender;
            HZIncentivizedAd.Show();
        }
        else {
            HZIncentivizedAd.Fetch();
            // Relies on the texts loaded in Init.
            new MobileNativeMessage(_titleAdsNoAvailable, _messageAdsNoAvailable);
        }
    }

    void ConsumeReward(int value) {
        if (value > 0) {
        }
    }

    #endregion

    #region PRIVATE METHODS

    #endregion
}
