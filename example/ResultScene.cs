/*
 * Builds two scenes as code. gameComplete wires the result screens, coin counter, rate-us dialog
 * and navigation buttons to GameComplete. weaponSelection builds the shop, where each product id
 * gets a purchase button whose completed purchases go to PurchaseResults.Fulfill. The item helper
 * makes the weapon and partner entries that PurchaseResults and UnlockAllButtonHandler share.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The result: complete and failed screens, the coin counter, the rate-us dialog and the music.
    /// </summary>
    static void gameComplete()
    {
        soundsManager();
        GameObject canvas = make("Canvas");
        GameComplete result = make("GameComplete").AddComponent<GameComplete>();
        result.backgroundSound = result.gameObject.AddComponent<AudioSource>();
        result.backgroundSoundTime = 1;
        result.gameCompleteScreen = make("GameCompleteScreen", canvas, false);
        button("NextLevelButton", result.gameCompleteScreen, result.nextLevel);
        CoinCounter coins = text("CoinsEarned", result.gameCompleteScreen, "0").gameObject.AddComponent<CoinCounter>();
        coins.gameObject.AddComponent<AudioSource>();
        // The counter's maximum is read from totalCoinsOnLevelComplete when the scene is built.
        coins.maxValue = result.totalCoinsOnLevelComplete;
        result.gameFailedScreen = make("GameFailedScreen", canvas, false);
        result.gameFailedHeading = text("GameFailedHeading", result.gameFailedScreen, "Level failed");
        result.levelFailedDescription = text("LevelFailedDescription", result.gameFailedScreen);
        // Restart, main menu and rate-now sit on the canvas itself, so they don't depend on which
        // result screen is active.
        button("RestartButton", canvas, result.restartLevel);
        button("MainMenuButton", canvas, result.backToMainMenu);
        button("RateNowButton", canvas, result.rateNow);
        result.rateUsDialog = make("RateUsDialog", canvas, false);
        button("LikeItButton", result.rateUsDialog, result.Like_It);
        button("LaterButton", result.rateUsDialog, result.LikeLaterRateUsDialog);
        result.currencyText = text("CurrencyText", canvas);
        result.loadingImage = image("LoadingImage", canvas, false);
    }

    /// <summary>
    /// One shop button is built for each id, named Buy_ plus the id.
    /// </summary>
    static readonly string[] productIds =
    {
        "com.shooting.gun.thousand_coins", "com.shooting.gun.three_thousand_coins", "com.shooting.gun.five_thousand_coins",
        "com.shooting.gun.seven_thousand_coins", "com.shooting.gun.ten_thousand_coins", "com.shooting.gun.partner_one",
        "com.shooting.gun.partner_two", "com.shooting.gun.partner_all", "com.shooting.gun.rifle", "com.shooting.gun.s.gun",
        "com.shooting.gun.sniper", "com.shooting.gun.pistol_shield", "com.shooting.gun.all.weapons", "com.shooting.gun.all.levels",
        "com.shooting.gun.remove_ads",
    };

    /// <summary>
    /// The shop: one purchase button a product, the coins, the weapon and partner entries, the
    /// unlock-all handler and the restore button. The play button's script is not in the project.
    /// </summary>
    static void weaponSelection()
    {
        soundsManager();
        GameObject canvas = make("Canvas");
        PurchaseResults purchases = make("PurchaseResults").AddComponent<PurchaseResults>();
        purchases.coins = text("CoinsText", canvas);
        purchases.current_cash = purchases.coins.gameObject.AddComponent<CurrentCash>();
        purchases.weapon_items = new[] { item("Rifle", canvas), item("ShotGun", canvas), item("Sniper", canvas), item("Shield", canvas) };
        purchases.partner_items = new[] { item("Partner2", canvas), item("Partner3", canvas) };
        GameObject shop = make("Shop", canvas);
        foreach (string id in productIds)
        {
            // Each purchase button gets a Button beside its IAPButton and reports completed
            // purchases to Fulfill.
            GameObject buy = image("Buy_" + id, shop);
            buy.AddComponent<Button>();
            IAPButton iap = buy.AddComponent<IAPButton>();
            iap.productId = id;
            iap.onPurchaseComplete.AddListener(purchases.Fulfill);
        }
        UnlockAllButtonHandler unlockAll = make("UnlockAllButtonHandler").AddComponent<UnlockAllButtonHandler>();
        // The handler finds three of these buttons by their Buy_ names, so these ids must appear
        // in productIds and the buttons must be active when found.
        unlockAll.unlockAllWeaponsButton = GameObject.Find("Buy_com.shooting.gun.all.weapons");
        unlockAll.unlockAllPartnersButton = GameObject.Find("Buy_com.shooting.gun.partner_all");
        unlockAll.unlockAllLevelsButton = GameObject.Find("Buy_com.shooting.gun.all.levels");
        unlockAll.weaponItems = purchases.weapon_items;
        unlockAll.partnerItems = purchases.partner_items;
        purchases.unlock_all_btn_handler = unlockAll;
        button("RestoreButton", canvas, purchases.RestoreTransactions);
    }

    /// <summary>
    /// An item holds a buy image and a purchased image made with false as its last argument; the
    /// same item arrays go to both PurchaseResults and UnlockAllButtonHandler.
    /// </summary>
    static Items_ item(string name, GameObject parent)
    {
        Items_ item = make(name + "Item", parent).AddComponent<Items_>();
        item.buyButton = image(name + "BuyButton", item.gameObject);
        item.purchasedImage = image(name + "Purchased", item.gameObject, false);
        return item;
    }
}
