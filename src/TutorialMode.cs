using UnityEngine;

/// <summary>
/// The first-play tutorial: one hint object a step, shown while the player works through them.
/// </summary>
public class TutorialMode : MonoSingleton<TutorialMode>
{
    [SerializeField]
    private GameObject[] _hints;

    private int _step;

    public void StartTutorial()
    {
        _step = 0;
        HideHints();
    }

    /// <summary>
    /// Shows the hint of the current step; past the last step nothing more shows.
    /// </summary>
    public void TutorialStep()
    {
        if (_step < _hints.Length)
        {
            _hints[_step].SetActive(true);
        }
    }

    public void NextTutorialStep()
    {
        if (_step < _hints.Length)
        {
            _hints[_step].SetActive(false);
            _step++;
        }
    }

    /// <summary>
    /// Ends the tutorial; TutorialGame makes the next Play a normal round.
    /// </summary>
    public void TutorialOff()
    {
        HideHints();
        FieldGenerator.Instance.CurrentTutorialMode = false;
        EncryptedPlayerPrefs.SetInt("TutorialGame", 1);
    }

    private void HideHints()
    {
        foreach (GameObject hint in _hints)
        {
            hint.SetActive(false);
        }
    }
}
