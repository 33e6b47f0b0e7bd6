/*
 * Grants in-app purchase rewards by product id and restores earlier purchases through the store
 * for the running platform. Fulfill takes a Unity IAP Product and switches on its id: coin packs
 * credit CurrentCash, single partner or weapon ids notify the active Items_ buttons and set one
 * PlayerPrefs flag, and bundle ids call UnlockAllButtonHandler and set several flags at once.
 * RestoreTransactions picks a store extension from CodelessIAPStoreListener, and most of its
 * branches report back through OnTransactionsRestored, which shows a native alert. Ownership is
 * kept in PlayerPrefs under keys built from PrefsConstants, which other code reads to decide what
 * is unlocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using TheNextFlow.UnityPlugins;

public class PurchaseResults : MonoBehaviour {
    public GameObject Purhase_Dialogue, Success_Dialogue;
    public RectTransform Purchase_Dialogue_Anim;
    public Text coins;
    public CurrentCash current_cash;
    public UnlockAllButtonHandler unlock_all_btn_handler;

    /// <summary>
    /// Notified on every single-weapon purchase; only entries that are non-null and
    /// active-and-enabled get directPurchased, so buttons in hidden panels are skipped and rely on
    /// the saved flag instead.
    /// </summary>
    public Items_[] weapon_items;
    public Items_[] partner_items;

    static Dictionary<string, int> productPrices;
    static Action onPurchaseComplete, onPurchaseFailed;

    private void Start()
    {
    }

    /// <summary>
    /// A null product does nothing, and an unknown id only logs, so no key is written for products
    /// missing from this switch.
    /// </summary>
    public void Fulfill(Product product) {

		int coin_counter = 0;
		if (product != null)
		{
			switch (product.definition.id)
			{
                // coins
                case "com.shooting.gun.thousand_coins":
                    // Coin packs only go through CurrentCash and write no key here, so if the
                    // reference is unset or destroyed (Unity's bool check on objects) this branch
                    // changes nothing.
                    if (current_cash)
                        current_cash.addPurchasedGems(1000);
                    break;

                case "com.shooting.gun.three_thousand_coins":
                    if (current_cash)
                        current_cash.addPurchasedGems(3000);
                    break;

                case "com.shooting.gun.five_thousand_coins":
                    if (current_cash)
                        current_cash.addPurchasedGems(5000);
                    break;

                case "com.shooting.gun.seven_thousand_coins":
                    if (current_cash)
                        current_cash.addPurchasedGems(7000);
                    break;

                case "com.shooting.gun.ten_thousand_coins":
                    if (current_cash)
                        current_cash.addPurchasedGems(10000);
                    break;

                // partners
                case "com.shooting.gun.partner_one":
					// Every active partner button is told, not only the one matching this product;
					// which partner is owned is carried by the key suffix written below.
					foreach (Items_ buy_btn in partner_items)
					{
						if (buy_btn != null && buy_btn.isActiveAndEnabled)
						{
                            buy_btn.directPurchased();
						}
					}
                    // HAS_PARTNER must be a string for SetInt to compile, so "+ 2" appends the
                    // digit; partner_one writes HAS_PARTNER followed by "2", and partner_two uses
                    // "3".
                    PlayerPrefs.SetInt(PrefsConstants.HAS_PARTNER + 2, 1);
                    // Save writes PlayerPrefs to disk right away, so the unlock is kept even if
                    // the app stops soon after the purchase.
                    PlayerPrefs.Save();
                    break;

                case "com.shooting.gun.partner_two":
					foreach (Items_ buy_btn in partner_items)
					{
						if (buy_btn != null && buy_btn.isActiveAndEnabled)
						{
                            buy_btn.directPurchased();
						}
					}
                    PlayerPrefs.SetInt(PrefsConstants.HAS_PARTNER + 3, 1);
                    PlayerPrefs.Save();
                    break;

                // The bundle writes the same two keys as the single partner products plus the
                // all-partners flag, so code that checks one partner's key sees it as owned either
                // way.
                case "com.shooting.gun.partner_all":
                    if (unlock_all_btn_handler)
                        unlock_all_btn_handler.unlockAllPartnersBtnPressed();
                    PlayerPrefs.SetInt(PrefsConstants.HAS_PARTNER + 2, 1);
                    PlayerPrefs.SetInt(PrefsConstants.HAS_PARTNER + 3, 1);
                    PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_ALL_PARTNERS, 1);
                    PlayerPrefs.Save();
                    break;

                // weapons
                case "com.shooting.gun.rifle":
					// Same pattern as the partner cases: tell active buttons, then store a
					// per-weapon key whose suffix is the literal weapon name.
					foreach (Items_ buy_btn in weapon_items)
					{
						if (buy_btn != null && buy_btn.isActiveAndEnabled)
						{
                            buy_btn.directPurchased();
						}
					}
                    PlayerPrefs.SetInt(PrefsConstants.HAS_WEAPON + "Rifle", 1);
                    PlayerPrefs.Save();
                    break;

                case "com.shooting.gun.s.gun":
					foreach (Items_ buy_btn in weapon_items)
					{
						if (buy_btn != null && buy_btn.isActiveAndEnabled)
						{
                            buy_btn.directPurchased();
						}
					}
                    PlayerPrefs.SetInt(PrefsConstants.HAS_WEAPON + "ShotGun", 1);
                    PlayerPrefs.Save();
                    break;

                case "com.shooting.gun.sniper":
					foreach (Items_ buy_btn in weapon_items)
					{
						if (buy_btn != null && buy_btn.isActiveAndEnabled)
						{
                            buy_btn.directPurchased();
						}
					}
                    PlayerPrefs.SetInt(PrefsConstants.HAS_WEAPON + "Sniper", 1);
                    PlayerPrefs.Save();
                    break;

                case "com.shooting.gun.pistol_shield":
					foreach (Items_ buy_btn in weapon_items)
					{
						if (buy_btn != null && buy_btn.isActiveAndEnabled)
						{
                            buy_btn.directPurchased();
						}
					}
                    PlayerPrefs.SetInt(PrefsConstants.HAS_WEAPON + "Shield", 1);
                    PlayerPrefs.Save();
                    break;

                // Sets each of the four single-weapon keys by hand as well as the all-weapons
                // flag, so the suffixes here must match the single cases above exactly.
                case "com.shooting.gun.all.weapons":
                    if (unlock_all_btn_handler)
                        unlock_all_btn_handler.unlockAllWeaponsBtnPressed();
                    PlayerPrefs.SetInt(PrefsConstants.HAS_WEAPON + "Rifle", 1);
                    PlayerPrefs.SetInt(PrefsConstants.HAS_WEAPON + "ShotGun", 1);
                    PlayerPrefs.SetInt(PrefsConstants.HAS_WEAPON + "Sniper", 1);
                    PlayerPrefs.SetInt(PrefsConstants.HAS_WEAPON + "Shield", 1);
                    PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_ALL_WEAPONS, 1);
                    PlayerPrefs.Save();
					break;

                // levels
                case "com.shooting.gun.all.levels":
                    if (unlock_all_btn_handler)
                        unlock_all_btn_handler.unlockAllLevelsBtnPressed();
                    // Sets the unlocked count to 1000 for the keys ending in "_0" and "_1".
                    PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_" + 0, 1000);
                    PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_" + 1, 1000);
                    PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_ALL_LEVELS, 1);
                    // No Save is called in this case, so these values stay in memory until a later
                    // Save or the application quitting writes PlayerPrefs out.
                    break;

                // No ads!
                case "com.shooting.gun.remove_ads":
                    Debug.Log("No ads!!!!");
                    // A literal key, not a PrefsConstants value, so any reader must use exactly
                    // "removeAds".
                    PlayerPrefs.SetInt("removeAds", 1);
                    PlayerPrefs.Save();
                    AdNetwork.hideAdmob();
                    break;

                default:
					Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
					break;
			}
        }
    }

    public void Play_Purchase_Dialogue_Anim() {
    }


    /// <summary>
    /// Android only goes through the Samsung and CloudMoolah branches; any other Android store,
    /// like any unlisted platform, ends in the warning branch.
    /// </summary>
    public void RestoreTransactions()
    {
        if (Application.platform == RuntimePlatform.WSAPlayerX86 ||
            Application.platform == RuntimePlatform.WSAPlayerX64 ||
            Application.platform == RuntimePlatform.WSAPlayerARM
        )
        {
            IMicrosoftExtensions ap = CodelessIAPStoreListener.Instance.ExtensionProvider.GetExtension<IMicrosoftExtensions>();
            // The Windows store call takes no callback, so no result alert is shown on these
            // platforms.
            ap.RestoreTransactions();
        }
        else
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.tvOS)
        {
            IAppleExtensions ap = CodelessIAPStoreListener.Instance.ExtensionProvider.GetExtension<IAppleExtensions>();
            ap.RestoreTransactions(OnTransactionsRestored);
        }
        else if (Application.platform == RuntimePlatform.Android &&
            StandardPurchasingModule.Instance().appStore == AppStore.SamsungApps)
        {
            ISamsungAppsExtensions ap = CodelessIAPStoreListener.Instance.ExtensionProvider.GetExtension<ISamsungAppsExtensions>();
            ap.RestoreTransactions(OnTransactionsRestored);
        }
        else if (Application.platform == RuntimePlatform.Android &&
            StandardPurchasingModule.Instance().appStore == AppStore.CloudMoolah)
        {
            IMoolahExtension ap = CodelessIAPStoreListener.Instance.ExtensionProvider.GetExtension<IMoolahExtension>();
            // CloudMoolah reports a state rather than a bool; every state except RestoreFailed and
            // NotKnown is passed on as success.
            ap.RestoreTransactionID((restoreTransactionIDState) => {
                OnTransactionsRestored(
                    restoreTransactionIDState != RestoreTransactionIDState.RestoreFailed &&
                    restoreTransactionIDState != RestoreTransactionIDState.NotKnown);
            });
        }
        else
        {
            Debug.LogWarning(Application.platform.ToString() +
                " is not a supported platform for the Codeless IAP restore button");
        }
    }


    /// <summary>
    /// Called by the store extensions once a restore ends; it only informs the user and grants
    /// nothing itself.
    /// </summary>
    void OnTransactionsRestored(bool success)
    {
        bool tr = true;
        Debug.Log("Transactions restored " + success);

        if (!success)
        {
            Debug.Log("Transactions restored my cutome--failllllll--" + success);
            TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog("Failed!", "Your purchase(s) were  not restored.", "Ok", () => Debug.Log("Ok was pressed"));
        }
        else if (success == tr)
        {
            TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog("Thank You!", "Your purchase(s) were restored.", "Ok", () => Debug.Log("Ok was pressed"));
        }
    }
}
