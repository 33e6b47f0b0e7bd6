/*
 * Each handler hides its own unlock-all button. The weapon and partner handlers also switch each
 * item in their array to the purchased look through Items_.directPurchased, which hides the item's
 * buy button and shows its purchased image.
 */
using UnityEngine;

/// <summary>
/// Shows a whole group of the shop as unlocked.
/// </summary>
public class UnlockAllButtonHandler : MonoBehaviour
{
    public GameObject unlockAllWeaponsButton;
    public GameObject unlockAllPartnersButton;
    public GameObject unlockAllLevelsButton;
    public Items_[] weaponItems;
    public Items_[] partnerItems;

    public void unlockAllWeaponsBtnPressed()
    {
        unlockAllWeaponsButton.SetActive(false);
        foreach (Items_ item in weaponItems)
        {
            item.directPurchased();
        }
    }

    public void unlockAllPartnersBtnPressed()
    {
        unlockAllPartnersButton.SetActive(false);
        foreach (Items_ item in partnerItems)
        {
            item.directPurchased();
        }
    }

    public void unlockAllLevelsBtnPressed()
    {
        unlockAllLevelsButton.SetActive(false);
    }
}
