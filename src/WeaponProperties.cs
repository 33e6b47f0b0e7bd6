using UnityEngine;

/// <summary>
/// Sits on a weapon's item and tells which buttons the weapon allows.
/// </summary>
public class WeaponProperties : MonoBehaviour
{
    public enum WEAPONTYPE
    {
        GUN, BLADE
    }

    public WEAPONTYPE weaponType;
    public bool isDirectFireWihoutAim;
    public bool isAllowedToCrouch = true;
    public bool isAllowedToJump = true;
}
