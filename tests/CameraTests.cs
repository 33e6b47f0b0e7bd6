/*
 * Drives the top-down scene through the host's command lines and checks that switching between top
 * view and third-person view swaps several things together: the character input components, the
 * visible touch controls, the enabled camera behaviours and the camera pitch. The helpers look
 * objects up by name on every call, so they see objects that change after a switch. Each test
 * starts with Play.scene, which wipes saved prefs, and taps ObjectiveOkButton before any other
 * input.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests
{
    /// <summary>
    /// True when the named object is active itself, whether or not its parents are active.
    /// </summary>
    static bool shown(string name)
    {
        return Play.find(name).activeSelf;
    }

    /// <summary>
    /// Reads the enabled flag of the given behaviour on MainCamera, where both camera types and the
    /// crosshair are expected.
    /// </summary>
    static bool enabled<T>() where T : Behaviour
    {
        return Play.get<T>("MainCamera").enabled;
    }

    /// <summary>
    /// The switcher's character list, so the view checks cover every character and not just the
    /// player.
    /// </summary>
    static Actor[] characters()
    {
        return Play.get<CharacterSwitcher>("MainCamera").Characters;
    }

    static string grenades()
    {
        return Play.get<Text>("GrenadeCountText").text;
    }

    [Fact]
    public void switchingViewsSwapsInputsObjectsCamerasAndButtons()
    {
        Play.scene(PrefsConstants.TOP_DOWN_SCENE_NAME);
        Play.input("tap ObjectiveOkButton");
        // In top view no character has a ThirdPersonInput, and pressing H is expected to give each
        // one an input with rotate speeds of 0.25.
        Assert.All(characters(), c => Assert.True(c.GetComponent<ThirdPersonInput>() == null));
        Assert.True(shown("TopViewAimJoystick") && shown("GrenadeTopViewButton") && shown("TopViewMarker") && shown("TopViewFireButton"));
        Assert.False(shown("GrenadeButton") || shown("TouchPad") || shown("FireButton") || shown("AimButton") || shown("ScopeButton"));
        Assert.True(enabled<TopDownCamera>() && !enabled<ThirdPersonCamera>() && !enabled<Crosshair>());
        Assert.True(Play.get<ThirdPersonController>("Player").ZoomInput);
        // Top view holds the camera at 70 degrees pitch with no yaw or roll.
        Assert.Equal(new Vector3(70, 0, 0), Play.find("MainCamera").transform.eulerAngles);
        Play.input("key H");
        Assert.All(characters(), c => Assert.True(c.GetComponent<ThirdPersonInput>().HorizontalRotateSpeed == 0.25f && c.GetComponent<ThirdPersonInput>().VerticalRotateSpeed == 0.25f && c.GetComponent<ThirdPersonInput>().RotateWhenUnlocked));
        Assert.True(shown("GrenadeButton") && shown("TouchPad") && shown("FireButton"));
        Assert.False(shown("TopViewAimJoystick") || shown("GrenadeTopViewButton") || shown("TopViewMarker") || shown("TopViewFireButton") || shown("AimButton"));
        Assert.True(enabled<ThirdPersonCamera>() && enabled<Crosshair>() && !enabled<TopDownCamera>());
        // Zeroes the angles so the later check proves that switching back to top view sets the
        // 70-degree pitch again.
        Play.find("MainCamera").transform.eulerAngles = new Vector3(0, 0, 0);
        Play.input("tap SwitchCameraButton");
        // SwitchCameraButton toggles the view like H does, so this returns to top view and the
        // input component is removed again.
        Assert.True(Play.get<ThirdPersonInput>("Player") == null);
        Assert.True(shown("TopViewFireButton") && !shown("FireButton"));
        Assert.Equal(new Vector3(70, 0, 0), Play.find("MainCamera").transform.eulerAngles);
    }

    [Fact]
    public void aimRequiredWeaponGetsAimBackInThirdPersonAndLosesItsButtonsInTopView()
    {
        Play.scene(PrefsConstants.TOP_DOWN_SCENE_NAME);
        // The one-second wait lets the weapon change complete, and in top view the aim and scope
        // buttons stay hidden even for this weapon.
        Play.input("tap ObjectiveOkButton", "tap ChangeGunButton", "wait 1");
        Assert.False(shown("AimButton") || shown("ScopeButton"));
        Play.input("key H");
        Assert.True(shown("AimButton") && Play.get<Toggle>("AimButton").isOn && shown("ScopeButton") && shown("FireButton"));
        // The scope is switched on before returning to top view, so the final check shows the
        // toggle is turned off and not only hidden.
        Play.input("tap ScopeButton", "key H");
        Assert.False(shown("AimButton") || shown("ScopeButton") || Play.get<Toggle>("ScopeButton").isOn);
    }

    [Fact]
    public void switchingViewsGivesBackTheGrenadeHeld()
    {
        Play.scene(PrefsConstants.TOP_DOWN_SCENE_NAME);
        // Taking a grenade lowers the count to 2, so reading 3 after the switch shows the held
        // grenade was returned.
        Play.input("tap ObjectiveOkButton", "key H", "tap GrenadeButton", "tap SwitchCameraButton");
        Assert.Equal("3", grenades());
        Assert.False(Play.get<Toggle>("GrenadeButton").isOn || Play.get<CharacterMotor>("Player").HasGrenadeInHand);
    }

    [Fact]
    public void topViewGrenadeToggleMakesFireTheThrowTriggerUntilThrown()
    {
        Play.scene(PrefsConstants.TOP_DOWN_SCENE_NAME);
        Play.input("tap ObjectiveOkButton", "tap GrenadeTopViewButton");
        // The top-view grenade toggle swaps TopViewFireButton for FireButton and hides the aim
        // knob until a throw is reported.
        Assert.True(shown("FireButton") && Play.get<GamePlayButtonHandler>("GamePlayButtonHandler").isTopViewGrenadeButtonDown);
        Assert.False(shown("TopViewFireButton") || Play.get<Image>("TopViewAimKnob").enabled);
        // Reports a finished throw straight to the handler instead of performing one.
        Play.input("call GamePlayButtonHandler topViewGrenadeThrown");
        Assert.True(shown("TopViewFireButton") && Play.get<Image>("TopViewAimKnob").enabled && Play.get<Toggle>("GrenadeTopViewButton").interactable);
        Assert.False(shown("FireButton") || Play.get<Toggle>("GrenadeTopViewButton").isOn);
    }

    [Fact]
    public void topViewGrenadeToggleLocksOnceNoneAreLeft()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        // Level index 2 is set after the main-menu load has wiped prefs, so it carries into the
        // TopDown scene. At that level one throw in third person uses up the grenades, and the
        // top-view toggle is then non-interactable.
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, 2);
        Play.input("scene TopDown", "tap ObjectiveOkButton", "key H", "tap GrenadeButton", "tap FireButton", "key H", "call GamePlayButtonHandler topViewGrenadeThrown");
        Assert.Equal("0", grenades());
        Assert.False(Play.get<Toggle>("GrenadeTopViewButton").interactable);
    }
}
