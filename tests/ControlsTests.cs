/*
 * Checks the on-screen controls in the cover-fight and single-battle scenes: which buttons each
 * weapon kind shows, how the change-gun button locks during a switch, how taps reach the
 * ThirdPersonController flags and counters, and how the grenade toggle reserves and returns
 * grenades. Grenade counts are read from the GrenadeCountText label, so the expected values are
 * strings.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlsTests
{
    static bool shown(string name)
    {
        return Play.find(name).activeSelf;
    }

    static ThirdPersonController player()
    {
        return Play.get<ThirdPersonController>("Player");
    }

    /// <summary>
    /// A grenade counts as held if the motor has it in hand or the toggle is still on, so the
    /// negative checks need both to be cleared.
    /// </summary>
    static bool holdsGrenade()
    {
        return Play.get<CharacterMotor>("Player").HasGrenadeInHand || Play.get<Toggle>("GrenadeButton").isOn;
    }

    static string grenades()
    {
        return Play.get<Text>("GrenadeCountText").text;
    }

    [Fact]
    public void changingWeaponLocksTheButtonForASecondThenShowsTheScope()
    {
        Play.scene(PrefsConstants.COVER_FIGHT_SCENE_NAME);
        // Two taps cycle to the sniper. Right after that, the button is locked and the scope and
        // jump buttons stay hidden until the one-second wait.
        Play.input("tap ObjectiveOkButton", "tap ChangeGunButton", "tap ChangeGunButton");
        Assert.Equal("PlayerSniper", Play.get<CharacterMotor>("Player").Weapon.RightItem.name);
        Assert.False(Play.get<Button>("ChangeGunButton").interactable);
        Assert.False(shown("ScopeButton") || shown("JumpButton"));
        Play.input("wait 1", "tap ScopeButton");
        Assert.True(Play.get<Button>("ChangeGunButton").interactable);
        Assert.True(player().ZoomInput && player().ScopeInput);
    }

    [Fact]
    public void eachWeaponKindShowsTheButtonsItAllows()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        // The starting weapon shows jump but no aim button. The later weapons trade buttons away,
        // and the last switch also cancels crouch and zoom.
        Play.input("tap ObjectiveOkButton", "tap CrouchButton");
        Assert.False(shown("AimButton"));
        Assert.True(shown("FireButton") && shown("JumpButton") && player().IsCrouching);
        Play.input("tap ChangeGunButton", "wait 1");
        Assert.True(shown("AimButton") && shown("FireButton") && !shown("ScopeButton"));
        // The scope button shows only after aiming, so AimButton is tapped first.
        Play.input("tap AimButton", "tap ScopeButton");
        Assert.True(shown("ScopeButton") && player().ZoomInput && player().ScopeInput);
        Play.input("tap ChangeGunButton", "wait 1");
        Assert.False(shown("AimButton") || shown("JumpButton") || shown("ScopeButton"));
        Assert.False(player().ZoomInput || player().IsCrouching);
        Assert.True(shown("FireButton"));
    }

    [Fact]
    public void controlsReachTheControllerWithTheSoundOnlyOnARealTap()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        // Calling the handler method directly moves the player but plays no button sound, while
        // real taps play it. The jump count is 2 because this call and the later tap both count.
        Play.input("call GamePlayButtonHandler jumpButtonPressed");
        Assert.False(Play.get<AudioSource>("SoundsManager").isPlaying);
        Play.input("tap JumpButton", "tap ReloadButton", "tap FireButton", "tap AxeBlockButton", "tap RunButton");
        Assert.True(Play.get<AudioSource>("SoundsManager").isPlaying);
        Assert.Equal(2, player().Jumps);
        Assert.Equal(1, player().Reloads);
        Assert.True(player().FireInput && player().BlockInput && Play.get<GamePlayButtonHandler>("GamePlayButtonHandler").isRunning);
    }

    [Fact]
    public void rollButtonShowsWhileTheJoystickIsPushedAndRollsThatWay()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        // The roll button stays shown while any axis is off centre: with vertical zeroed but
        // horizontal still at -0.5 it remains, and it hides once both are zero. The roll is
        // recorded with horizontal as x and vertical as z.
        Play.input("axis Horizontal -0.5", "axis Vertical 0.5", "tap RollButton", "axis Vertical 0");
        // Captured before the horizontal axis is reset, because the next check expects the button
        // hidden.
        bool shownLeft = shown("RollButton");
        Play.input("axis Horizontal 0");
        Assert.True(shownLeft);
        Assert.False(shown("RollButton"));
        Assert.Equal(new Vector3(-0.5f, 0, 0.5f), Play.get<ThirdPersonInput>("Player").LastRoll);
    }

    [Fact]
    public void takingAGrenadeReservesOneAndFireThrowsIt()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        Play.input("tap ObjectiveOkButton", "tap ChangeGunButton", "tap GrenadeButton");
        // Taking the grenade lowers the count from 3 to 2 at once. The count is still 2 after the
        // throw, so the throw spends the reserved grenade rather than another.
        Assert.Equal("2", grenades());
        Assert.True(holdsGrenade() && shown("FireButton"));
        Assert.False(shown("AimButton") || shown("ReloadButton"));
        Play.input("tap FireButton");
        Assert.Equal(1, player().ThrownGrenades);
        Assert.False(holdsGrenade() || player().FireInput);
        Assert.Equal("2", grenades());
    }

    [Fact]
    public void tappingTheGrenadeOffOrChangingWeaponGivesItBackOnce()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        // Tapping the toggle off returns the reserved grenade and gives 3 again. Changing weapon
        // while holding one also returns it, and only once.
        Play.input("tap ObjectiveOkButton", "tap GrenadeButton", "tap GrenadeButton");
        Assert.Equal("3", grenades());
        Assert.False(holdsGrenade());
        Play.input("tap GrenadeButton", "tap ChangeGunButton");
        Assert.Equal("3", grenades());
        Assert.False(holdsGrenade());
    }

    [Fact]
    public void withNoGrenadeLeftTheToggleTurnsItselfOff()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        // Level index 2 is saved after the main-menu prefs wipe. There the single throw uses the
        // last grenade, so the next tap on the toggle cannot take one and the toggle stays off.
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, 2);
        Play.input("scene SingleBattle", "tap ObjectiveOkButton", "tap GrenadeButton", "tap FireButton", "tap GrenadeButton");
        Assert.Equal("0", grenades());
        Assert.False(holdsGrenade());
    }
}
