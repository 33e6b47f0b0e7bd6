/*
 * Checks in-app purchases in weapon selection. Paid coin packs add coins and paid items set their
 * prefs keys and show as owned, while unpaid purchases change nothing and report failure. It also
 * checks how restore reports on each platform and store. Paying, platform and store are changed
 * directly and put back in finally blocks because they outlive the test.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests
{
    static bool owned(string item)
    {
        return !Play.find(item + "BuyButton").activeSelf && Play.find(item + "Purchased").activeSelf;
    }

    [Fact]
    public void paidProductsAddCoinsSetTheirKeysAndShowThemOwned()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        // Coins set in the main menu carry into weapon selection, since prefs are cleared only in
        // Play.scene.
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_CURRENCY, 200);
        Play.input("scene " + PrefsConstants.WEAPON_SELECTION_SCENE_NAME);
        Assert.Equal("200", Play.get<Text>("CoinsText").text);
        CodelessIAPStoreListener.Instance.payForTests(true);
        try
        {
            foreach (string coins in new[] { "thousand", "three_thousand", "five_thousand", "seven_thousand", "ten_thousand" })
                Play.input("tap Buy_com.shooting.gun." + coins + "_coins");
            // 200 plus 1000, 3000, 5000, 7000 and 10000 gives 26200.
            Assert.Equal("26200", Play.get<Text>("CoinsText").text);
            // Pairs each product id with a key it must set. Every key must read 0 just before its
            // own purchase, so an earlier purchase that set a later key would fail that check.
            string[,] keys = { { "rifle", PrefsConstants.HAS_WEAPON + "Rifle" }, { "partner_one", PrefsConstants.HAS_PARTNER + 2 },
                { "all.weapons", PrefsConstants.HAS_WEAPON + "Shield" }, { "partner_all", PrefsConstants.HAS_PARTNER + 3 },
                { "all.levels", PrefsConstants.UNLOCKED_LEVELS_COUNT + "_1" }, { "remove_ads", "removeAds" } };
            string log = "";
            for (int i = 0; i < keys.GetLength(0); i++)
            {
                Assert.Equal(0, PlayerPrefs.GetInt(keys[i, 1]));
                log += Play.said(() => Play.input("tap Buy_com.shooting.gun." + keys[i, 0]));
                Assert.NotEqual(0, PlayerPrefs.GetInt(keys[i, 1]));
            }
            Assert.Contains("AdNetwork: hideAdmob", log);
            // The all-levels product also sets the mode-0 count to 1000.
            Assert.Equal(1000, PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_0"));
            Assert.All(new[] { "Rifle", "ShotGun", "Sniper", "Shield", "Partner2", "Partner3" }, item => Assert.True(owned(item)));
            Assert.All(new[] { "all.weapons", "partner_all", "all.levels" }, id => Assert.False(Play.find("Buy_com.shooting.gun." + id).activeSelf));
            // Fulfilling an unknown id logs the unrecognized-product message.
            Assert.Contains("Unrecognized productId \"gems\"", Play.said(() => Play.get<PurchaseResults>("PurchaseResults").Fulfill(new Product { definition = new ProductDefinition { id = "gems" } })));
        }
        finally { CodelessIAPStoreListener.Instance.payForTests(false); }
    }

    [Fact]
    public void unpaidPurchaseFulfilsNothingAndSaysItFailed()
    {
        Play.scene(PrefsConstants.WEAPON_SELECTION_SCENE_NAME);
        // Without the test payment switch neither the coin pack nor the rifle is paid, so coins
        // stay at 0 and the rifle is not owned.
        Assert.Contains("Purchase failed: com.shooting.gun.rifle was not paid", Play.said(() => Play.input("tap Buy_com.shooting.gun.thousand_coins", "tap Buy_com.shooting.gun.rifle")));
        Assert.Equal("0", Play.get<Text>("CoinsText").text);
        Assert.Equal(0, PlayerPrefs.GetInt(PrefsConstants.HAS_WEAPON + "Rifle"));
        Assert.False(owned("Rifle"));
    }

    [Fact]
    public void restoreIsUnsupportedOnGooglePlayAndFailsOnTheStorePlatforms()
    {
        Play.scene(PrefsConstants.WEAPON_SELECTION_SCENE_NAME);
        RuntimePlatform here = Application.platform;
        AppStore store = StandardPurchasingModule.Instance().appStore;
        try
        {
            Application.platform = RuntimePlatform.Android;
            // On Android with the original store, restore is reported as unsupported. On iPhone,
            // and on Android with the two other stores, it fails with the alert.
            Assert.Contains("Android is not a supported platform", Play.said(() => Play.input("tap RestoreButton")));
            foreach ((RuntimePlatform platform, AppStore appStore) in new[] { (RuntimePlatform.IPhonePlayer, store), (RuntimePlatform.Android, AppStore.SamsungApps), (RuntimePlatform.Android, AppStore.CloudMoolah) })
            {
                Application.platform = platform;
                StandardPurchasingModule.Instance().appStore = appStore;
                Assert.Contains("Alert: Failed! Your purchase(s) were  not restored. [Ok]", Play.said(() => Play.input("tap RestoreButton")));
            }
        }
        finally
        {
            Application.platform = here;
            StandardPurchasingModule.Instance().appStore = store;
        }
    }
}
