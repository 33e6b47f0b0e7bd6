/// <summary>
/// Weapon kinds, also held by each CoverShooter WeaponDescription.
/// </summary>
public enum WeaponNames
{
    Pistol, Rifle, ShotGun, Sniper, Shield, Axe
}
