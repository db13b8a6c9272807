using UnityEngine;

/// <summary>
/// Shares the best-score text together with a screenshot through the device's share sheet.
/// </summary>
public class GeneralSharing : MonoSingleton<GeneralSharing>
{
    /// <summary>
    /// The screenshot to share; the caller fills it before OnShareTextWithImage.
    /// </summary>
    public Texture2D MyImage;

    public void OnShareTextWithImage()
    {
        AndroidSocialGate.StartShareIntent(string.Empty, MonoSingleton<GUIController>.Instance.shareMessage(), MyImage);
    }
}
