/*
 * Checks the help flow in the single-battle scene. Hints appear one at a time after the objective
 * is dismissed, the highlighted control is moved under HelpScreen while shown, each hint waits for
 * its action, and shown hints are saved so they do not repeat. Once the hints end, enemy and
 * animal waves start. It also checks cover-fight waves and difficulty lookup.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelpTests
{
    /// <summary>
    /// Null while HelpScreen is inactive, so a null result means no hint is showing.
    /// </summary>
    static string hint() { return Play.find("HelpScreen").activeSelf ? Play.get<Text>("HelpText").text : null; }

    [Fact]
    public void hintsShowByPriorityAreDismissedAndRememberedThenWavesStart()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        Play.input("wait 1.1");
        // No hint appears before ObjectiveOkButton is tapped, even after the delay.
        Assert.Null(hint());
        Play.input("tap ObjectiveOkButton", "wait 1.1");
        Assert.Equal("Change your weapon here.", hint());
        Assert.Equal("HelpScreen", Play.find("ChangeGunButton").transform.parent.name);
        Assert.Equal("ScaleUpDown", Play.get<Animator>("ChangeGunButton").runtimeAnimatorController.name);
        // Tapping the highlighted control does not dismiss its hint; only HelpOkButton does. After
        // that the button goes back under Controls and its animator is removed.
        Play.input("tap ChangeGunButton", "wait 2.1");
        Assert.Equal("Change your weapon here.", hint());
        Play.input("tap HelpOkButton", "wait 2.1");
        Assert.Equal("Controls", Play.find("ChangeGunButton").transform.parent.name);
        Assert.Null(Play.get<Animator>("ChangeGunButton"));
        Assert.Equal("Take a grenade, then fire to throw it.", hint());
        Assert.True(Play.get<Image>("SwipeHint").enabled);
        // Drag and tap hints are cleared by performing the action, and each is followed by a wait
        // before the next hint.
        Play.input("drag SwipeHint", "wait 4.1");
        Assert.False(Play.get<Image>("SwipeHint").enabled);
        Assert.Equal("Drag to move.", hint());
        Play.input("drag MoveHelpArea", "wait 4.1");
        Assert.Equal("Tap to fire.", hint());
        Play.input("tap FireButton", "wait 4.1");
        Assert.Equal("Hold it down to keep firing.", hint());
        // The fire-button flag stays 0 through the first fire hint and becomes 1 only after the
        // second, hold hint.
        Assert.Equal(0, PlayerPrefs.GetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_FireButton"));
        Play.input("tap FireButton", "wait 2.6");
        Assert.Null(hint());
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_FireButton"));
        // With help finished, two enemies and one animal are active.
        Assert.Equal(2, Engine.objects.Count(g => g.name == "Enemy(Clone)" && g.activeSelf));
        Assert.Equal(1, Engine.objects.Count(g => g.name == "Animal(Clone)" && g.activeSelf));
        Play.input("scene SingleBattle");
        // Reloading through a command keeps the saved flags, because Play.scene is not called, so
        // no help is left to show.
        Assert.False(HelpManager.Instance.IsAnyHelpToShow);
    }

    [Fact]
    public void aControlHiddenBeforeItsTurnLeavesTheQueueAndOneHiddenWhileShownIsForcedOn()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        // FireButton is hidden before the hints start, so its hints drop out of the queue.
        // ChangeGunButton, hidden while its hint shows, is turned back on and then hidden again
        // once the hint is dismissed.
        Play.find("FireButton").SetActive(false);
        Play.input("tap ObjectiveOkButton", "wait 1.1");
        Play.find("ChangeGunButton").SetActive(false);
        Play.input("wait 0.1");
        Assert.True(Play.find("ChangeGunButton").activeSelf);
        Play.input("tap HelpOkButton", "wait 2.1");
        Assert.False(Play.find("ChangeGunButton").activeSelf);
        Play.input("drag SwipeHint", "wait 4.1", "drag MoveHelpArea", "wait 2.6");
        Assert.Null(hint());
        Assert.True(OpponentWavesManager.Instance.isAnyWaveGeneratedOnce());
    }

    [Fact]
    public void coverFightWavesUseTheDifficultyOfTheLevelAndItsSpawnPoints()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, 4);
        // Level index 4 uses level 0's spawn points. One wave with True and one with False give
        // three enemies in all and two animals.
        Play.input("scene CoverFight", "call OpponentWavesManager generateWave True", "call OpponentWavesManager generateWave False");
        Vector3[] points = { Play.find("EnemyPoint0_0").transform.position, Play.find("EnemyPoint0_1").transform.position };
        GameObject[] enemies = Engine.objects.Where(g => g.name == "Enemy(Clone)").ToArray();
        Assert.Equal(3, enemies.Length);
        Assert.All(enemies, e => Assert.Contains(e.transform.position, points));
        Assert.Equal(2, Engine.objects.Count(g => g.name == "Animal(Clone)"));
    }

    [Fact]
    public void aDifficultyWithoutPropertiesGivesNullAndLogs()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        GameDifficultyManager difficulty = GameDifficultyManager.Instance;
        Assert.Equal(DifficultyLevel.Hard, difficulty.getDifficultyProperties(DifficultyLevel.Hard).difficultyLevel);
        // Level info 4 maps to Medium.
        Assert.Equal(DifficultyLevel.Medium, difficulty.getDifficultyProperties(GameController.Instance.levelInfo[4]).difficultyLevel);
        // Keeping only the first entry leaves Hard unmatched, so the lookup logs the message and
        // returns null while the current properties stay Medium.
        difficulty.gameDifficultyProperties = difficulty.gameDifficultyProperties.Take(1).ToArray();
        Assert.Contains("No Difficulty found!!", Play.said(() => Assert.Null(difficulty.getDifficultyProperties(DifficultyLevel.Hard))));
        Assert.Equal(DifficultyLevel.Medium, difficulty.currentProperties.difficultyLevel);
    }
}
