/*
 * Runs the board of a grid game. StartGame reads the saved settings, and GenerateField drops
 * pooled elements into the first three rows. A tap goes through ClickOnElement to CheckElements,
 * which resolves the 3x3 neighbourhood around the tapped cell. Survivors then fall toward row 0 in
 * UpdateFieldAfterClick, CheckFreeSpace chooses between a refill and game over, and AddNewElements
 * gives each column one new element. The static play flag lets only one move run at a time, and
 * each element's "row:column" Name must match its index in fieldElements, because every tap parses
 * the name back into indices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EZ_Pooling;
using HeavyDutyInspector;
using UnityEngine;

/// <summary>
/// Главный класс игры Скинбол
/// </summary>
public class FieldGenerator : MonoSingleton<FieldGenerator>
{
    #region Public&Private fields
    /// <summary>
    /// Возможность играть (игровые элементы активны)
    /// </summary>
    public static bool play;
    
    /// <summary>
    /// Устанавливает, может ли игра запускать/прерывать туториал
    /// </summary>
    [SerializeField]
    private bool _tutorialMode;
    
    /// <summary>
    /// Устанавливает, идет ли в данный момент туториал
    /// </summary>
    private bool _tutorialInThisGame;

    /// <summary>
    /// Клон игрового элемента, который будет создаватся на игровом поле
    /// </summary>
    [SerializeField]
    private Transform _fieldElementClone;

    /// <summary>
    /// The highlight frame shown over a tapped element. Init caches its sprite, scale tween and
    /// blink components once, and CheckElements reuses them on every tap.
    /// </summary>
    [SerializeField]
    private Transform _frame;
    private tk2dSlicedSprite _frameSprite;
    private TweenScaleSliced2dtk _tsFrame;
    private Blink _frameBlink;

    /// <summary>
    /// Текущий режим игры/Легкий или сложный
    /// </summary>
    private int _gameMode;
    
    /// <summary>
    /// Текущий скин
    /// </summary>
    private int _currentSkin;

    /// <summary>
    /// Indexed by _gameMode, so it needs an entry for each mode value that can be stored. The value
    /// is the y at which new elements appear, above the top row.
    /// </summary>
    [Comment("Две позиции появления новых элементов:\nлёгкий режим = 10.17\nсложный режим = 8.16")]
    [SerializeField]
    private float[] _spawnPositionGameMode;

    /// <summary>
    /// Row 0 sits at y = 0 and rows grow upward by _sizeElement, so row _row - 1 is the top row
    /// that CheckUpRow and CheckFreeSpace test. StartGame overwrites _row with 5 or 4.
    /// </summary>
    [ComplexHeader("Параметры игрового поля", Style.Line, Alignment.Center, ColorEnum.White, ColorEnum.White)]
    [Comment("Количество строк")]
    [SerializeField]
    private int _row = 5;
    
    [SerializeField]
    [Comment("Количество столбцов")]
    private int _column = 4;

    [Comment("Размер клетки")]
    [SerializeField]
    private float _sizeElement = 1;

    /// <summary>
    /// Used for spawn scale-ins, for the hide animations and as the pause after a column shift
    /// before refilling.
    /// </summary>
    [Comment("Время проигрывания твинеров")]
    [SerializeField]
    private float tweenerDuration = 0.3f;
    
    [Comment("Время отсрочки старта твинеров")]
    [SerializeField]
    private float tweenerDelay = 0.3f;

    /// <summary>
    /// Название спрайта, установленного по умолчанию, на элемент игрового поля
    /// </summary>
    private string _elementSpriteName = "01";
    
    /// <summary>
    /// Стартовое состояние элемнта (серый/желтый, будет зависеть от текущего скина)
    /// </summary>
    private FieldElement.EState _startingState = FieldElement.EState.Grey; 

    /// <summary>
    /// Устанавливает стартовое состояние элемнта (серый/желтый) при его инициализации
    /// </summary>
    public FieldElement.EState StartingState
    {
        set { _startingState = value; }
    }

    /// <summary>
    /// Массив игровых элементов
    /// </summary>
    public FieldElement[,] fieldElements;

    /// <summary>
    /// CheckElements waits _timeAfterShowFrame in two parts, 20% before the neighbour scan and 80%
    /// after it. With 0.65 that is 0.13 s and then 0.52 s.
    /// </summary>
    [ComplexHeader("Тайминги механики удаления элементов", Style.Line, Alignment.Center, ColorEnum.Red, ColorEnum.White)]
    [Comment("После клика уменьшаем элемент, перед увеличением рамки")]
    [SerializeField]
    private float _timeAfterClick = 0.2f;
    [Comment("После увеличения рамки")]
    [SerializeField]
    private float _timeAfterShowFrame = 0.65f;
    [Comment("После уменьшения рамки перед сменой цвета (если совпало по цвету)")]
    [SerializeField]
    private float _timeBeforeChangeColor = 0.19f;
    [Comment("После уменьшения рамки (если не совпало по цвету)")]
    [SerializeField]
    private float _timeBeforeHideFrame = 0.5f;

    /// <summary>
    /// Set once the top-row removal has started and cleared only in Reset, so RemoveUpRow works at
    /// most once per game.
    /// </summary>
    private bool _removeUpRow;
    /// <summary>
    /// Mirrors the saved "PacmanHelp" count. CheckUpRow shows the help menu when it equals 3 and
    /// then stores 4. GameOver raises it only while it is below 4.
    /// </summary>
    private int pacmanCounter;

    /// <summary>
    /// Нужно ли показать подсказку Красная точка
    /// </summary>
    private bool _redDot;

    /// <summary>
    /// Последний список элементов, у которых был взаимный цвет
    /// </summary>
    private List<FieldElement> _matchElements;
    
    /// <summary>
    /// Список элементов, которые не удаляются перед игрой, они заменяются на новые и отключаются по концу надписи game over
    /// </summary>
    private FieldElement[] _gameoverElements;
    
    #endregion
    
    #region MonoSingleton
    
    /// <summary>
    /// Инициализация
    /// </summary>
    public override void Init()
    {
        base.Init();

        // Fills the pool with 5x4 elements, the largest field the game builds. The elements go
        // back to the pool at once, so later spawns reuse them.
        for (int row = 0; row < 5; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                // Each spawned element is returned to the pool at once, so 20 instances are ready
                // before the first game. SpawnElement reads _spawnPositionGameMode[_gameMode] here
                // with _gameMode still at its default.
                FieldElement fieldElement = SpawnElement(row, column);
                EZ_PoolManager.Despawn(fieldElement.CachedTransform);
            }
        }
        _frameSprite = _frame.GetComponent<tk2dSlicedSprite>();
        _tsFrame = _frame.GetComponent<TweenScaleSliced2dtk>();
        _frameBlink = _frame.GetComponent<Blink>();
        
        _matchElements = new List<FieldElement>();
        // One slot per column for the blinking element placed above a full column, so _column must
        // not exceed 4.
        _gameoverElements = new FieldElement[4];
    }
    
    #endregion
    
    #region Property
    
    /// <summary>
    /// Текущий режим игры активированы или нет подсказки Заве и Зева
    /// </summary>
    public bool CurrentTutorialMode
    {
        // StartGame copies this into _tutorialInThisGame. CheckUpRow and GameOver's counter update
        // read the copy, while CheckElements, AddNewElements and GameOver's TutorialOff check read
        // this live value.
        get { return _tutorialMode; }
        set { _tutorialMode = value; }
    }
    
    #endregion
    
    #region Генерация игрового поля

    /// <summary>
    /// Запускает генерацию нового игрового поля
    /// </summary>
    public void StartGame()
    {
        // Settings are reloaded on every start. The skin's sprite name must be at least two
        // characters long for Substring(0, 2); its first two characters become the prefix of every
        // element sprite name.
        pacmanCounter = EncryptedPlayerPrefs.GetInt("PacmanHelp");
        _gameMode = EncryptedPlayerPrefs.GetInt("GameMode");
        _currentSkin = EncryptedPlayerPrefs.GetInt("CurrentSkin");
        _elementSpriteName = SkinManager.Instance.GetSpriteName(_currentSkin).Substring(0, 2);
        _tutorialInThisGame = CurrentTutorialMode;

        // The tutorial always uses skin 0 and mode 0 (5 rows), whatever the saved prefs hold, and
        // moves both menus to fixed heights.
        if (CurrentTutorialMode)
        {
            TutorialMode.Instance.TutorialStep();
            _currentSkin = 0;
            _elementSpriteName = SkinManager.Instance.GetSpriteName(_currentSkin).Substring(0, 2);
            _gameMode = 0;
            GameMenu.Instance.UpdatePositionElements(4.95f);
            RemoveUpRowMenu.Instance.UpdatePositionElements(2.94f);
        }

        // Any mode value other than 0 gives the 4-row field.
        if (_gameMode == 0)
        {
            _row = 5;
        }
        else
        {
            _row = 4;
        }
        // The field fills over time, and play stays false until the coroutine ends.
        StartCoroutine(GenerateField());
    }
    
    /// <summary>
    /// Генерация игрового поля
    /// </summary>
    private IEnumerator GenerateField()
    {
        // With 5 rows and 4 columns, 20 cells each wait 0.1 s, so with the 0.3 s lead and the
        // final tweenerDuration about 2.6 s pass before play becomes true.
        yield return new WaitForSeconds(0.3f);
        // A new array is made each game, sized by the _row just chosen.
        fieldElements = new FieldElement[_row, _column];
        for (int row = 0; row < _row; row++)
        {
            for (int column = 0; column < _column; column++)
            {
                yield return new WaitForSeconds(0.1f);
                fieldElements[row, column] = null;
                FieldElement fieldElement = SpawnElement(row, column);
                // Only rows 0 to 2 start filled. The other cells get an element that goes straight
                // back to the pool, which keeps the per-cell delay and the animation order
                // uniform.
                if (row <= 2)
                {
                    if (column == 0)
                    {
                        SoundController.Instance.PlayClip(1);
                    }
                    fieldElements[row, column] = fieldElement;
                    fieldElements[row, column].PlayTweenScale(Vector3.zero, Vector3.one, tweenerDuration);
                    // The element slides from the spawn height down to its own cell after its
                    // scale-in has finished.
                    fieldElement.PlayTweePosition(
                        new Vector3(column * _sizeElement,
                            _spawnPositionGameMode[_gameMode], 0f),
                        new Vector3(column * _sizeElement,
                            row * _sizeElement, 0), 0.3f, fieldElement.TweenScale.duration);
                    fieldElement.Twist(0.3f + fieldElement.TweenScale.duration, column + 2);
                }
                else
                {
                    EZ_PoolManager.Despawn(fieldElement.CachedTransform);
                }
            }
        }

        // Waits out the last scale tween before taps are allowed.
        yield return new WaitForSeconds(tweenerDuration);
        play = true;
    }
    
    /// <summary>
    /// Спавн префаба игрового элемента
    /// </summary>
    private FieldElement SpawnElement(int row, int column)
    {
        // New elements start at the spawn height above their column; the position tween moves them
        // into the field.
        Transform t = EZ_PoolManager.Spawn(_fieldElementClone, Vector3.zero, Quaternion.identity);
        t.localPosition = new Vector3(column * _sizeElement, _spawnPositionGameMode[_gameMode], 0f);
        FieldElement fieldElement = t.GetComponent<FieldElement>();
        // Bound on every spawn, once: with the blinking elements and those still fading out, more
        // elements can be live than the pool was filled with, and it then makes new instances.
        t.GetComponent<tk2dUIItem>().OnClickUIItem -= ClickOnElement;
        t.GetComponent<tk2dUIItem>().OnClickUIItem += ClickOnElement;
        // ClickOnElement parses this "row:column" text to find the cell, and UpdateFieldAfterClick
        // rewrites it on every move.
        fieldElement.Name = string.Format("{0}:{1}", row, column);
        // Changing StartingState affects only elements spawned afterwards.
        fieldElement.State = _startingState;
        fieldElement.CachedTransform = t;
        fieldElement.Sprite = t.GetChild(0).GetComponent<tk2dSprite>();
        // Sprite names follow "prefix-state". CheckElements and SetSpriteOnElement use the same
        // pattern, so the sprite collection needs an entry for each state value.
        fieldElement.Sprite.SetSprite(string.Format("{0}-{1}", _elementSpriteName, (int)_startingState));
        // The sprite child is offset vertically per skin, while the root keeps the grid position.
        fieldElement.Sprite.transform.localPosition = new Vector3(0, SkinManager.Instance.getSkinOffset(_currentSkin), 0);
        fieldElement.TweenPosition = t.GetComponent<TweenPosition>();
        fieldElement.TweenScale = t.GetComponent<TweenScale>();
        fieldElement.TweenScaletk2d = t.GetChild(0).GetComponent<TweenScale2dtk>();
        fieldElement.Blink = t.GetChild(0).GetComponent<Blink>();
        
        return fieldElement;
    }
    
    #endregion

    #region Main mechanic

    /// <summary>
    /// Событие клика по игровому элементу
    /// </summary>
    private void ClickOnElement(tk2dUIItem element)
    {
        // Clearing play at once blocks any further tap until the move chain sets it back.
        if(!play) return;
        play = false;
        if (CurrentTutorialMode)
        {
            TutorialMode.Instance.NextTutorialStep();
        }
        FieldElement fieldElement = element.transform.GetComponent<FieldElement>();
        // Uses the Name, not the world position, so the indices stay correct while elements are
        // still tweening.
        string[] rowColumn = fieldElement.Name.Split(':');
        StartCoroutine(CheckElements(int.Parse(rowColumn[0]), int.Parse(rowColumn[1])));
    }
    
    /// <summary>
    /// Запускает визуализацию действия
    /// </summary>
    public IEnumerator CheckElements(int row, int column)
    {
        SoundController.Instance.PlayClip(12);
        // Each tap hides the top-row button and alert while the button is still unused; CheckUpRow
        // brings them back after the move if the top row is occupied.
        if (!_removeUpRow)
        {
            GameMenu.Instance.HideRemoveUpRowButton(true);
            GameMenu.Instance.StopAlertUpRow();
        }
        FieldElement tmpFieldElement = fieldElements[row, column];
        // A short press-down squash for _timeAfterClick seconds.
        tmpFieldElement.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        yield return new WaitForSeconds(_timeAfterClick);
        tmpFieldElement.transform.localScale = new Vector3(1f, 1f, 1f);
        // The frame takes the tapped element's cell and is shifted 0.1 on z.
        _frame.localPosition = tmpFieldElement.CachedTransform.localPosition;
        _frame.Translate(new Vector3(0f, 0f, 0.1f));
        // The colour palette is indexed by the state value minus one, so the tapped state's value
        // must be at least 1.
        _frameSprite.color = GUIColorize.Instance.elements[(int)tmpFieldElement.State - 1];
        _tsFrame.PlayForward();
        // The frame's grow tween runs for 20% of _timeAfterShowFrame before the neighbours react.
        yield return new WaitForSeconds((_timeAfterShowFrame * 0.2f));
        int counter = 0;
        _matchElements.Clear();
        // Scans the 3x3 block centred on the tap, clipped to the field. A tap at (0,0) visits only
        // (0,0), (0,1), (1,0) and (1,1).
        for (int tmpRow = row - 1; tmpRow < row + 2; tmpRow++)
        {
            for (int tmpColumn = column - 1; tmpColumn < column + 2; tmpColumn++)
            {
                // Empty cells are skipped, and the centre cell is never removed here, whatever its
                // state.
                if (tmpRow >= 0 && tmpRow < _row && tmpColumn >= 0 && tmpColumn < _column)
                {
                    // Tmp element
                    if (tmpRow == row && tmpColumn == column)
                    {
                        // A Red centre shrinks away over the frame's duration, while any other
                        // centre swaps to a "-c" sprite tinted with its state colour. In both
                        // cases SetSpriteOnElement restores the normal sprite after
                        // _timeAfterShowFrame.
                        if (fieldElements[row, column].State == FieldElement.EState.Red)
                        {
                            fieldElements[tmpRow, tmpColumn].Sprite.SetSprite(string.Format("{0}-7", _elementSpriteName));
                            fieldElements[tmpRow, tmpColumn].PlayTweenScale(Vector3.one, Vector3.zero, _tsFrame.duration, _timeAfterShowFrame * 0.8f);
                        }
                        else
                        {
                            fieldElements[tmpRow, tmpColumn].Sprite.SetSprite(string.Format("{0}-c", _elementSpriteName));
                            fieldElements[tmpRow, tmpColumn].Sprite.color = GUIColorize.Instance.elements[(int)fieldElements[tmpRow, tmpColumn].State - 1];
                        }
                        StartCoroutine(SetSpriteOnElement(_timeAfterShowFrame, fieldElements[tmpRow, tmpColumn].Sprite, 
                            (int)fieldElements[tmpRow, tmpColumn].State));
                    }
                    // Check other element
                    else if (fieldElements[tmpRow, tmpColumn] != null)
                    {
                        // A neighbour is taken if its state equals the centre's, or if the centre
                        // is Red, in which case every non-empty neighbour is taken.
                        if (fieldElements[tmpRow, tmpColumn].State == fieldElements[row, column].State
                            || fieldElements[row, column].State == FieldElement.EState.Red)
                        {
                            if (fieldElements[row, column].State == FieldElement.EState.Red)
                            {
                                fieldElements[tmpRow, tmpColumn].Sprite.SetSprite(
                                    string.Format("{0}-7", _elementSpriteName));
                                fieldElements[tmpRow, tmpColumn].PlayTweenScale(Vector3.one, 
                                    Vector3.zero, _tsFrame.duration, _timeAfterShowFrame * 0.8f);
                            }
                            else
                            {
                                fieldElements[tmpRow, tmpColumn].Sprite.SetSprite(
                                    string.Format("{0}-c", _elementSpriteName));
                                fieldElements[tmpRow, tmpColumn].Sprite.color = 
                                    GUIColorize.Instance.elements[(int)fieldElements[tmpRow, tmpColumn].State - 1];
                                // Same-state neighbours slide from their own cell into the tapped
                                // cell, starting after 80% of _timeAfterShowFrame.
                                fieldElements[tmpRow, tmpColumn].PlayTweePosition(
                                    new Vector3(tmpColumn * _sizeElement, tmpRow * _sizeElement, 0.1f), 
                                    new Vector3(column * _sizeElement, row * _sizeElement, 0.1f), _tsFrame.duration, _timeAfterShowFrame * 0.8f);
                                StartCoroutine(SetSpriteOnElement(_timeAfterShowFrame * 0.8f, fieldElements[tmpRow, tmpColumn].Sprite, 
                                    (int)fieldElements[tmpRow, tmpColumn].State));
                            }
                            // The cell is emptied now, while the transform is only returned to the
                            // pool after its tween plus a 0.1 s margin.
                            fieldElements[tmpRow, tmpColumn].Clear();
                            StartCoroutine(DespawnElement(fieldElements[tmpRow, tmpColumn].TweenPosition.duration + _timeAfterShowFrame * 0.8f,
                                fieldElements[tmpRow, tmpColumn].CachedTransform));
                            fieldElements[tmpRow, tmpColumn] = null;
                            counter++;
                        }
                    }
                }
            }
        }
        // Waits the remaining 80% of _timeAfterShowFrame so the neighbour animations can finish
        // before the result is applied.
        yield return new WaitForSeconds(_timeAfterShowFrame * 0.8f);
        // counter counts only removed neighbours. With none, the move fails and the board stays
        // unchanged.
        if (counter > 0)
        {
            if (fieldElements[row, column].State == FieldElement.EState.Red)
            {
                SoundController.Instance.PlayClip(11);
                // For a Red centre, the frame is moved to (1000,1000,1000) before its reverse
                // tween.
                _frame.localPosition = new Vector3(1000, 1000, 1000);
                _tsFrame.PlayReverse();
            }
            else
            {
                SoundController.Instance.PlayClip(7);
                _tsFrame.PlayReverse();
            }
            // A Red centre that took neighbours is removed itself. Any other centre moves to the
            // next enum state, and the sprite name is rebuilt from the new value.
            yield return new WaitForSeconds(_timeBeforeChangeColor);
            if (fieldElements[row, column].State == FieldElement.EState.Red)
            {
                fieldElements[row, column].Clear();
                StartCoroutine(DespawnElement(fieldElements[row, column].TweenPosition.duration, 
                    fieldElements[row, column].CachedTransform));   
                fieldElements[row, column] = null;
            }
            else
            {
                fieldElements[row, column].State++;
                tmpFieldElement.Sprite.SetSprite(string.Format("{0}-{1}", _elementSpriteName, 
                    (int)fieldElements[row, column].State));
                // Becoming Red raises the red-dot help, but only while the "HelpRedPoint" pref is
                // 0. AddNewElements shows that help after the refill.
                if(fieldElements[row, column].State == FieldElement.EState.Red 
                   && EncryptedPlayerPrefs.GetInt("HelpRedPoint") == 0)
                {
                    _redDot = true;
                }
            }
            // The column shift starts while the frame is moved to (1000,1000,1000).
            StartCoroutine(UpdateFieldAfterClick());
            _frame.localPosition = new Vector3(1000, 1000, 1000);
        }
        else
        {
            // On a failed move nothing is shifted or refilled: the frame blinks, hides, and play
            // is re-enabled here.
            SoundController.Instance.PlayClip(8);
            _frameBlink.StartBlink();
            yield return new WaitForSeconds(_timeBeforeHideFrame);
            _frame.localPosition = new Vector3(1000, 1000, 1000);
            _tsFrame.PlayReverse();
            _frameBlink.StopBlink();
            if (CurrentTutorialMode)
            {
                TutorialMode.Instance.TutorialStep();
            }
            CheckUpRow();
            play = true;
        }
    }

    /// <summary>
    /// Задержка для деспавна, чтоб дождаться окончания анимации
    /// </summary>
    private IEnumerator DespawnElement(float duration, Transform element)
    {
        // The 0.1 s margin keeps the despawn after the tween that runs for the given duration.
        yield return new WaitForSeconds(duration + 0.1f);
        EZ_PoolManager.Despawn(element);
    }

    /// <summary>
    /// Задержка для смены спрайта в процессе удаления (добавление обводки вокруг элемента)
    /// </summary>
    private IEnumerator SetSpriteOnElement(float delay, tk2dSprite sprite, int color)
    {
        // Resets the tint applied with the "-c" sprite and sets the sprite for the given state
        // value.
        yield return new WaitForSeconds(delay);
        sprite.color = Color.white;
        sprite.SetSprite(string.Format("{0}-{1}", _elementSpriteName, color));
    }

    /// <summary>
    /// Смещение игровых элементов на игровом поле для заполнения пустых мест
    /// </summary>
    private IEnumerator UpdateFieldAfterClick()
    {
        // Scans rows from 0 upward. Each empty cell pulls down the nearest element above it in the
        // same column. A column [A, empty, empty, B, empty] becomes [A, B, empty, empty, empty].
        bool update = false;
        for (int row = 0; row < _row; row++)
        {
            for (int column = 0; column < _column; column++)
            {
                if (fieldElements[row, column] == null)
                {
                    for (int tmpRow = row + 1; tmpRow < _row; tmpRow++)
                    {
                        if (fieldElements[tmpRow, column] != null)
                        {
                            fieldElements[row, column] = fieldElements[tmpRow, column];
                            // Keeps Name equal to the new index so the next tap parses the right
                            // cell.
                            fieldElements[row, column].Name = string.Format("{0}:{1}", row, column);
                            fieldElements[row, column].PlayTweePosition(
                                new Vector3(column * _sizeElement,
                                    tmpRow * _sizeElement), new Vector3(column * _sizeElement,
                                    row * _sizeElement));
                            // Moves elements slide from the old cell to the new one and get a
                            // twist.
                            fieldElements[row, column].Twist(0.3f + fieldElements[row, column].TweenScale.duration, 6);
                            fieldElements[tmpRow, column] = null;
                            update = true;
                            break;
                        }
                    }
                }
            }
        }
        // The wait happens only if something moved, so a move that needs no shift refills straight
        // away.
        if (update)
        {
            yield return new WaitForSeconds(tweenerDuration);
        }
        CheckFreeSpace();
    }
    
    /// <summary>
    /// Проверяем, есть ли свободные клетки перед добавлением новых элементов
    /// </summary>
    private void CheckFreeSpace()
    {
        for (int column = 0; column < _column; column++)
        {
            // Game over when any top-row cell is still occupied by a non-Grey element after the
            // shift. Grey elements in the top row do not end the game.
            if (fieldElements[_row - 1, column] != null && fieldElements[_row - 1, column].State != FieldElement.EState.Grey)
            {
                StartCoroutine(AddNewElements(true));
                LockScreen.Instance.OnLockScreenOnGameOver();
                // Invoke looks the method up by its string name, so renaming GameOver would
                // silently stop it from running. The 1.4 s delay lets the game-over refill start
                // first.
                Invoke("GameOver", 1.4f);
                return;
            }
        }
        // A successful move that does not end the game gives 1 score and 1 gold.
        GUIController.Instance.AddScore(1);
        GUIController.Instance.UpdateGold(1);
        StartCoroutine(AddNewElements(false));
    }
    
    /// <summary>
    /// Добавляем новые элементы на игровое поле
    /// </summary>
    private IEnumerator AddNewElements(bool gameOver)
    {
        // In the normal case, play is re-enabled before the new elements arrive, so taps can come
        // in during the refill.
        if (CurrentTutorialMode)
        {
            TutorialMode.Instance.TutorialStep();
        }
        // Each column gets exactly one new element: either in its lowest empty cell (break ends
        // that column), or, if the column is full, as a blinking element at the spawn height.
        if (!gameOver)
        {
            play = true;
        }
        for (int column = 0; column < _column; column++)
        {
            if (column == 0)
            {
                SoundController.Instance.PlayClip(1);
            }
            for (int row = 0; row < _row; row++)
            {
                if (fieldElements[row, column] == null)
                {
                    // Each spawn waits 0.1 s, which staggers the new elements column by column.
                    yield return new WaitForSeconds(0.1f);
                    fieldElements[row, column] = null;
                    FieldElement fieldElement = SpawnElement(row, column);
                    fieldElement.PlayTweenScale(Vector3.zero, Vector3.one, tweenerDuration);
                    fieldElement.PlayTweePosition(
                        new Vector3(column * _sizeElement,
                            _spawnPositionGameMode[_gameMode], 0f),
                        new Vector3(column * _sizeElement,
                            row * _sizeElement, 0), 0.3f, tweenerDelay);
                    fieldElement.Twist(0.3f + fieldElement.TweenScale.duration, column + 2);
                    fieldElements[row, column] = fieldElement;
                    break;
                }
                // A full column gets a blinking element held at the spawn height above the field
                // instead. It replaces the one a previous refill left there and stays in
                // _gameoverElements until HideAllElements or FastHideAllElements removes it.
                if (row == _row - 1)
                {
                    // A previous blinking element in this column is stopped and pooled before the
                    // new one takes its slot.
                    if (_gameoverElements[column] != null)
                    {
                        _gameoverElements[column].Blink.StopBlink();
                        EZ_PoolManager.Despawn(_gameoverElements[column].CachedTransform);
                    }
                    FieldElement fieldElement = SpawnElement(row, column);
                    fieldElement.PlayTweePosition(
                        new Vector3(column * _sizeElement,
                            _spawnPositionGameMode[_gameMode], 0f),
                        new Vector3(column * _sizeElement,
                            _spawnPositionGameMode[_gameMode], 0));
                    fieldElement.PlayTweenScale(Vector3.zero, Vector3.one, tweenerDuration);
                    // The position tween has the same start and end, so this element stays at the
                    // spawn height and only scales in and blinks.
                    fieldElement.Blink.StartBlink(tweenerDuration + 0.4f);
                    _gameoverElements[column] = fieldElement;
                }
            }
        }
        // In the normal case, CheckUpRow runs after the scale-ins, and the red-dot help shows 0.4
        // s plus tweenerDuration later.
        if (!gameOver)
        {
            yield return new WaitForSeconds(tweenerDuration);
            CheckUpRow();
            yield return new WaitForSeconds(0.4f + tweenerDuration);
            if (_redDot)
            {
                GUIController.Instance.ShowHelpMenu(0);
                _redDot = false;
            }
        }
        else
        {
            // In the game-over case this only plays a sound; GameOver itself comes from the Invoke
            // in CheckFreeSpace.
            yield return new WaitForSeconds(0.45f);
            SoundController.Instance.PlayClip(9);
        }
    }
    
    /// <summary>
    /// Игра закончена
    /// </summary>
    private void GameOver()
    {
        if (CurrentTutorialMode)
        {
            TutorialMode.Instance.TutorialOff();
        }
        // The operators short-circuit: the gift check runs only if the skin check returns false,
        // and the video check only if both return false.
        if(!SkinManager.Instance.CheckNewSkinAfterGameOver()
           && !GiftController.Instance.CheckGiftAfterGameOver()
           && !AdsController.Instance.CheckVideoAfterGameOver())
        {
        }
        RateGame.GameOver();
        // Tutorial games never raise the counter. It is re-read from prefs first and capped at 4.
        if(!_tutorialInThisGame)
        {
            pacmanCounter = EncryptedPlayerPrefs.GetInt("PacmanHelp");
            if (pacmanCounter < 4)
            {
                pacmanCounter++;
                EncryptedPlayerPrefs.SetInt("PacmanHelp", pacmanCounter);
            }
        }
        // Any finished game, tutorial or not, sets "HardModeEnable" to 1.
        EncryptedPlayerPrefs.SetInt("HardModeEnable", 1);
        // Reset starts the animated clear.
        Reset();
        GUIController.Instance.Reset();
        AdsController.Instance.Reset();
        DebugController.Instance.GameOver();
    }

    /// <summary>
    /// Очищаем игровое поле
    /// </summary>
    public void Reset()
    {
        // Makes the top-row removal available again for the next game.
        play = false;
        _removeUpRow = false;
        GameMenu.Instance.StopAlertUpRow();
        GameMenu.Instance.HideRemoveUpRowButton(true);
        // HideAllElements reads fieldElements, so Reset needs a game to have been generated first.
        StartCoroutine(HideAllElements());
    }
    
    /// <summary>
    /// Анимация "закрытия" игровых элементов
    /// </summary>
    public IEnumerator HideAllElements()
    {
        // Clears the grid one column at a time, 0.025 s apart. Each element and its column's
        // blinking element shrink and are pooled after the scale duration plus 0.1 s.
        yield return new WaitForSeconds(0.2f);
        SoundController.Instance.PlayClip(10);
        for (int column = 0; column < _column; column++)
        {
            for (int row = 0; row < _row; row++)
            {
                if (fieldElements[row, column] != null)
                {
                    fieldElements[row, column].Clear();
                    fieldElements[row, column].PlayTweenScale(Vector3.one, Vector3.zero, tweenerDuration);
                    StartCoroutine(DespawnElement(fieldElements[row, column].TweenScale.duration,
                        fieldElements[row, column].CachedTransform));
                    fieldElements[row, column] = null;
                }
            }
            // Blinking elements are cleared together with their column.
            if (_gameoverElements[column] != null)
            {
                _gameoverElements[column].Blink.StopBlink();
                _gameoverElements[column].PlayTweenScale(Vector3.one, Vector3.zero, tweenerDuration);
                StartCoroutine(DespawnElement(_gameoverElements[column].TweenScale.duration,
                    _gameoverElements[column].CachedTransform));
                _gameoverElements[column] = null;
            }
            yield return new WaitForSeconds(0.025f);
        }
    }

    /// <summary>
    /// Мгновенное "закрытие" игровых элементов
    /// </summary>
    public void FastHideAllElements()
    {
        // The null check covers calls made before the first StartGame has built the array.
        if(fieldElements == null) return;
        for (int column = 0; column < _column; column++)
        {
            for (int row = 0; row < _row; row++)
            {
                if (fieldElements[row, column] != null)
                {
                    fieldElements[row, column].Clear();
                    fieldElements[row, column].PlayTweenScale(Vector3.one, Vector3.zero, 0f);
                    // A zero-length shrink followed by a 0.01 s wait (plus DespawnElement's 0.1 s
                    // margin) empties the grid without a visible animation.
                    StartCoroutine(DespawnElement(0.01f,
                        fieldElements[row, column].CachedTransform));
                    fieldElements[row, column] = null;
                }
            }
            if (_gameoverElements[column] != null)
            {
                _gameoverElements[column].Blink.StopBlink();
                _gameoverElements[column].PlayTweenScale(Vector3.one, Vector3.zero, 0f);
                StartCoroutine(DespawnElement(0.01f,
                    _gameoverElements[column].CachedTransform));
                _gameoverElements[column] = null;
            }
        }
    }

    /// <summary>
    /// Проверяем, заполнена ли верхняя линия игрового поля, после этого активируются кнопки и алерты для альтернативного драга
    /// </summary>
    private void CheckUpRow()
    {
        // Tests only the top row: any element there, of any state, shows the alert.
        bool showButtonRemoveUpRow = false;
        for (int column = 0; column < _column; column++)
        {
            if (fieldElements[_row - 1, column] != null)
            {
                showButtonRemoveUpRow = true;
                break;
            }
        }
        if (showButtonRemoveUpRow)
        {
            GameMenu.Instance.RunAlertUpRow();
            // The button is not shown again once the removal has been used this game, or in a
            // tutorial game.
            if (!_removeUpRow && !_tutorialInThisGame)
            {
                GameMenu.Instance.ShowRemoveUpRowButton();
                // Example: with the saved count at 0, three non-tutorial game overs bring it to 3.
                // In the next game, the first time the top row fills, help menu 1 is shown and 4
                // is stored, which also stops further increments in GameOver.
                if (pacmanCounter == 3)
                {
                    GUIController.Instance.ShowHelpMenu(1);
                    pacmanCounter = 4;
                    EncryptedPlayerPrefs.SetInt("PacmanHelp", pacmanCounter);
                }
            }
        }
        else
        {
            if (!_removeUpRow && !_tutorialInThisGame)
            {
                GameMenu.Instance.HideRemoveUpRowButton(true);    
            }
            GameMenu.Instance.StopAlertUpRow();
        }
    }
    
    /// <summary>
    /// Запускает удаление верхней линии элементов
    /// </summary>
    public void RemoveUpRow()
    {
        // Only one removal per game; repeated calls are ignored until Reset.
        if(_removeUpRow) return;
        StartCoroutine(RemoveUpRowElements());
    }
    
    /// <summary>
    /// Альтернативный драг элементов
    /// Удаляет элементы, расположенные на верхней линии игрового поля
    /// </summary>
    private IEnumerator RemoveUpRowElements()
    {
        // play becomes false before the waits, so no tap can change the top row during the
        // removal.
        _removeUpRow = true;
        play = false;
        GameMenu.Instance.HideRemoveUpRowButton(false);
        GameMenu.Instance.StopAlertUpRow();
        yield return new WaitForSeconds(1f);
        
        GameMenu.Instance.ShowPacman();
        yield return new WaitForSeconds(0.2f);
        
        // Clears the top row from right to left, one column every 0.2 s. Each element shrinks at
        // half the usual duration after a 0.07 s delay.
        for (int column = _column - 1; column >= 0; column--)
        {
            if (fieldElements[_row - 1, column] != null)
            {
                fieldElements[_row - 1, column].Clear();
                fieldElements[_row - 1, column].PlayTweenScale(Vector3.one, 
                    Vector3.zero, tweenerDuration * 0.5f, 0.07f);
                StartCoroutine(DespawnElement(fieldElements[_row - 1, column].TweenScale.duration, 
                    fieldElements[_row - 1, column].CachedTransform));   
                fieldElements[_row - 1, column] = null;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    
    /// <summary>
    /// Пришло событие о завершении удаления верхней линии игровых элементов с игровго поля
    /// </summary>
    public void AfterRemoveUpRow()
    {
        // play stays false after RemoveUpRowElements; only this call re-enables taps.
        play = true;
    }
        
    #endregion
}
