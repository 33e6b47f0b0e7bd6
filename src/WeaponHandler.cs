using UnityEngine;
using UnityEngine.UI;
using CoverShooter;

/// <summary>
/// Equips the active character's weapons in turn and keeps the grenade count.
/// </summary>
public class WeaponHandler : MonoBehaviour
{
    public static WeaponHandler Instance;

    public Text grenadeCountText;

    int currentWeaponIndex = -1;
    int grenadeCount;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        grenadeCount = GameDifficultyManager.Instance.getDifficultyProperties(GameController.Instance.getSelectedLevelInfo()).totalGrenades;
        grenadeCountText.text = grenadeCount.ToString();
    }

    GameObject getActivePlayer()
    {
        if (GameController.Instance.IsGroupBattle)
        {
            return GroupBattleHandler.Instance.getActivePlayer();
        }
        return GameController.Instance.player;
    }

    /// <summary>
    /// Equips the next weapon of the inventory, wrapping, and returns its properties.
    /// </summary>
    public WeaponProperties changeWeapon()
    {
        currentWeaponIndex = (currentWeaponIndex + 1) % getActivePlayer().GetComponent<CharacterInventory>().Weapons.Length;
        return setSameWeapon();
    }

    /// <summary>
    /// Equips the weapon of the current turn on the active character, after a character switch.
    /// </summary>
    public WeaponProperties setSameWeapon()
    {
        WeaponDescription weapon = getActivePlayer().GetComponent<CharacterInventory>().Weapons[currentWeaponIndex];
        getActivePlayer().GetComponent<ThirdPersonController>().InputEquip(weapon);
        return weapon.RightItem.GetComponent<WeaponProperties>();
    }

    public bool hasGrenade()
    {
        return grenadeCount > 0;
    }

    /// <summary>
    /// True takes a grenade, false gives one back.
    /// </summary>
    public void updateGrenadeCount(bool isTaken)
    {
        grenadeCount += isTaken ? -1 : 1;
        grenadeCountText.text = grenadeCount.ToString();
    }
}
