/*
 * Checks mode and level selection in the main menu: per-mode unlocked counts, paging of level
 * slots, the saved level and mode indices, and the unlock-all dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    static bool locked(int slot)
    {
        // A slot counts as locked only if its lock icon shows and its button is disabled.
        return Play.find("Lock" + slot).activeSelf && !Play.get<Button>("LevelButton" + slot).interactable;
    }

    [Fact]
    public void choosingAModeAndALevelSavesTheIndexAndLoadsWeaponSelection()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_1", 13);
        Play.input("tap Mode1");
        Assert.True(Play.find("LevelsPanel").activeSelf);
        Assert.False(Play.find("ModePanel").activeSelf);
        Assert.False(Play.find("LessLevelsButton").activeSelf);
        Play.input("tap MoreLevelsButton");
        // Page two starts at 11, so slot 3 is level 13, the last of 13 unlocked, and slot 4 is
        // locked. Choosing slot 3 saves index 12.
        Assert.Equal("11", Play.get<Text>("LevelNumber1").text);
        Assert.False(locked(3));
        Assert.True(locked(4));
        Play.input("tap LevelButton3", "wait 0.3");
        Assert.Equal(12, PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL));
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.SELECTED_MODE));
        Assert.Equal(PrefsConstants.WEAPON_SELECTION_SCENE_NAME, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void unlockedCountOfOneModeOpensOnlyThatMode()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        // Only mode 2 gets 5 levels. Mode 0 has no saved count, so it opens one level and greys
        // the rest with this colour.
        PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_2", 5);
        Play.input("tap Mode2");
        Assert.False(locked(5));
        Assert.True(locked(6));
        Play.input("tap BackButton", "tap Mode0");
        Assert.False(locked(1));
        Assert.True(locked(2));
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f, 0.7f), Play.get<Image>("LevelButton2").color);
    }

    [Fact]
    public void choosingAModeHidesTheUnlockAllDialog()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        Play.input("tap Mode0", "tap UnlockAllLevelsButton");
        Assert.True(Play.find("UnlockAllLevelsDialog").activeSelf);
        Play.input("tap BackButton", "tap Mode3");
        Assert.False(Play.find("UnlockAllLevelsDialog").activeSelf);
    }
}
