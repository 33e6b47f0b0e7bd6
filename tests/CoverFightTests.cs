/*
 * Plays cover-fight levels picked through the main menu's saved level index. It checks which
 * covers, triggers and enemy covers each level and step activates, how shifting walks the player
 * to the next cover under AI control, and how level numbers map to level data. The ai helper
 * asserts that the fighter brain, AI movement, AI cover and the handler's AI flag all agree, then
 * returns that shared state.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoverFightTests
{
    static CoverFightHandler covers { get { return Play.get<CoverFightHandler>("CoverFightHandler"); } }

    /// <summary>
    /// Setting the level after the main menu loads keeps it, since Play.scene clears prefs only
    /// before loading.
    /// </summary>
    static void level(int number)
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, number);
        Play.input("scene " + PrefsConstants.COVER_FIGHT_SCENE_NAME, "tap ObjectiveOkButton");
    }

    static bool on(string name) { return Play.find(name).activeSelf; }

    static Vector3 at(string name) { return Play.find(name).transform.position; }

    static bool ai()
    {
        bool brain = Play.get<FighterBrain>("Player").enabled;
        // Compares three copies of the brain flag with the three other flags, so any mismatch
        // fails here.
        Assert.Equal(new[] { brain, brain, brain }, new[] { Play.get<AIMovement>("Player").enabled, Play.get<AICover>("Player").enabled, covers.isMovingWithAi });
        return brain;
    }

    [Fact]
    public void startKeepsTheLevelsFirstCoverAndShiftingWalksThePlayerToTheNextWithTheAi()
    {
        level(0);
        Assert.True(on("HurdleCover0") && on("Hurdle1") && on("CoverTrigger0_0") && on("EnemyCover0_0"));
        Assert.False(on("HurdleCover1") || on("EnvironmentCover1") || on("EnvironmentCover2") || on("CoverTrigger0_3") || on("EnemyCover0_1"));
        Assert.DoesNotContain(Play.find("MovementJoystick").GetComponentsInChildren<Image>(), i => i.enabled);
        // The expected percentages fit (index + 1) * 100 / count: index 0 of 4 gives 25, index 1
        // gives 50 and index 3 gives 100.
        Assert.Equal(25, covers.getCurrentCoverPercentage());
        Play.input("call CoverFightHandler shiftPlayerCover");
        Assert.True(ai());
        Assert.False(on("CoverTrigger0_0") || on("EnemyCover0_0"));
        Assert.True(on("CoverTrigger0_1") && on("EnemyCover0_1"));
        Assert.Equal(new[] { 50, 4, 1 }, new[] { covers.getCurrentCoverPercentage(), covers.getTotalCoverCount(), covers.getCurrentCoverIndex() });
        // After 3.1 seconds the player is expected at the next cover position with AI turned off.
        Play.input("wait 3.1");
        Assert.False(ai());
        Assert.Equal(at("CoverPosition0_1"), at("Player"));
        Play.input("tap HelpOkButton", "wait 2.5", "drag SwipeHint", "wait 4.5");
        Assert.Equal("Tap to fire.", Play.get<Text>("HelpText").text);
    }

    [Fact]
    public void aiStaysOnAndIsAskedAgainUntilThePlayerIsAtTheCover()
    {
        level(0);
        Play.input("call CoverFightHandler shiftPlayerCover");
        AIMovement walk = Play.get<AIMovement>("Player");
        // Pins the walk target at the player's current spot. The check after the wait then shows
        // that the handler keeps AI on and resets the target to the cover while the player is
        // elsewhere.
        walk.Target = at("Player");
        Play.input("wait 3.1");
        Assert.True(ai());
        Assert.Equal(at("CoverPosition0_1"), walk.Target);
        Play.input("wait 3");
        Assert.False(ai());
    }

    [Fact]
    public void shiftingAtTheLastCoverDoesNothing()
    {
        level(0);
        Play.input("call CoverFightHandler shiftPlayerCover", "call CoverFightHandler shiftPlayerCover", "call CoverFightHandler shiftPlayerCover");
        // Placing the player directly at the last cover turns AI off. The extra shift then leaves
        // index 3 and its triggers unchanged.
        Play.find("Player").transform.position = at("CoverPosition0_3");
        Play.input("wait 3.1", "call CoverFightHandler shiftPlayerCover");
        Assert.False(ai());
        Assert.True(on("CoverTrigger0_3") && on("EnemyCover0_3"));
        Assert.Equal(new[] { 100, 3 }, new[] { covers.getCurrentCoverPercentage(), covers.getCurrentCoverIndex() });
    }

    [Fact]
    public void levelNumbersWrapOverTheLevelInfosForCoversAndSpawnPoints()
    {
        level(3);
        Assert.True(on("HurdleCover1") && on("CoverTrigger1_0"));
        Assert.False(on("HurdleCover0") || on("CoverTrigger1_1") || on("EnemyCover1_1"));
        Vector3[] points = { at("EnemyPoint1_0"), at("EnemyPoint1_1") };
        Vector3[] picked = new Vector3[30];
        // All thirty draws must be one of level 3's two spawn points, and the second point must
        // come up at least once.
        for (int i = 0; i < picked.Length; i++) picked[i] = covers.getRandomEnemyInstanstiatingPoint();
        Assert.All(picked, p => Assert.Contains(p, points));
        Assert.Contains(points[1], picked);
    }

    [Fact]
    public void playerHealthGrowsByTheBonusOfTheUnwrappedLevel()
    {
        // Level 12 gives 1600 for both current and maximum health.
        level(12);
        CharacterHealth health = Play.get<CharacterHealth>("Player");
        Assert.Equal(new[] { 1600f, 1600f }, new[] { health.Health, health.MaxHealth });
    }
}
