/// <summary>
/// The "no ads" purchase through Google Play billing. A bought or restored product is stored, the
/// ads stop and the purchase buttons hide.
/// </summary>
public static class IAPController
{
    private const string NoAdsProduct = "no_ads";

    public static bool NoAdsPurchased
    {
        get { return EncryptedPlayerPrefs.GetInt("NoAds") == 1; }
    }

    public static void NoAds()
    {
        GooglePlayBilling.Purchase(NoAdsProduct, OnPurchaseResult);
    }

    public static void RestoreTransactions()
    {
        GooglePlayBilling.Restore(OnPurchaseResult);
    }

    /// <summary>
    /// An unpaid answer changes nothing.
    /// </summary>
    private static void OnPurchaseResult(string productId, bool purchased)
    {
        if (!purchased || productId != NoAdsProduct)
        {
            return;
        }
        EncryptedPlayerPrefs.SetInt("NoAds", 1);
        MonoSingleton<AdsController>.Instance.OnNoAds();
        MonoSingleton<SettingMenu>.Instance.SetPurchaseButtons(false);
    }
}
