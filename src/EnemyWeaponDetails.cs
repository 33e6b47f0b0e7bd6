using UnityEngine;
using UnityEngine.UI;
using CoverShooter;

/// <summary>
/// Reads the target of the HealthBar on this same object.
/// </summary>
public class EnemyWeaponDetails : MonoBehaviour {
    public static EnemyWeaponDetails Instance;
    [System.Serializable]
    public class WeaponOriginalNames
    {
        public string weaponOriginalName;
        public WeaponNames weaponNamesEnum;
    }
    public WeaponOriginalNames[] weaponOriginalName;

    HealthBar enemyHealth;
    public Text WeaponName;

    public void Awake() {
        Instance = this;
    }

    private void Start()
    {
        enemyHealth = GetComponent<HealthBar>();
    }
 
    /// <summary>
    /// Returns an empty string when there is no target, or when a non-"PlayerFriends" target has no
    /// CharacterInventory or no weapon in it.
    /// </summary>
    public string getWeaponDetails() {
        if (enemyHealth.Target != null)
        {
            GameObject target = enemyHealth.Target;
            if (target.CompareTag("PlayerFriends"))
            {
                CharacterMotor charMotor = target.GetComponent<CharacterMotor>();
                // For "PlayerFriends" targets, the name is the Gun type of the right-hand item, and
                // an unarmed friend or one holding no gun gives an empty string.
                Gun gun = charMotor.Weapon.RightItem != null ? charMotor.Weapon.RightItem.GetComponent<Gun>() : null;
                return gun != null ? gun.Type.ToString() : string.Empty;
            }
            else
            {
                CharacterInventory charInventory = target.GetComponent<CharacterInventory>();
                if (charInventory != null && charInventory.Weapons.Length > 0)
                {
                    // Only the first inventory weapon is named.
                    return getWeaponName(charInventory.Weapons[0].weaponNames);
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        else
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// The first matching entry wins. Unmapped enums give "No Weapon".
    /// </summary>
    string getWeaponName(WeaponNames weaponNameEnum) {        
        for (int i = 0; i < weaponOriginalName.Length; i++)
        {
            if (weaponOriginalName[i].weaponNamesEnum == weaponNameEnum)
            {
                return weaponOriginalName[i].weaponOriginalName;
            }
        }
        return "No Weapon";
    }
}
