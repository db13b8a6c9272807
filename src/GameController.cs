using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts what the other scene objects rely on. It sits first in the scene, so its Awake runs before
/// theirs.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Attributes sent with the analytics events.
    /// </summary>
    public static Dictionary<string, object> attributes = new Dictionary<string, object>();

    [SerializeField]
    private int _totalSkins;

    void Awake()
    {
        // On the first launch nothing is stored yet: the skin count and the sound switch get their
        // starting values.
        if (EncryptedPlayerPrefs.GetInt("TotalSkins") == 0)
        {
            EncryptedPlayerPrefs.SetInt("TotalSkins", _totalSkins);
            EncryptedPlayerPrefs.SetInt("SoundEnable", 1);
        }
        GUILocalize.SetSystemLanguage();
        MonoSingleton<AdsController>.Instance.InitHeyzapAds();
        // A bought No Ads stays stored: its purchase buttons stay hidden on every launch.
        if (IAPController.NoAdsPurchased)
        {
            MonoSingleton<SettingMenu>.Instance.SetPurchaseButtons(false);
        }
    }
}
