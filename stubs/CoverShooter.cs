// Stand-in for the CoverShooter asset-store package: characters, inputs, AI, weapons, covers and
// cameras as plain components that keep the state the scripts ask for and read back.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace CoverShooter
{
    public enum WeaponType { Pistol, Rifle, Shotgun, Sniper }

    public enum FighterState { idle, switchCover }

    public static class Layers
    {
        public static int Cover = 1 << 8;
        public static int PlayerCover = 1 << 9;
    }

    [Serializable]
    public class WeaponDescription
    {
        public GameObject RightItem;
        public WeaponNames weaponNames;
        public override string ToString() { return RightItem ? RightItem.name : "none"; }
    }

    public class Gun : MonoBehaviour
    {
        public WeaponType Type;
        public bool HasScope;
    }

    public class CharacterInventory : MonoBehaviour
    {
        public WeaponDescription[] Weapons;
    }

    public class CharacterHealth : MonoBehaviour
    {
        public float Health = 100;
        public float MaxHealth = 100;
    }

    public class Actor : MonoBehaviour
    {
        public bool IsAlive { get { return GetComponent<CharacterHealth>().Health > 0; } }
    }

    public class CharacterMotor : MonoBehaviour
    {
        /// <summary>The weapon in hand, or null.</summary>
        public WeaponDescription Weapon { get; set; }
        public WeaponDescription ActiveWeapon { get { return Weapon; } }
        public bool HasGrenadeInHand { get; set; }
        public void InputCancelGrenade() { HasGrenadeInHand = false; }
    }

    public class ThirdPersonController : MonoBehaviour
    {
        public bool ZoomInput, FireInput, BlockInput, ScopeInput, IsCrouching;
        public int Jumps, Reloads, ThrownGrenades;

        CharacterMotor motor { get { return GetComponent<CharacterMotor>(); } }
        public bool IsZooming { get { return ZoomInput; } }
        public bool CouldScope
        {
            get { return motor.Weapon != null && motor.Weapon.RightItem != null && motor.Weapon.RightItem.GetComponent<Gun>() != null && motor.Weapon.RightItem.GetComponent<Gun>().HasScope; }
        }

        /// <summary>
        /// These inputs only store a flag or raise a counter in this stub; in the package they make
        /// the character crouch, jump, reload and throw.
        /// </summary>
        public void InputCrouch(bool value) { IsCrouching = value; }
        public void InputJump() { Jumps++; }
        public void InputReload() { Reloads++; }
        public void InputTakeGrenade() { motor.HasGrenadeInHand = true; }
        public void InputCancelGrenade() { motor.InputCancelGrenade(); }
        public void InputThrowGrenade() { motor.HasGrenadeInHand = false; ThrownGrenades++; }
        public void InputEquip(WeaponDescription weapon) { motor.Weapon = weapon; }
        public void InputUnequip() { motor.Weapon = null; }
    }

    public class ThirdPersonInput : MonoBehaviour
    {
        public float HorizontalRotateSpeed, VerticalRotateSpeed;
        public bool RotateWhenUnlocked;
        public Vector3 LastRoll;
        public void roll(Vector3 direction) { LastRoll = direction; }
    }

    public class TopDownInput : MonoBehaviour
    {
        public Vector3 LastRoll;
        public void roll(Vector3 direction) { LastRoll = direction; }
    }

    /// <summary>Switching tells Switched with the new active character.</summary>
    public class CharacterSwitcher : MonoBehaviour
    {
        public Actor[] Characters;
        public int Active;
        public UnityEvent<GameObject> Switched = new UnityEvent<GameObject>();

        public Actor GetActive() { return Characters[Active]; }

        public void Switch(int index)
        {
            Active = index;
            Switched.Invoke(Characters[index].gameObject);
        }
    }

    public class CharacterSelector : MonoBehaviour
    {
        public CharacterSwitcher Switcher;
        public int Index;
        public void Select() { Switcher.Switch(Index); }
    }

    public class FighterBrain : MonoBehaviour
    {
        public FighterState State;
        public void setState(FighterState state, bool immediately, bool force) { State = state; }
    }

    /// <summary>Walks the character toward the asked position, speed units a second, while enabled.</summary>
    public class AIMovement : MonoBehaviour
    {
        public Vector3 Target;
        public float Speed;

        public void moveTo(Vector3 position, float speed)
        {
            Target = position;
            Speed = speed;
        }

        void Update()
        {
            transform.position = Vector3.MoveTowards(transform.position, Target, Speed * Time.deltaTime);
        }
    }

    public class AICover : MonoBehaviour { }
    public class Cover : MonoBehaviour { }

    public class HealthBar : MonoBehaviour
    {
        public GameObject Target;
    }

    public class ThirdPersonCamera : MonoBehaviour { }
    public class Crosshair : MonoBehaviour { }
    public class TopDownCamera : MonoBehaviour { }
}
