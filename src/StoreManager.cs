using UnityEngine;

/// <summary>
/// In-app store: the one product is the no-ads purchase, kept in PlayerPrefs once paid.
/// </summary>
public class StoreManager
{
    private static readonly StoreManager _instance = new StoreManager();

    public delegate void PurchasedNoAdsHandler();
    public static event PurchasedNoAdsHandler OnPurchasedNoAds;

    public bool PurchasedNoAds { get; private set; }

    private StoreManager()
    {
    }

    public static StoreManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// A purchase saved earlier is announced too, so the menus hide their no-ads buttons.
    /// </summary>
    public void Init()
    {
        PurchasedNoAds = PlayerPrefs.GetInt(PlayerPrefsKeys.PurchasedNoAds.ToString()) == 1;
        if (PurchasedNoAds && OnPurchasedNoAds != null)
        {
            OnPurchasedNoAds();
        }
    }

    public void PurchaseNoConsumableItem(string productId)
    {
        Billing.Purchase(productId, delegate(bool paid)
        {
            if (paid)
            {
                PlayerPrefs.SetInt(PlayerPrefsKeys.PurchasedNoAds.ToString(), 1);
                PlayerPrefs.Save();
                PurchasedNoAds = true;
                if (OnPurchasedNoAds != null)
                {
                    OnPurchasedNoAds();
                }
            }
            else
            {
                PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Store_PurchaseFailed_Title), Strings.Get(StringsKeys.Store_PurchaseFailed), StringsKeys.Button_Ok, () => { }, () => { }));
            }
        });
    }
}
