using UnityEngine;
using Xunit;

/// <summary>
/// The no-ads purchase in the shared scene when the store answers paid, which only a test's own
/// Billing.MarkPaid call can make it do.
/// </summary>
[Collection(SceneFixture.Collection)]
public class StoreTests
{
    readonly SceneFixture scene;

    public StoreTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    [Fact]
    public void PaidNoAdsIsKeptAndHidesTheMainMenuButton()
    {
        Billing.MarkPaid(Constants.NoAds);
        GameObjectPool.Instance.EntityGameManager.BtnBackToMenu();
        scene.Run("press Btn_Clik_BuyNoAds");

        Assert.True(StoreManager.Instance.PurchasedNoAds);
        Assert.False(GameObjectPool.Instance.View_MainMenu.btn_NoAds.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.PurchasedNoAds.ToString()));
    }
}
