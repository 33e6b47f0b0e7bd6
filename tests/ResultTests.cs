/*
 * Checks the level-result screen end to end. Each test seeds player preferences through the result
 * helper, loads the result scene through the test driver, and then checks the screen shown,
 * currency text, saved unlock count, audio and navigation. As the tests use it, status 0 means a
 * completed level and 1 a failed one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
    /// <summary>
    /// The unlock count key is suffixed with "_" and the mode, so each mode keeps its own count.
    /// The failure reason is written even for completions, where it isn't shown.
    /// </summary>
    static void result(int mode, int level, int unlocked, int status = 0)
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_MODE, mode);
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, level);
        PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_" + mode, unlocked);
        PlayerPrefs.SetInt(PrefsConstants.LEVEL_COMPLETE_STATUS, status);
        PlayerPrefs.SetString(PrefsConstants.LEVEL_FAILED_REASON, "Time's up");
        Play.input("scene " + PrefsConstants.GAME_COMPLETE_SCENE_NAME);
    }

    static string scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void completingTheHighestLevelAddsCoinsUnlocksTheNextAndPlaysMusicAndCounter()
    {
        // Level 3 with 4 unlocked is the last unlocked level, so completing it raises the count to
        // 5.
        result(2, 3, 4);
        Assert.True(Play.find("GameCompleteScreen").activeSelf);
        Assert.Equal("200", Play.get<Text>("CurrencyText").text);
        Assert.Equal(5, PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_2"));
        Assert.True(Play.get<AudioSource>("CoinsEarned").isPlaying);
        // After 0.9 s the counter has reached 200 and its sound has stopped. The completion music
        // starts only after another 0.1 s.
        Play.input("wait 0.9");
        Assert.Equal("200", Play.get<Text>("CoinsEarned").text);
        Assert.False(Play.get<AudioSource>("CoinsEarned").isPlaying);
        Assert.False(Play.get<AudioSource>("GameComplete").isPlaying);
        Play.input("wait 0.1");
        Assert.True(Play.get<AudioSource>("GameComplete").isPlaying);
        Assert.True(Play.find("RateUsDialog").activeSelf);
        // Later hides the dialog and RateNow reopens it. LikeIt logs an open-URL call, which is
        // captured by Play.said, and then closes the dialog.
        Play.input("tap LaterButton");
        Assert.False(Play.find("RateUsDialog").activeSelf);
        Play.input("tap RateNowButton");
        Assert.True(Play.find("RateUsDialog").activeSelf);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.shooting.gun", Play.said(() => Play.input("tap LikeItButton")));
        Assert.False(Play.find("RateUsDialog").activeSelf);
        Play.input("tap NextLevelButton");
        Assert.Equal(4, PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL));
        Assert.Equal(PrefsConstants.MAIN_MENU_SCENE_NAME, scene());
    }

    [Fact]
    public void replayingALowerLevelUnlocksNothing()
    {
        // Level 2 is below the 5 unlocked levels, so the count stays at 5 while coins are still
        // added.
        result(1, 2, 5);
        Assert.Equal(200, PlayerPrefs.GetInt(PrefsConstants.TOTAL_CURRENCY));
        Assert.Equal(5, PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_1"));
    }

    [Fact]
    public void failedLevelShowsTheSavedReasonWithoutCoinsOrRateUs()
    {
        result(0, 0, 1, 1);
        Assert.True(Play.find("GameFailedScreen").activeSelf);
        Assert.False(Play.find("RateUsDialog").activeSelf);
        Assert.Equal("Time's up", Play.get<Text>("LevelFailedDescription").text);
        Assert.Equal("0", Play.get<Text>("CurrencyText").text);
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_0"));
        Play.input("tap MainMenuButton");
        Assert.Equal(PrefsConstants.MAIN_MENU_SCENE_NAME, scene());
    }

    [Fact]
    public void rateUsDialogShowsOnTheFirstCompletionAndThenEveryThird()
    {
        // Each pass reads the dialog state and counter before reloading the scene. The counts
        // 1,2,3,1,2 show that the counter wraps after 3, and the dialog is shown only when the
        // counter reads 1.
        result(0, 0, 1);
        int[] counts = new int[5];
        bool[] shown = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            shown[i] = Play.find("RateUsDialog").activeSelf;
            counts[i] = PlayerPrefs.GetInt(PrefsConstants.RATE_US_DIALOG_COUNT);
            Play.input("scene " + PrefsConstants.GAME_COMPLETE_SCENE_NAME);
        }
        Assert.Equal(new[] { true, false, false, true, false }, shown);
        Assert.Equal(new[] { 1, 2, 3, 1, 2 }, counts);
    }

    [Fact]
    public void restartLoadsTheBattleSceneOfTheSavedMode()
    {
        // Index 4 maps to CoverFight, the same scene as index 2.
        string[] scenes = { "SingleBattle", "GroupBattle", "CoverFight", "TopDown", "CoverFight" };
        for (int mode = 0; mode < scenes.Length; mode++)
        {
            result(mode, 0, 1);
            Play.input("tap RestartButton");
            Assert.Equal(scenes[mode], scene());
        }
    }

    [Fact]
    public void coinCounterStopsExactlyAtAValueNotAMultipleOfTen()
    {
        result(0, 0, 1);
        // The limit is changed after the scene loads. Thirty samples 0.02 s apart cover 0.6 s, and
        // the count passes 250 but stops at 255 rather than 260.
        Play.get<CoinCounter>("CoinsEarned").maxValue = 255;
        string[] shown = new string[30];
        for (int i = 0; i < 30; i++)
        {
            Play.input("wait 0.02");
            shown[i] = Play.get<Text>("CoinsEarned").text;
        }
        Assert.Contains("250", shown);
        Assert.Equal("255", shown[29]);
        Assert.False(Play.get<AudioSource>("CoinsEarned").isPlaying);
    }
}
