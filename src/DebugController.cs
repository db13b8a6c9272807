/*
 * Debug panel that edits AdsController's rewarded-video settings, caps and saves the number of
 * open skins, wipes saved data and shows a fast game over button only during play. Init fills the
 * text inputs with defaults that ApplyVideoReward later parses in index order: games per offer,
 * minimum, maximum and step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugController : MonoSingleton<DebugController> {

    #region CONSTS & ENUMS

    #endregion

    #region PUBLIC VARIABLES

    [SerializeField]
    tk2dUITextInput[] textInputs;

    [SerializeField]
    tk2dUITextInput openSkinsTextInput;

    [SerializeField]
    TweenPosition _tpDebugMenu;

    [SerializeField]
    GameObject _btnFastGameOver;

    #endregion

    #region PUBLIC PROPERTIES

    #endregion

    #region PUBLIC METHODS

    public override void Init() {
        base.Init();
        textInputs[0].Text = "2";
        textInputs[1].Text = "50";
        textInputs[2].Text = "250";
        textInputs[3].Text = "10";
        openSkinsTextInput.Text = SavingData.GetData("OpenSkins").ToString();
    }

    void OpenDebugMenu() {
        _tpDebugMenu.PlayForward();
    }

    void CloseDubegMode() {
        _tpDebugMenu.PlayReverse();
    }

    public void OnPlay() {
        _btnFastGameOver.SetActive(true);
    }

    public void GameOver() {
        _btnFastGameOver.SetActive(false);
    }

    public void ResetAllData() {
        PlayerPrefs.DeleteAll();
        // Reloading scene 0 restarts the game on the wiped data.
        SceneManager.LoadScene(0);
    }

    public void SetStartingState(tk2dUIDropDownMenu sender) {
        if(FieldGenerator.Instance == null) {
            return;
        }
        // Each dropdown entry maps to the enum value one higher, so the first entry selects value
        // 1.
        FieldGenerator.Instance.StartingState = (FieldElement.EState) (sender.Index + 1);
    }

    #endregion

    #region PRIVATE VARIABLES

    #endregion

    #region CALLBACKS & EVENTS

    void ApplyVideoReward() {
        // The new bounds reach the current payout only at the next RewardVideo clamp; int.Parse
        // throws on text that is not a whole number.
        MonoSingleton<AdsController>.Instance.VideoCounterGames = int.Parse(textInputs[0].Text);
        MonoSingleton<AdsController>.Instance.VideoRewardMin = int.Parse(textInputs[1].Text);
        MonoSingleton<AdsController>.Instance.VideoRewardMax = int.Parse(textInputs[2].Text);
        MonoSingleton<AdsController>.Instance.VideoRewardStep = int.Parse(textInputs[3].Text);
    }

    void OpenSkins() {
        if(openSkinsTextInput.Text == string.Empty) {
            return;
        }

        var amount = int.Parse(openSkinsTextInput.Text);
        // Example: with 12 total skins, an input of 20 saves 12.
        if(amount > SavingData.GetData("TotalSkins")) {
            amount = SavingData.GetData("TotalSkins");
        }

        SavingData.SetData("OpenSkins", amount);
        // The scene is reloaded so that the new count takes effect.
        SceneManager.LoadScene(0);
    }

    #endregion

    #region PRIVATE METHODS

    #endregion
}
