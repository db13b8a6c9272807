/*
 * Runs the game's screen-level UI. It holds the current score, best score and gold, saves them
 * under EncryptedPlayerPrefs or SavingData keys, and sends button callbacks to the menu
 * singletons, which show and hide panels after delays. Init applies night mode before game mode,
 * because SwitchNightMode ends by calling SetGameMode, and that loads the mode's scores and
 * colours the mode buttons. _gameState and _currentMenu decide how settings and other panels open
 * and close. Panels are hidden by moving them to (100,100,100), and AfterCloseSetting moves them
 * back to the origin, often through a delayed Invoke. Reset returns to the menu and submits any
 * new best score.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using SmartLocalization;

public class GUIController : MonoSingleton<GUIController>
{
    /// <summary>
    /// Delay in seconds passed to ShowMenu at start-up and when a normal round starts.
    /// </summary>
    [SerializeField]
    private float _delayMenu = 0.5f;
    /// <summary>
    /// Index 0 shows the current score and index 1 shows gold, along with the next skin price while
    /// skins remain locked.
    /// </summary>
    [SerializeField]
    private GUICounter[] _counters;
    [SerializeField]
    private GUICounterRecord _counterRecord;
    /// <summary>
    /// Index 0 is the easy button and index 1 the hard button. SetGameMode recolours each sprite
    /// and the TextMesh on its first child.
    /// </summary>
    [SerializeField]
    private tk2dSprite[] _gameModeButtons;
    [SerializeField]
    private Transform _elementsParent;
    /// <summary>
    /// Moved off-screen while settings or earn-gold is open, and moved back by AfterCloseSetting.
    /// </summary>
    [SerializeField]
    private Transform _settingsButtonRoot;
    [SerializeField]
    private GameObject _miniPlayButton;
    [SerializeField]
    private GameObject _btnLikeFacebook;

    //Night mode
    [SerializeField]
    private tk2dSprite _nightModeButton;
    [SerializeField]
    private tk2dUIToggleControl _toggleSound;
    [SerializeField]
    private AudioSource _audioSource;
    [SerializeField]
    private tk2dSprite _backgroundNightMode;
    [SerializeField]
    private tk2dUIToggleControl _toggleNightMode;
    [SerializeField]
    private tk2dTextMesh[] _labelsNightMode;
    /// <summary>
    /// Indexed by casting TypeBigButton to int, so the inspector order must follow the enum order.
    /// The caption array shares these indexes, but only entries 1 to 3 are ever touched.
    /// </summary>
    [SerializeField]
    private GameObject[] _bigButtons;
    [SerializeField]
    private GameObject[] _bigButtonsCaption;
    /// <summary>
    /// OnHideHelpRedDot hides index 0 and OnRemoveUpRow hides index 1. ShowHelpMenu uses the number
    /// it is given directly as the index.
    /// </summary>
    [SerializeField]
    private GameObject[] _helpMenu;
    /// <summary>
    /// Serialized so the values are visible in the inspector; Init overwrites both.
    /// </summary>
    [SerializeField]
    private Menu _currentMenu;
    [SerializeField]
    private EGameState _gameState;

    /// <summary>
    /// Localization keys resolved through LanguageManager. The hard-mode caption and description
    /// are resolved once in Init, and the share key each time shareMessage runs.
    /// </summary>
    [SerializeField]
    private string _locolizedKeyHardModeCaption = "EMPTY";
    [SerializeField]
    private string _locolizedKeyHardModeDescription = "EMPTY";
    [SerializeField]
    private string _locolizedKeyShareHiScore = "EMPTY";
    #region Variables
    /// <summary>
    /// Score of the round in progress, shown by _counters[0].
    /// </summary>
    private int _score = 0;
    /// <summary>
    /// Best score of the active mode only; SetGameMode reloads it when the mode changes.
    /// </summary>
    private int _bestScore = 0;
    /// <summary>
    /// Set once the running score passes the record. It lets the blink and sound play only once per
    /// round, and Reset or ResetAfterTutorial checks it to submit the score and clear it.
    /// </summary>
    private bool _bestScoreBlink = false;
    /// <summary>
    /// In-memory copy of the "Gold" pref; UpdateGold writes it back on every change.
    /// </summary>
    private int _gold = 0;
    /// <summary>
    /// 0 is easy and 1 is hard. Score saving and menu positions branch on these two values only.
    /// </summary>
    private int _gameMode = 0;
    /// <summary>
    /// While true, beating the record updates the counter but neither blinks nor plays the sound.
    /// </summary>
    private bool _tutorialMode = false;
    /// <summary>
    /// Read by SetGameMode to pick the label colour of the selected mode button.
    /// </summary>
    private bool _nightMode = false;
    private float _priceNextSkin = 0;
    private string _titleHardModeMessage = "";
    private string _messageHardModeMessage = "";
    #endregion
    #region Properties
    public GameObject BigButtonPlay { get { return _bigButtons[0]; } }
    public GameObject MiniButton { get { return _miniPlayButton; } }
    public int Score { get { return _score; } }
    public Menu CurrentMenu { get { return _currentMenu; } }
    public EGameState GameState { get { return _gameState; } }
    #endregion

    #region Base methods
    /// <summary>
    /// Sets the starting menu state, restores saved night mode, game mode, gold and sound, and
    /// shows the main, score and gold menus after _delayMenu.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _currentMenu = GUIController.Menu.MainMenu;
        _gameState = GUIController.EGameState.Menu;
        // Must come before SetGameMode, because SetGameMode picks the selected label colour from
        // _nightMode.
        SwitchNightMode(EncryptedPlayerPrefs.GetInt("NightMode"));
        SetGameMode(EncryptedPlayerPrefs.GetInt("GameMode"));

        // The record counter starts fully transparent, keeping only the font colour's RGB.
        _counterRecord.GetComponent<TextMesh>().color = new Color(MonoSingleton<GUIColorize>.Instance.Font.r, MonoSingleton<GUIColorize>.Instance.Font.g, MonoSingleton<GUIColorize>.Instance.Font.b, 0);
        // Both mode-button labels keep their RGB but have alpha set to 0.
        Color tmpCol = _gameModeButtons[0].transform.GetChild(0).GetComponent<TextMesh>().color;
        _gameModeButtons[0].transform.GetChild(0).GetComponent<TextMesh>().color = new Color(tmpCol.r, tmpCol.g, tmpCol.b, 0);
        tmpCol = _gameModeButtons[1].transform.GetChild(0).GetComponent<TextMesh>().color;
        _gameModeButtons[1].transform.GetChild(0).GetComponent<TextMesh>().color = new Color(tmpCol.r, tmpCol.g, tmpCol.b, 0);

        MonoSingleton<MainMenu>.Instance.ShowMenu(_delayMenu);
        MonoSingleton<ScoreMenu>.Instance.ShowMenu(_delayMenu);
        MonoSingleton<GoldMenu>.Instance.ShowMenu(_delayMenu, true);
        _gold = EncryptedPlayerPrefs.GetInt("Gold");
        // While skins remain locked, the gold counter also shows the price of the next skin.
        // Otherwise its format becomes "{0}" so only the gold amount is shown.
        if (!MonoSingleton<SkinManager>.Instance.AllSkinsOpen())
        {
            _counters[1].SetText(_gold, MonoSingleton<SkinManager>.Instance.getPriceSkin());
        }
        else
        {
            _counters[1].SetFormat = "{0}";
            _counters[1].SetText(_gold);
        }
        // The stored 0 or 1 both sets the toggle and becomes the volume directly; OnSwitchSound
        // writes the same two values.
        _toggleSound.IsOn = EncryptedPlayerPrefs.GetInt("SoundEnable") == 1;
        _audioSource.volume = EncryptedPlayerPrefs.GetInt("SoundEnable");
        _titleHardModeMessage = LanguageManager.Instance.GetTextValue(_locolizedKeyHardModeCaption);
        _messageHardModeMessage = LanguageManager.Instance.GetTextValue(_locolizedKeyHardModeDescription);
    }

    /// <summary>
    /// Loads the saved best and last score for the mode, highlights its button and positions the
    /// game and remove-row menus. For a mode other than 0 or 1, no case runs: _gameMode is still
    /// set, and the counters are refreshed with the scores already held.
    /// </summary>
    private void SetGameMode(int mode)
    {
        _gameMode = mode;
        switch (mode)
        {
            case 0:
                _bestScore = EncryptedPlayerPrefs.GetInt("BestScoreEasy");
                _score = EncryptedPlayerPrefs.GetInt("ScoreEasy");

                // The selected button gets a white sprite and a day or night label colour. The
                // other button gets a transparent sprite and the plain font colour.
                _gameModeButtons[0].color = Color.white;
                _gameModeButtons[0].transform.GetChild(0).GetComponent<TextMesh>().color = _nightMode ? MonoSingleton<GUIColorize>.Instance.NightMode : MonoSingleton<GUIColorize>.Instance.DayMode;
                _gameModeButtons[1].color = new Color(0, 0, 0, 0);
                _gameModeButtons[1].transform.GetChild(0).GetComponent<TextMesh>().color = MonoSingleton<GUIColorize>.Instance.Font;
                // These offsets match the ones OnPlay applies for easy mode.
                MonoSingleton<GameMenu>.Instance.UpdatePositionElements(4.95f);
                MonoSingleton<RemoveUpRowMenu>.Instance.UpdatePositionElements(2.94f);
                break;
            case 1:
                _bestScore = EncryptedPlayerPrefs.GetInt("BestScoreHard");
                _score = EncryptedPlayerPrefs.GetInt("ScoreHard");

                _gameModeButtons[1].color = Color.white;
                _gameModeButtons[1].transform.GetChild(0).GetComponent<TextMesh>().color = _nightMode ? MonoSingleton<GUIColorize>.Instance.NightMode : MonoSingleton<GUIColorize>.Instance.DayMode;
                _gameModeButtons[0].color = new Color(0, 0, 0, 0);
                _gameModeButtons[0].transform.GetChild(0).GetComponent<TextMesh>().color = MonoSingleton<GUIColorize>.Instance.Font;
                // Hard mode places both menus lower: 2.94 and 0.94 against 4.95 and 2.94 for easy.
                MonoSingleton<GameMenu>.Instance.UpdatePositionElements(2.94f);
                MonoSingleton<RemoveUpRowMenu>.Instance.UpdatePositionElements(0.94f);
                break;
        }
        // The record is set without the highlight flag and reset, so switching modes never carries
        // a blink over.
        _counterRecord.SetValue(_bestScore, false);
        _counterRecord.Reset();
        _counters[0].SetText(_score);
    }

    /// <summary>
    /// Adds to the score and, when the record is passed, raises and saves the best score for the
    /// active mode. For example, with a best of 10 and a score of 9, AddScore(3) gives 12. The best
    /// becomes 12, the counter blinks for 5 seconds and clip 17 plays, unless in the tutorial. Then
    /// 12 is saved under "BestScoreEasy" or "BestScoreHard".
    /// </summary>
    public void AddScore(int addScore)
    {
        _score += addScore;
        _counters[0].SetText(_score);
        if (_score > _bestScore)
        {
            _bestScore = _score;
            _counterRecord.SetValue(_bestScore, true);
            // Only the first record-breaking gain in a round blinks and plays the sound. Later
            // gains only update and save the value.
            if (!_tutorialMode && !_bestScoreBlink)
            {
                _counterRecord.StartBlink(5f);
                MonoSingleton<SoundController>.Instance.PlayClip(17);
            }
            // Set even in tutorial mode, so the record is still submitted when the round ends.
            _bestScoreBlink = true;
            if (_gameMode == 0)
            {
                SavingData.SetData("BestScoreEasy", _bestScore);
            }
            else if (_gameMode == 1)
            {
                SavingData.SetData("BestScoreHard", _bestScore);
            }
        }
    }

    /// <summary>
    /// Takes positive or negative amounts; OnRemoveUpRowForGold passes -50. Refreshes the gold
    /// counter in the same way Init does and saves the total at once.
    /// </summary>
    public void UpdateGold(int addGold)
    {
        _gold += addGold;
        if (!MonoSingleton<SkinManager>.Instance.AllSkinsOpen())
        {
            _counters[1].SetText(_gold, MonoSingleton<SkinManager>.Instance.getPriceSkin());
        }
        else
        {
            _counters[1].SetFormat = "{0}";
            _counters[1].SetText(_gold);
        }
        EncryptedPlayerPrefs.SetInt("Gold", _gold);
    }
    #endregion

    #region BigButton
    /// <summary>
    /// Member order is used as an index into _bigButtons and _bigButtonsCaption.
    /// </summary>
    public enum TypeBigButton
    {
        Play,
        Gift,
        Video,
        NewSkin
    }

    /// <summary>
    /// Activates only the big button for typeButton and hides the rest. Gift, Video and NewSkin
    /// (indexes 1 to 3) also get delayed tweens, the grey shop skin and a caption that appears 0.7
    /// s later. For example, Video shows button 2, hides buttons 0, 1 and 3 and captions 1 and 3,
    /// and activates the mini play button.
    /// </summary>
    public void ShowBigButton(TypeBigButton typeButton = TypeBigButton.Play)
    {
        //Change the color of skins
        MonoSingleton<SkinManager>.Instance.SetShopColorSkin();

        for (int i = 0, count = _bigButtons.Length; i < count; i++)
        {

            if (i == (int)typeButton)
            {
                // The caption array is only touched for indexes 1 to 3.
                if (i > 0 && i < 4)
                {
                    _bigButtons[i].GetComponent<TweenScale>().delay = 0.4f;
                    _miniPlayButton.GetComponent<TweenScale2dtk>().delay = 0.7f;
                    //Change the color of skins
                    MonoSingleton<SkinManager>.Instance.SetShopGreySkin();
                    StartCoroutine(ShowCaptionForBigButton(i));
                }

                _bigButtons[i].SetActive(true);
            }
            else
            {
                _bigButtons[i].SetActive(false);
                if (i > 0 && i < 4)
                {
                    _bigButtonsCaption[i].SetActive(false);
                }
            }
        }
        // The mini play button stands in for the big Play button whenever a reward button takes
        // its place.
        _miniPlayButton.SetActive(typeButton != TypeBigButton.Play);
    }

    /// <summary>
    /// Hides the caption, then shows it after 0.7 s, the same delay set on the mini play button's
    /// tween.
    /// </summary>
    private IEnumerator ShowCaptionForBigButton(int number)
    {
        _bigButtonsCaption[number].SetActive(false);
        yield return new WaitForSeconds(0.7f);
        _bigButtonsCaption[number].SetActive(true);
    }

    /// <summary>
    /// Called by name through Invoke in OnPlayMiniButton, so renaming it breaks that call. It
    /// restores the big Play button.
    /// </summary>
    private void HideBigButton()
    {
        ShowBigButton(TypeBigButton.Play);
    }
    #endregion

    #region HelpMenu
    public void ShowHelpMenu(int number)
    {
        _helpMenu[number].SetActive(true);
    }
    #endregion

    #region RemoveUpRow
    /// <summary>
    /// Removes the top row without spending gold, doing the same three steps as
    /// OnRemoveUpRowForGold apart from the gold deduction.
    /// </summary>
    public void RemoveUpRowForVideo()
    {
        MonoSingleton<RemoveUpRowMenu>.Instance.HideMenu();
        MonoSingleton<GameMenu>.Instance.StopAlertUpRow();
        MonoSingleton<FieldGenerator>.Instance.RemoveUpRow();
    }
    #endregion

    #region NightMode
    /// <summary>
    /// Applies day (0) or night (1) colours to the camera background, the overlay, the night-mode
    /// button and the labels. The overlay and labels keep only the RGB and get alpha 0. For any
    /// other mode, no case runs and _nightMode keeps its value.
    /// </summary>
    private void SwitchNightMode(int mode)
    {
        MonoSingleton<MainCamera>.Instance.SetBackgroundColor(mode);
        switch (mode)
        {
            case 0:
                Color tmpDayColor = new Color(MonoSingleton<GUIColorize>.Instance.NightMode.r, MonoSingleton<GUIColorize>.Instance.NightMode.g, MonoSingleton<GUIColorize>.Instance.NightMode.b, 0);
                _backgroundNightMode.color = new Color(1, 1, 1, 0);
                _nightModeButton.color = MonoSingleton<GUIColorize>.Instance.Font;
                foreach (tk2dTextMesh item in _labelsNightMode)
                {
                    item.color = tmpDayColor;
                }
                _nightMode = false;
                break;
            case 1:
                Color tmpNightColor = new Color(1, 1, 1, 0);
                _backgroundNightMode.color = new Color(MonoSingleton<GUIColorize>.Instance.NightMode.r, MonoSingleton<GUIColorize>.Instance.NightMode.g, MonoSingleton<GUIColorize>.Instance.NightMode.b, 0);
                _nightModeButton.color = Color.white;
                foreach (tk2dTextMesh item in _labelsNightMode)
                {
                    item.color = tmpNightColor;
                }
                _nightMode = true;
                break;
        }
        // Keeps the toggle in step with the state, then reapplies the game mode so the selected
        // button label uses the new colour.
        _toggleNightMode.IsOn = _nightMode;
        SetGameMode(EncryptedPlayerPrefs.GetInt("GameMode"));
    }
    #endregion

    #region Callbacks MainMenu
    /// <summary>
    /// Does nothing when the stored mode is already easy (0 is also the default when unset), so the
    /// analytics event is not sent again.
    /// </summary>
    private void OnEasyMode()
    {
        if (EncryptedPlayerPrefs.GetInt("GameMode", 0) == 0)
            return;
        EncryptedPlayerPrefs.SetInt("GameMode", 0);
        SetGameMode(0);
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Select_Easy_Mode", GameController.attributes);
    }
    private void OnHardMode()
    {
        // Hard mode stays locked until HardModeEnable is set; creating the native message shows
        // the alert.
        if (SavingData.GetData("HardModeEnable", 0) == 0)
        {
            new MobileNativeMessage(_titleHardModeMessage, _messageHardModeMessage);
        }
        else
        {
            // Already in hard mode, so nothing changes and no event is sent.
            if (SavingData.GetData("GameMode", 0) == 1)
                return;
            SavingData.SetData("GameMode", 1);
            SetGameMode(1);
            SA_Singleton<UAnalytics>.Instance.CustomEvent("Select_Hard_Mode", GameController.attributes);
        }
    }
    #endregion

    #region Callbacks GameMenu
    /// <summary>
    /// Starts a round from the menu. On first play, while "TutorialGame" is 0, it starts the
    /// tutorial instead. Otherwise it clears the score, notifies the gift, ads and debug
    /// controllers, starts the field and shows the in-game menus.
    /// </summary>
    private void OnPlay()
    {
        MonoSingleton<MainMenu>.Instance.HideMenu(true);
        _currentMenu = GUIController.Menu.None;
        _gameState = GUIController.EGameState.Game;
        // Brings the element root back in case settings had moved it off-screen.
        _elementsParent.localPosition = new Vector3(0, 0, 0);
        if (_gameMode == 0)
        {
            MonoSingleton<GameMenu>.Instance.UpdatePositionElements(4.95f);
            MonoSingleton<RemoveUpRowMenu>.Instance.UpdatePositionElements(2.94f);
        }
        else if (_gameMode == 1)
        {
            MonoSingleton<GameMenu>.Instance.UpdatePositionElements(2.94f);
            MonoSingleton<RemoveUpRowMenu>.Instance.UpdatePositionElements(0.94f);
        }
        if (EncryptedPlayerPrefs.GetInt("TutorialGame") == 0)
            OnPlayTutorial();
        else
        {
            _counterRecord.Reset();
            _score = 0;
            _counters[0].SetText(_score);
            MonoSingleton<GiftController>.Instance.OnPlay();
            MonoSingleton<AdsController>.Instance.OnPlay();
            MonoSingleton<DebugController>.Instance.OnPlay();
            MonoSingleton<FieldGenerator>.Instance.StartGame();
            MonoSingleton<GoldMenu>.Instance.ShowMenu(_delayMenu, false);
            MonoSingleton<GameMenu>.Instance.ShowMenu(_delayMenu);
            MonoSingleton<GoldMenu>.Instance.HideAddButton();

            var attributes = new Dictionary<string, object>();
            attributes.Add("age", 16);
            attributes.Add("sex", "mal");
            SA_Singleton<UAnalytics>.Instance.CustomEvent("TAP_PLAY_BUTTON", attributes);
        }
    }

    /// <summary>
    /// Hides the reward captions before starting. One second later HideBigButton puts the big Play
    /// button back in place of the reward button.
    /// </summary>
    private void OnPlayMiniButton()
    {
        MonoSingleton<SkinManager>.Instance.HideCaptionNewSkin();
        MonoSingleton<AdsController>.Instance.HideCaptionEarnGold();
        MonoSingleton<GiftController>.Instance.HideCaptionGift();
        OnPlay();
        Invoke("HideBigButton", 1f);
    }

    /// <summary>
    /// Starts the tutorial round. When called mid-game, it first restores the hidden panels and
    /// quickly hides the current field elements.
    /// </summary>
    private void OnPlayTutorial()
    {
        if (_gameState == EGameState.Game)
        {
            AfterCloseSetting();
            MonoSingleton<FieldGenerator>.Instance.FastHideAllElements();
        }
        _currentMenu = GUIController.Menu.None;
        _gameState = GUIController.EGameState.Game;
        _elementsParent.localPosition = new Vector3(0, 0, 0);
        MonoSingleton<FieldGenerator>.Instance.CurrentTutorialMode = true;
        MonoSingleton<TutorialMode>.Instance.StartTutorial();
        _counterRecord.Reset();
        _score = 0;
        _counters[0].SetText(_score);
        MonoSingleton<GiftController>.Instance.OnPlay();
        MonoSingleton<AdsController>.Instance.OnPlay();
        MonoSingleton<DebugController>.Instance.OnPlay();
        MonoSingleton<FieldGenerator>.Instance.StartGame();
        // The delays come from the how-to and settings menus, the panels this path can start from.
        MonoSingleton<GameMenu>.Instance.ShowMenu(MonoSingleton<HowtoMenu>.Instance.DelayMenu);
        MonoSingleton<GoldMenu>.Instance.ShowMenu(MonoSingleton<SettingMenu>.Instance.DelayMenu, true);
        MonoSingleton<HowtoMenu>.Instance.HideMenu();
        MonoSingleton<GoldMenu>.Instance.HideAddButton();
        // The score counter sits at y 6.5 during the tutorial; ResetAfterTutorial moves it back to
        // 8.55.
        _counters[0].transform.localPosition = new Vector3(0, 6.5f, 0);
        _tutorialMode = true;
        _counterRecord.HideCounterRecord();
    }

    /// <summary>
    /// Shows an interstitial, then opens settings. From the menu it hides the menu panels and lets
    /// settings animate in after the main menu's delay. In game it shows settings at once with an
    /// exit button and moves the in-game panels to (100,100,100). _currentMenu changes only in the
    /// menu branch.
    /// </summary>
    private void OnSetting()
    {
        MonoSingleton<AdsController>.Instance.ShowInterstitial();
        if (_gameState == EGameState.Menu)
        {
            MonoSingleton<SettingMenu>.Instance._buttonExit.SetActive(false);
            MonoSingleton<SettingMenu>.Instance.ShowMenu(MonoSingleton<MainMenu>.Instance.DelayMenu);
            _settingsButtonRoot.localPosition = new Vector3(100, 100, 100);
            MonoSingleton<GoldMenu>.Instance.HideAddButton();
            MonoSingleton<GoldMenu>.Instance.HideMenu(true);
            MonoSingleton<MainMenu>.Instance.HideMenu(true);
            MonoSingleton<ScoreMenu>.Instance.HideMenu();
            _currentMenu = GUIController.Menu.Settings;
        }
        else if (_gameState == EGameState.Game)
        {
            MonoSingleton<SettingMenu>.Instance._buttonExit.SetActive(true);
            MonoSingleton<SettingMenu>.Instance.ShowMenu(0);
            _elementsParent.localPosition = new Vector3(100, 100, 100);
            _settingsButtonRoot.localPosition = _elementsParent.localPosition;
            MonoSingleton<GameMenu>.Instance.transform.localPosition = _elementsParent.localPosition;
            MonoSingleton<GoldMenu>.Instance.transform.localPosition = _elementsParent.localPosition;
            MonoSingleton<ScoreMenu>.Instance.transform.localPosition = _elementsParent.localPosition;
        }
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap Settings", GameController.attributes);
    }

    /// <summary>
    /// From the menu, plays the reward sound if a skin, gift or video is ready, then brings back
    /// the main, score and gold menus. In both states it hides settings and restores the moved
    /// panels after the settings delay.
    /// </summary>
    private void OnCloseSetting()
    {
        if (_gameState == EGameState.Menu)
        {
            if (MonoSingleton<SkinManager>.Instance.CheckNewSkin() || MonoSingleton<GiftController>.Instance.CheckGift() || MonoSingleton<AdsController>.Instance.CheckVideo())
            {
                // The sound is timed 0.4 s after the settings delay, so it plays after the menus
                // return.
                MonoSingleton<SoundController>.Instance.PlayClip(SoundController.ESound.UiRevard, MonoSingleton<SettingMenu>.Instance.DelayMenu + 0.4f);
            }
            Invoke("AfterCloseSetting", MonoSingleton<SettingMenu>.Instance.DelayMenu);
            MonoSingleton<MainMenu>.Instance.ShowMenu(MonoSingleton<SettingMenu>.Instance.DelayMenu);
            MonoSingleton<ScoreMenu>.Instance.ShowMenu(MonoSingleton<SettingMenu>.Instance.DelayMenu);
            MonoSingleton<GoldMenu>.Instance.ShowMenu(MonoSingleton<SettingMenu>.Instance.DelayMenu, true);
            MonoSingleton<GoldMenu>.Instance.ShowAddButton(MonoSingleton<SettingMenu>.Instance.DelayMenu);
            MonoSingleton<SettingMenu>.Instance.HideMenu(true);
            _currentMenu = GUIController.Menu.MainMenu;
        }
        else if (_gameState == EGameState.Game)
        {
            Invoke("AfterCloseSetting", MonoSingleton<SettingMenu>.Instance.DelayMenu);
            MonoSingleton<SettingMenu>.Instance.HideMenu(true);
        }
    }

    /// <summary>
    /// Moves every panel that the settings or earn-gold paths push off-screen back to the origin.
    /// Called by name through Invoke in several places, so renaming it breaks those calls. Running
    /// it twice does no harm.
    /// </summary>
    private void AfterCloseSetting()
    {
        _elementsParent.localPosition = new Vector3(0, 0, 0);
        MonoSingleton<GameMenu>.Instance.transform.localPosition = _elementsParent.localPosition;
        _settingsButtonRoot.localPosition = _elementsParent.localPosition;
        MonoSingleton<GoldMenu>.Instance.transform.localPosition = _elementsParent.localPosition;
        MonoSingleton<ScoreMenu>.Instance.transform.localPosition = _elementsParent.localPosition;
    }

    private void OnLeaderboard()
    {
        MonoSingleton<SocialController>.Instance.ShowLeaderboard();
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap Leaderboard", GameController.attributes);
    }
    #endregion

    #region Callbacks SettingsMenu
    private void OnRate()
    {
        Application.OpenURL(MonoSingleton<URLS>.Instance.GOOGLE_PLAY);
    }

    private void OnLikeFacebook()
    {
        Application.OpenURL(MonoSingleton<URLS>.Instance.PUBLISHER_FB);
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap Like button", GameController.attributes);
    }

    /// <summary>
    /// Captures the whole screen into an RGB24 texture. Apply uploads the pixels before the sharing
    /// call reads MyImage. OnShareFacebook does the same and differs only in the analytics event.
    /// </summary>
    private void OnShareGoogle()
    {
        MonoSingleton<GeneralSharing>.Instance.MyImage = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        MonoSingleton<GeneralSharing>.Instance.MyImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        MonoSingleton<GeneralSharing>.Instance.MyImage.Apply();
        MonoSingleton<GeneralSharing>.Instance.OnShareTextWithImage();
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap Google+ button", GameController.attributes);
    }

    private void OnShareFacebook()
    {
        MonoSingleton<GeneralSharing>.Instance.MyImage = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        MonoSingleton<GeneralSharing>.Instance.MyImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        MonoSingleton<GeneralSharing>.Instance.MyImage.Apply();
        MonoSingleton<GeneralSharing>.Instance.OnShareTextWithImage();
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap Facebook button", GameController.attributes);
    }

    /// <summary>
    /// Fills the localized share template, with the best score as {0}, the localized mode name as
    /// {1} and the store URL as {2}. Any stored mode other than 0 is treated as hard.
    /// </summary>
    public string shareMessage()
    {
        string textShare = "";
        if (EncryptedPlayerPrefs.GetInt("GameMode") == 0)
        {
            textShare = String.Format(LanguageManager.Instance.GetTextValue(_locolizedKeyShareHiScore), EncryptedPlayerPrefs.GetInt("BestScoreEasy"), LanguageManager.Instance.GetTextValue("EASY_MODE"), MonoSingleton<URLS>.Instance.GOOGLE_PLAY);
        }
        else
        {
            textShare = String.Format(LanguageManager.Instance.GetTextValue(_locolizedKeyShareHiScore), EncryptedPlayerPrefs.GetInt("BestScoreHard"), LanguageManager.Instance.GetTextValue("HARD_MODE"), MonoSingleton<URLS>.Instance.GOOGLE_PLAY);
        }

        return textShare;
    }

    /// <summary>
    /// Swaps the main, score and gold panels for the skins menu, which animates in after the main
    /// menu's delay.
    /// </summary>
    private void OnSkins()
    {
        MonoSingleton<SkinMenu>.Instance.ShowMenu(MonoSingleton<MainMenu>.Instance.DelayMenu);
        MonoSingleton<GoldMenu>.Instance.HideMenu(true);
        MonoSingleton<GoldMenu>.Instance.HideAddButton();
        MonoSingleton<MainMenu>.Instance.HideMenu(true);
        MonoSingleton<ScoreMenu>.Instance.HideMenu();
        _currentMenu = GUIController.Menu.SkinsMenu;
    }

    /// <summary>
    /// Reverses OnSkins and plays the reward sound when a reward is ready. The sound is timed from
    /// the settings delay and the panels from the skins menu delay.
    /// </summary>
    public void OnCloseSkins()
    {
        if (MonoSingleton<SkinManager>.Instance.CheckNewSkin() || MonoSingleton<GiftController>.Instance.CheckGift() || MonoSingleton<AdsController>.Instance.CheckVideo())
        {
            MonoSingleton<SoundController>.Instance.PlayClip(SoundController.ESound.UiRevard, MonoSingleton<SettingMenu>.Instance.DelayMenu + 0.4f);
        }
        MonoSingleton<GoldMenu>.Instance.ShowMenu(MonoSingleton<SkinMenu>.Instance.DelayMenu, true);
        MonoSingleton<GoldMenu>.Instance.ShowAddButton(MonoSingleton<SkinMenu>.Instance.DelayMenu);
        MonoSingleton<MainMenu>.Instance.ShowMenu(MonoSingleton<SkinMenu>.Instance.DelayMenu);
        MonoSingleton<ScoreMenu>.Instance.ShowMenu(MonoSingleton<SkinMenu>.Instance.DelayMenu);
        MonoSingleton<SkinMenu>.Instance.HideMenu(true);
        _currentMenu = GUIController.Menu.MainMenu;
    }

    /// <summary>
    /// Flips the stored flag and applies it. Any nonzero stored value counts as on and becomes 0.
    /// </summary>
    private void OnNightMode()
    {
        if (EncryptedPlayerPrefs.GetInt("NightMode") == 0)
        {
            EncryptedPlayerPrefs.SetInt("NightMode", 1);
            SwitchNightMode(1);
        }
        else
        {
            EncryptedPlayerPrefs.SetInt("NightMode", 0);
            SwitchNightMode(0);
        }

        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap Night mode", GameController.attributes);
    }

    private void OnHowto()
    {
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap How to play", GameController.attributes);
        MonoSingleton<HowtoMenu>.Instance.ShowMenu(MonoSingleton<MainMenu>.Instance.DelayMenu);
        MonoSingleton<SettingMenu>.Instance.HideMenu(true);
        _currentMenu = GUIController.Menu.HowtoMenu;
    }

    /// <summary>
    /// Shows settings again after the how-to menu's delay and sets _currentMenu to MainMenu.
    /// </summary>
    private void OnCloseHowto()
    {
        MonoSingleton<SettingMenu>.Instance.ShowMenu(MonoSingleton<HowtoMenu>.Instance.DelayMenu);
        MonoSingleton<HowtoMenu>.Instance.HideMenu();
        _currentMenu = GUIController.Menu.MainMenu;
    }

    /// <summary>
    /// Opens About over settings. Neither this nor OnCloseAbout changes _currentMenu.
    /// </summary>
    private void OnAbout()
    {
        MonoSingleton<AboutMenu>.Instance.ShowMenu(MonoSingleton<SettingMenu>.Instance.DelayMenu);
        MonoSingleton<SettingMenu>.Instance.HideMenu(true);
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap About", GameController.attributes);
    }

    private void OnCloseAbout()
    {
        MonoSingleton<SettingMenu>.Instance.ShowMenu(MonoSingleton<AboutMenu>.Instance.DelayMenu);
        MonoSingleton<AboutMenu>.Instance.HideMenu();
    }

    /// <summary>
    /// Uses the same HardModeEnable gate and message as OnHardMode. When open, it takes its delay
    /// from the menu it replaces, and passes true to HideMenu only for the panel that is showing.
    /// For example, from the skins menu it uses SkinMenu's delay, calls MainMenu.HideMenu(false)
    /// and calls SkinMenu.HideMenu(true).
    /// </summary>
    private void OnEarnGold()
    {
        if (SavingData.GetData("HardModeEnable", 0) == 0)
        {
            new MobileNativeMessage(_titleHardModeMessage, _messageHardModeMessage);
        }
        else
        {
            MonoSingleton<EarnGoldMenu>.Instance.ShowMenu(_currentMenu == GUIController.Menu.SkinsMenu ? MonoSingleton<SkinMenu>.Instance.DelayMenu : MonoSingleton<MainMenu>.Instance.DelayMenu);
            _settingsButtonRoot.localPosition = new Vector3(100, 100, 100);
            MonoSingleton<GoldMenu>.Instance.HideMenu(true);
            MonoSingleton<GoldMenu>.Instance.HideAddButton();
            MonoSingleton<MainMenu>.Instance.HideMenu(_currentMenu == GUIController.Menu.MainMenu);
            MonoSingleton<ScoreMenu>.Instance.HideMenu();
            MonoSingleton<SkinMenu>.Instance.HideMenu(_currentMenu == GUIController.Menu.SkinsMenu);
            _currentMenu = GUIController.Menu.EarnGold;
        }
    }

    /// <summary>
    /// Always returns to the main menu, whichever menu opened earn-gold, and restores the settings
    /// button after the settings delay.
    /// </summary>
    private void OnCloseEarnGold()
    {
        if (MonoSingleton<SkinManager>.Instance.CheckNewSkin() || MonoSingleton<GiftController>.Instance.CheckGift() || MonoSingleton<AdsController>.Instance.CheckVideo())
        {
            MonoSingleton<SoundController>.Instance.PlayClip(SoundController.ESound.UiRevard, MonoSingleton<SettingMenu>.Instance.DelayMenu + 0.4f);
        }
        Invoke("AfterCloseSetting", MonoSingleton<SettingMenu>.Instance.DelayMenu);
        MonoSingleton<GoldMenu>.Instance.ShowMenu(MonoSingleton<EarnGoldMenu>.Instance.DelayMenu, true);
        MonoSingleton<GoldMenu>.Instance.ShowAddButton(MonoSingleton<EarnGoldMenu>.Instance.DelayMenu);
        MonoSingleton<MainMenu>.Instance.ShowMenu(MonoSingleton<EarnGoldMenu>.Instance.DelayMenu);
        MonoSingleton<ScoreMenu>.Instance.ShowMenu(MonoSingleton<EarnGoldMenu>.Instance.DelayMenu);
        MonoSingleton<EarnGoldMenu>.Instance.HideMenu();
        _currentMenu = GUIController.Menu.MainMenu;
    }

    /// <summary>
    /// Stores the flag as 1 and hides the first help entry.
    /// </summary>
    private void OnHideHelpRedDot()
    {
        EncryptedPlayerPrefs.SetInt("HelpRedPoint", 1);
        _helpMenu[0].SetActive(false);
    }

    /// <summary>
    /// Opens the remove-row menu at once, stops the row alert and hides the second help entry
    /// before saving the help state.
    /// </summary>
    private void OnRemoveUpRow()
    {
        MonoSingleton<GameMenu>.Instance.StopAlertUpRow();
        MonoSingleton<GameMenu>.Instance.HideRemoveUpRowButton(false);
        MonoSingleton<RemoveUpRowMenu>.Instance.ShowMenu(0);
        _helpMenu[1].SetActive(false);
        EncryptedPlayerPrefs.SetInt("PacmanHelp", 4);
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap_Pokerman", GameController.attributes);
    }

    /// <summary>
    /// UpdateGold(-50) both refreshes the counter and saves the new total before the row is
    /// removed.
    /// </summary>
    private void OnRemoveUpRowForGold()
    {
        UpdateGold(-50);
        MonoSingleton<RemoveUpRowMenu>.Instance.HideMenu();
        MonoSingleton<FieldGenerator>.Instance.RemoveUpRow();
        MonoSingleton<GameMenu>.Instance.StopAlertUpRow();
    }

    /// <summary>
    /// Passes the button's GameObject name to ShowReward, so the name chosen in the scene reaches
    /// the ads controller.
    /// </summary>
    private void OnRemoveUpRowForVideo(tk2dUIItem sender)
    {
        MonoSingleton<AdsController>.Instance.ShowReward(sender.name);
    }

    /// <summary>
    /// Saves 0 or 1 and uses the same number as the volume, matching what Init reads back.
    /// </summary>
    private void OnSwitchSound(tk2dUIToggleButton sender)
    {
        if (sender.IsOn)
        {
            EncryptedPlayerPrefs.SetInt("SoundEnable", 1);
            _audioSource.volume = 1;
        }
        else
        {
            EncryptedPlayerPrefs.SetInt("SoundEnable", 0);
            _audioSource.volume = 0;
        }
    }

    private void OpenPublisherFB()
    {
        Application.OpenURL(MonoSingleton<URLS>.Instance.PUBLISHER_FB);
    }

    private void OpenPublisherTW()
    {
        Application.OpenURL(MonoSingleton<URLS>.Instance.PUBLISHER_TW);
    }

    private void OpenDeveloperFB()
    {
        Application.OpenURL(MonoSingleton<URLS>.Instance.DEVELOPER_FB);
    }

    private void OpenDeveloperTW()
    {
        Application.OpenURL(MonoSingleton<URLS>.Instance.DEVELOPER_TW);
    }

    private void OnRemoveAds()
    {
        SA_Singleton<UAnalytics>.Instance.CustomEvent("Tap remove ads", GameController.attributes);
        IAPController.NoAds();
    }

    private void OnRestorePurchase()
    {
        IAPController.RestoreTransactions();
    }
    #endregion

    #region Reset
    /// <summary>
    /// Ends a round and returns to the main menu. After a tutorial, ResetAfterTutorial does the
    /// score handling once the game menu's delay has passed. After a normal round, a beaten record
    /// is submitted and shown blinking at once. Panels are restored after the same delay.
    /// </summary>
    public void Reset()
    {
        _gameState = GUIController.EGameState.Menu;
        _currentMenu = GUIController.Menu.MainMenu;
        if (_tutorialMode)
        {
            _tutorialMode = false;
            MonoSingleton<ScoreMenu>.Instance.HideMenu();
            Invoke("ResetAfterTutorial", MonoSingleton<GameMenu>.Instance.DelayMenu);
        }
        else
        {
            if (_bestScoreBlink)
            {
                // The record is submitted only once per round, because the flag is cleared right
                // after.
                MonoSingleton<SocialController>.Instance.SubmitScore(_bestScore, _gameMode);
                _counterRecord.SetValueAndBlink(_bestScore);
                _bestScoreBlink = false;
            }
        }
        MonoSingleton<LogoManager>.Instance.SetColor();
        MonoSingleton<MainMenu>.Instance.ShowMenu(MonoSingleton<GameMenu>.Instance.DelayMenu);
        MonoSingleton<GoldMenu>.Instance.ShowAddButton(MonoSingleton<GameMenu>.Instance.DelayMenu);
        MonoSingleton<GameMenu>.Instance.HideMenu();
        MonoSingleton<SettingMenu>.Instance.HideMenu(false);
        Invoke("AfterCloseSetting", MonoSingleton<GameMenu>.Instance.DelayMenu);
    }

    /// <summary>
    /// Called by name through Invoke from Reset, so renaming it breaks that call. Puts the score
    /// counter back at y 8.55, submits any record set during the tutorial, and shows the score
    /// menu.
    /// </summary>
    private void ResetAfterTutorial()
    {
        _counters[0].transform.localPosition = new Vector3(0, 8.55f, 0);
        if (_bestScoreBlink)
        {
            MonoSingleton<SocialController>.Instance.SubmitScore(_bestScore, _gameMode);
            _counterRecord.SetValueAndBlink(_bestScore);
            _bestScoreBlink = false;
        }
        MonoSingleton<ScoreMenu>.Instance.ShowMenu(0);
    }
    #endregion

    /// <summary>
    /// Game is set by OnPlay and OnPlayTutorial, and Menu by Init and Reset; settings opens
    /// differently in each.
    /// </summary>
    public enum EGameState
    {
        Menu,
        Game
    }

    /// <summary>
    /// Tracks which panel is up, so OnEarnGold can pick its delays and which panel to hide.
    /// </summary>
    public enum Menu
    {
        None,
        MainMenu,
        Settings,
        SkinsMenu,
        EarnGold,
        HowtoMenu,
        Game
    }
}
