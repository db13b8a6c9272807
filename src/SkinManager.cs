/*
 * Builds and runs the skin shop. Init reads the skin counts and the selected skin from
 * EncryptedPlayerPrefs, shows the selected skin and lays out a paged grid of skin buttons with
 * page markers. The other methods select skins, switch pages, unlock the next skin and check
 * whether it is affordable. Every per-skin list is read through _skinsOrder, which maps a shop
 * slot to an index into the name, price, color and offset lists. Skins unlock in shop order, so
 * slot _openSkins is the next one for sale and lower slots count as open.
 */
using UnityEngine;
using System.Collections.Generic;
using HeavyDutyInspector;

public class SkinManager : MonoSingleton<SkinManager> {

    [SerializeField]
    private tk2dSprite _skinSmallSprite;
    [SerializeField]
    private tk2dSprite _skinBigSprite;
    [SerializeField]
    private GUICounter _skinCounter;

    [SerializeField]
    private Transform _skinClone;
    [SerializeField]
    private Transform _skinParent;

    [SerializeField]
    private TweenAlphaText _taCaptionNewSkin;

    [Comment("Порядок расположения скинов в магазине", CommentType.Info)]
    [ReorderableList]
    [SerializeField]
    private List<int> _skinsOrder;

    [Comment("Размер ячейки скина", CommentType.Info)]
    [SerializeField]
    private Vector2 _buttonSize;


    [SerializeField]
    [Comment("Названия скинов", CommentType.Info)]

    private List<string> skinNames;

    [SerializeField]
    [Comment("Стоимость скинов", CommentType.Info)]
    private List<int> skinPrices;

    [Comment("Цвет превью скинов в магазине", CommentType.Info)]
    [SerializeField]
    private List<int> skinColor;

    [SerializeField]
    [Comment("Смещение скинов относительно центра тяжести", CommentType.Info)]
    private List<float> _offsetSkins;


    /// <summary>
    /// Holds one scale tween per created skin button, indexed by shop slot. OpenNewSkin also uses
    /// it to reach a button's transform.
    /// </summary>
    private TweenScale[] _tsSkins;

    private int _totalSkins;
    private int _openSkins;
    private int _currentSkin;

    /// <summary>
    /// _pagesInMove is true from a page switch until EndMovePage is called, and skin clicks are
    /// ignored meanwhile.
    /// </summary>
    private bool _pagesInMove;
    private int _startPage;
    private int _currentPage;


    [SerializeField]
    private Transform _currentPageMarker;
    [SerializeField]
    private Transform _pageMarker;
    [SerializeField]
    private float _pageMarkerSize;

    /// <summary>
    /// Local x of the first page marker, set by GeneratePageMrkers and used for every later marker
    /// position.
    /// </summary>
    private float _startMarkerPagePosition;

    private Transform[] _pageMarkers;
    [SerializeField]
    [ComplexHeader("Настройка страниц скинов", Style.Line)]
    [Comment("Количество строк", CommentType.Info)]
    private int _rows = 4;
    [Comment("Количество столбцов", CommentType.Info)]
    [SerializeField]
    private int _columns = 4;
    [Comment("Количество кстраниц", CommentType.Info)]
    [SerializeField]
    private int _pages = 3;
    public int CountPages
    {
        get { return _pages; }
    }
    public int CountRow { get { return _rows; } }

    [SerializeField]

    [Comment("Формат названия скинов \n по умолчанию {0}-1", CommentType.Info)]
    [ComplexHeader("Данные по скинам", Style.Line)]
    private string formatName = "{0}-1";

    public override void Init()
    {
        base.Init();

        _totalSkins = EncryptedPlayerPrefs.GetInt("TotalSkins");
        _openSkins = EncryptedPlayerPrefs.GetInt("OpenSkins");
        _currentSkin = EncryptedPlayerPrefs.GetInt("CurrentSkin");

        // The colored sprite name is the first two characters of the formatted name, a dash and
        // the color number; name "ab" with color 3 gives "ab-3". The small preview sits at three
        // quarters of the skin's offset.
        _skinSmallSprite.SetSprite(string.Format("{0}-{1}", GetSpriteName(_currentSkin).Substring(0, 2), skinColor[_skinsOrder[_currentSkin]]));
        _skinSmallSprite.transform.localPosition = new Vector3(0, getSkinOffset(_currentSkin) * .75f, 0);

        _skinCounter.SetText(_openSkins, _totalSkins);

        // GenerateListSkins runs before the markers are made, and GeneratePageMrkers must run
        // before SetPagesPosition, which reads _startMarkerPagePosition.
        GenerateListSkins();

        if (_pages > 1)
        {
            GeneratePageMrkers();
            SetPagesPosition();
        }
        else
        {
            // With a single page there is nothing to indicate, so the current-page marker is
            // removed.
            Destroy(_currentPageMarker.gameObject);
        }

        // The template marker only served as the source for Instantiate, so it is removed in both
        // branches.
        Destroy(_pageMarker.gameObject);
    }

    public void SetPagesPosition()
    {
        // Finds the page holding the current skin. With 4 rows and 4 columns, skin 20 is on page
        // 20 / 16 = 1, so the grid shifts left by one world width from its base x of -3.55.
        _startPage = _currentSkin / (_columns * _rows);
        _skinParent.localPosition = new Vector3(-3.55f + (-(_startPage * MainCamera.Instance.WorldSize.x)), 6.15f, 0);
        _currentPage = _startPage;

        _currentPageMarker.localPosition = new Vector3(_startMarkerPagePosition + _pageMarkerSize * _startPage, -7.5f, 0);
    }

    void GenerateListSkins()
    {
        _tsSkins = new TweenScale[_totalSkins];

        // This is twice the world x of the viewport's right edge, which is the full view width
        // when the camera is centered on x 0. Each page is placed one such width further right.
        float width = (Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.nearClipPlane)) * 2).x;

        Vector2 position;
        int counter;
        // Each line of buttons starts its tween 0.05 s before the line above it. With 4 rows and 4
        // lines the delays are 0.4, 0.35, 0.3 and 0.25, and they restart at 0.4 on each page.
        float delay = _rows * .1f;
        float delayGlobal = 0;
        for (int page = 0; page < _pages; page++)
        {
            for (int column = 0; column < _columns; column++)
            {
                for (int row = 0; row < _rows; row++)
                {
                    // Each line holds _rows skins, so the index is column * _rows + row. Note that
                    // "row" here is the horizontal step and "column" the vertical one.
                    counter = column * _rows + row + page * (_columns * _rows);
                    // Stops at the first slot past the last skin, so a partly filled final page
                    // simply ends early.
                    if (counter == _totalSkins)
                    {
                        return;
                    }
                    // x steps by the button width within a line and by a page width per page, and
                    // y drops by one button height per line.
                    position = new Vector2(width * page + _buttonSize.x * row, -_buttonSize.y * column);

                    var skin = Instantiate(_skinClone);
                    // The slot number is stored as the object name and parsed back by
                    // SelectSkinFromButton.
                    skin.name = counter.ToString();
                    skin.parent = _skinParent;
                    skin.localPosition = new Vector3(position.x, position.y, -1);

                    // Only open slots get a colored sprite, an offset and a click handler. Locked
                    // slots show the "locked" sprite and do not respond to clicks.
                    if (counter < _openSkins)
                    {
                        skin.GetChild(0).GetComponent<tk2dSprite>().SetSprite(string.Format("{0}-{1}", GetSpriteName(counter).Substring(0, 2), skinColor[_skinsOrder[counter]]));
                        skin.GetComponent<ButtonBlink>().OnClickButton += SelectSkinFromButton;
                        skin.GetChild(0).localPosition = new Vector3(0, getSkinOffset(counter), 0);
                    }
                    else
                    {
                        skin.GetChild(0).GetComponent<tk2dSprite>().SetSprite("locked");
                    }
                    // Slot 0 and open slots show no price: the text is cleared and child 2, shown
                    // beside the price, is hidden.
                    if (counter > 0 && counter >= _openSkins)
                    {
                        skin.GetChild(1).GetComponent<tk2dTextMesh>().text = skinPrices[_skinsOrder[counter]].ToString();
                        // Prices of 1000 or more move the price text and child 2 to fixed
                        // positions to make room for the wider number.
                        if (skinPrices[_skinsOrder[counter]] >= 1000)
                        {
                            skin.GetChild(1).localPosition = new Vector3(0.03f, -1.3f, -0.1f);
                            skin.GetChild(2).localPosition = new Vector3(-0.78f, -1.3f, -0.1f);
                        }
                    }
                    else
                    {
                        skin.GetChild(1).GetComponent<tk2dTextMesh>().text = string.Empty;
                        skin.GetChild(2).gameObject.SetActive(false);
                    }
                    _tsSkins[counter] = skin.GetComponent<TweenScale>();
                    _tsSkins[counter].delay = delay - delayGlobal;
                }
                delayGlobal += .05f;
            }
            delayGlobal = 0;
        }
    }

    public string GetSpriteName(int number)
    {
        return string.Format(formatName, skinNames[_skinsOrder[number]]);
    }

    public void ShowSkinButtons()
    {
        // With one page Init destroyed the current-page marker that SetPagesPosition moves.
        if (_pages > 1)
        {
            SetPagesPosition();
        }
        // Each button's delay becomes its distance from rows * 0.05. With 4 rows, a line-0 delay
        // of 0.4 becomes 0.2 on show, 0 on the following hide and 0.2 again on the next show.
        float delay = _rows * .05f;
        for (int i = 0, length = _tsSkins.Length; i < length; i++)
        {
            _tsSkins[i].delay = Mathf.Abs(_tsSkins[i].delay - delay);
            _tsSkins[i].PlayForward();
        }
    }

    public void HideSkinButtons()
    {
        // Uses the same adjustment as ShowSkinButtons, so every show or hide changes the stored
        // delays again.
        float delay = _rows * .05f;
        for (int i = 0, length = _tsSkins.Length; i < length; i++)
        {
            _tsSkins[i].delay = Mathf.Abs(_tsSkins[i].delay - delay);
            _tsSkins[i].PlayReverse();
        }
    }

    public void SelectSkinFromButton(ButtonBlink sender)
    {
        // Clicks that arrive while the page is sliding are dropped.
        if (_pagesInMove)
        {
            return;
        }
        SelectSkin(int.Parse(sender.name));
    }

    public void SelectSkin(int number)
    {
        _currentSkin = number;

        // The choice is saved before the preview changes and before GUIController closes the skins
        // screen.
        EncryptedPlayerPrefs.SetInt("CurrentSkin", _currentSkin);

        _skinSmallSprite.SetSprite(string.Format("{0}-{1}", GetSpriteName(_currentSkin).Substring(0, 2), skinColor[_skinsOrder[_currentSkin]]));
        _skinSmallSprite.transform.localPosition = new Vector3(0, getSkinOffset(_currentSkin) * .75f, 0);

        GUIController.Instance.OnCloseSkins();
    }


    void GeneratePageMrkers()
    {
        _pageMarkers = new Transform[_pages];

        // Centers the row of markers on x 0. With 3 pages and a marker size of 1, the start is
        // -(1.5 - 0.5) = -1, giving markers at -1, 0 and 1.
        _startMarkerPagePosition = -(_pages * _pageMarkerSize / 2 - _pageMarkerSize * .5f);
        // The current marker sits at z -1.5, in front of the plain markers at z -1.
        _currentPageMarker.localPosition = new Vector3(_startMarkerPagePosition, -7.5f, -1.5f);

        for (int i = 0; i < _pages; i++)
        {
            Transform marker = Instantiate(_pageMarker);
            marker.parent = transform;
            marker.localPosition = new Vector3(_startMarkerPagePosition + _pageMarkerSize * i, -7.5f, -1);

            _pageMarkers[i] = marker;

            // Each marker's scale tween joins SkinMenu's tween list, so it shows and hides with
            // that menu. SkinMenu must already hold at least two elements for this call.
            SkinMenu.Instance.AddTweenerElement(marker.GetComponent<TweenScale2dtk>());
        }
    }

    public void SwitchPage(int direction)
    {
        int prev = _currentPage;

        // A move past the first or last page is clamped back and returns before any tween starts,
        // so it does nothing.
        _currentPage += direction;
        if (_currentPage < 0)
        {
            _currentPage = 0;
            return;
        }
        if (_currentPage >= _pages)
        {
            _currentPage = _pages - 1;
            return;
        }
        _pagesInMove = true;

        TweenPosition tween = _skinParent.GetComponent<TweenPosition>();
        // The slide runs from the page left to the page reached, using SetPagesPosition's x
        // formula, and restarts from its beginning.
        tween.from.x = -3.55f + (-(prev * MainCamera.Instance.WorldSize.x));
        tween.to.x = -3.55f + (-(_currentPage * MainCamera.Instance.WorldSize.x));

        tween.ResetToBeginning();
        tween.PlayForward();

        SwitchPageMarker(prev, _currentPage);
    }

    public void EndMovePage()
    {
        _pagesInMove = false;
    }

    void SwitchPageMarker(float from, float to)
    {
        TweenPosition tween = _currentPageMarker.GetComponent<TweenPosition>();
        // A page's marker x is the start position plus the page number times the marker spacing.
        tween.from.x = _startMarkerPagePosition + (from * _pageMarkerSize);
        tween.to.x = _startMarkerPagePosition + (to * _pageMarkerSize);

        tween.ResetToBeginning();
        tween.PlayForward();
    }

    public bool CheckNewSkinAfterGameOver()
    {
        if (CheckNewSkin())
        {
            // The reward sound plays 0.4 s after the game menu's own delay.
            SoundController.Instance.PlayClip(SoundController.ESound.UiRevard, GameMenu.Instance.DelayMenu + 0.4f);
            return true;
        }
        return false;
    }

    void ChekNewSkinAfterOpenSkin()
    {
        if (CheckNewSkin())
        {
            // When the next skin is affordable, CheckNewSkin has already set the big sprite. This
            // then shows child 1 of its parent, plays the parent's scale tween and the mini
            // button. Otherwise only the big Play button plays.
            _skinBigSprite.transform.parent.GetChild(1).gameObject.SetActive(true);
            TweenScale tween = _skinBigSprite.transform.parent.GetComponent<TweenScale>();
            tween.PlayForward();
            GUIController.Instance.MiniButton.GetComponent<TweenScale2dtk>().PlayForward();
        }
        else
        {
            GUIController.Instance.BigButtonPlay.GetComponent<TweenScale2dtk>().PlayForward();
        }
        counterShowNewSkin = AdsController.Instance.CounterVideo;
    }

    /// <summary>
    /// Set to 1 during CheckNewSkinAfterAddGold's check, to 0 when CheckNewSkin finds the next skin
    /// too costly, and otherwise to AdsController's CounterVideo.
    /// </summary>
    int counterShowNewSkin;
    public bool CheckNewSkinAfterAddGold()
    {
        counterShowNewSkin = 1;
        bool res = CheckNewSkin();
        counterShowNewSkin = AdsController.Instance.CounterVideo;
        return res;
    }

    public bool AllSkinsOpen()
    {
        // CheckNewSkin tests this before indexing _skinsOrder at _openSkins, an index that is out
        // of range once every skin is open.
        return _openSkins == _totalSkins;
    }

    public bool CheckNewSkin()
    {
        if (AllSkinsOpen())
        {
            return false;
        }
        // The only candidate is the skin at slot _openSkins. Gold at or above its price switches
        // the big button to NewSkin and previews that skin in color.
        if (EncryptedPlayerPrefs.GetInt("Gold") >= getPriceSkin())
        {
            GUIController.Instance.ShowBigButton(GUIController.TypeBigButton.NewSkin);

            _skinBigSprite.SetSprite(string.Format("{0}-{1}", GetSpriteName(_openSkins).Substring(0, 2), skinColor[_skinsOrder[_openSkins]]));
            _skinBigSprite.transform.localPosition = new Vector3(0, getSkinOffset(_openSkins), 0);
            _skinBigSprite.transform.parent.GetChild(1).gameObject.SetActive(true);

            // While a new skin is offered, the small preview shows the current skin's uncolored
            // sprite; SetShopColorSkin restores the colored one.
            SetShopGreySkin();
            return true;
        }
        // When the skin is not affordable, the counter resets and the big button goes back to
        // Play.
        counterShowNewSkin = 0;
        GUIController.Instance.ShowBigButton(GUIController.TypeBigButton.Play);
        return false;
    }

    public void SetShopGreySkin()
    {
        _skinSmallSprite.SetSprite(GetSpriteName(_currentSkin));
    }

    public void SetShopColorSkin()
    {
        _skinSmallSprite.SetSprite(string.Format("{0}-{1}", GetSpriteName(_currentSkin).Substring(0, 2), skinColor[_skinsOrder[_currentSkin]]));
    }

    public int getPriceSkin()
    {
        // Returns the price of the next locked skin, so _openSkins must be below the length of
        // _skinsOrder.
        return skinPrices[_skinsOrder[_openSkins]];
    }

    public void OpenNewSkin()
    {
        if (EncryptedPlayerPrefs.GetInt("Gold") >= getPriceSkin())
        {
            // Charges the price of slot _openSkins, read again here before that index moves.
            GUIController.Instance.UpdateGold(-getPriceSkin());

            _currentSkin = _openSkins;
            _openSkins++;

            // The event number is the count after unlocking, so buying slot 2 logs "Unlock Skin
            // 3".
            UAnalytics.Instance.CustomEvent(string.Format("Unlock Skin {0}", _openSkins), GameController.attributes);
            EncryptedPlayerPrefs.SetInt("OpenSkins", _openSkins);
            EncryptedPlayerPrefs.SetInt("CurrentSkin", _currentSkin);

            // The big sprite gets the full uncolored name, while the small preview gets the
            // colored one at three quarters of the offset.
            _skinBigSprite.SetSprite(GetSpriteName(_currentSkin));
            _skinSmallSprite.SetSprite(string.Format("{0}-{1}", GetSpriteName(_currentSkin).Substring(0, 2), skinColor[_skinsOrder[_currentSkin]]));
            _skinSmallSprite.transform.localPosition = new Vector3(0, getSkinOffset(_currentSkin) * .75f, 0);

            _skinCounter.SetText(_openSkins, _totalSkins);
            // The gold was spent before the index moved; the counter now shows the next skin's price.
            GUIController.Instance.UpdateGold(0);

            // Turns the bought slot's button into an open one, the same way GenerateListSkins
            // builds open slots: click handler, colored sprite and offset, and no price.
            Transform skin = _tsSkins[_currentSkin].transform;
            skin.GetComponent<ButtonBlink>().OnClickButton += SelectSkinFromButton;
            skin.GetChild(0).GetComponent<tk2dSprite>().SetSprite(string.Format("{0}-{1}", GetSpriteName(_currentSkin).Substring(0, 2), skinColor[_skinsOrder[_currentSkin]]));
            skin.GetChild(0).localPosition = new Vector3(0, getSkinOffset(_currentSkin), 0);


            skin.GetChild(1).GetComponent<tk2dTextMesh>().text = string.Empty;
            skin.GetChild(2).gameObject.SetActive(false);

            HideCaptionNewSkin();

            _skinBigSprite.transform.parent.GetChild(1).gameObject.SetActive(false);

            Stars.Instance.Tween(new Vector3(0f, -7f, 0f));

            // Moves the grid and the marker to the bought skin's page, using the same steps as
            // SetPagesPosition.
            if (_pages > 1)
            {
                _startPage = _currentSkin / (_columns * _rows);
                _skinParent.localPosition = new Vector3(-3.55f + (-(_startPage * MainCamera.Instance.WorldSize.x)), 6.15f, 0);
                _currentPage = _startPage;

                _currentPageMarker.localPosition = new Vector3(_startMarkerPagePosition + _pageMarkerSize * _startPage, -7.5f, 0);
            }
        }
    }

    void ShowPlayButton()
    {
        GUIController.Instance.ShowBigButton(GUIController.TypeBigButton.Play);
        GUIController.Instance.BigButtonPlay.GetComponent<TweenScale2dtk>().PlayForward();
        // Resets the counter to the ads CounterVideo value, as the other button paths do.
        counterShowNewSkin = AdsController.Instance.CounterVideo;
    }

    public float getSkinOffset(int number)
    {
        // Returns the per-skin vertical offset. Buttons use it as is, while the small preview uses
        // 0.75 of it.
        return _offsetSkins[_skinsOrder[number]];
    }

    public void HideCaptionNewSkin()
    {
        _taCaptionNewSkin.PlayReverse();
        _taCaptionNewSkin.GetComponent<Blink>().StopBlink();
        // Invoke looks up AfterHideCaptionNewSkin by name, so it must keep that name. The caption
        // is deactivated once a fade of that duration has had time to run.
        Invoke("AfterHideCaptionNewSkin", _taCaptionNewSkin.duration);
    }

    void AfterHideCaptionNewSkin()
    {
        _taCaptionNewSkin.gameObject.SetActive(false);
    }
}
