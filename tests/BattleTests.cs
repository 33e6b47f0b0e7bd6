/*
 * Plays battle scenes through Play's scene loads and scripted commands ("scene", "wait", "tap",
 * "call"), then checks layouts, timer text, Time.timeScale, AudioListener.volume, stored
 * PlayerPrefs and the next scene. Prefs that shape a battle are written while the main menu is
 * loaded and before the battle is requested. Each delayed effect is bracketed between two waits.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Loads the main menu, stores the level, then requests the battle scene, so the level is in
    /// place when that scene is built.
    /// </summary>
    static void battle(string scene, int level)
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, level);
        Play.input("scene " + scene);
    }

    /// <summary>
    /// TimerText shows minutes and seconds, e.g. 01:10.
    /// </summary>
    static string timer()
    {
        return Play.get<Text>("TimerText").text;
    }

    static string scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void levelStartShowsOnlyItsLayoutPlacesThePlayerAndStartsItsTime()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, 1);
        // A nonzero score lets the later check show that entering the battle resets it to 0.
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_SCORE, 40);
        Play.input("scene " + PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        // Of Layout0 to Layout9, only Layout1, matching level 1, may be active.
        for (int i = 0; i < 10; i++) Assert.Equal(i == 1, Play.find("Layout" + i).activeSelf);
        Assert.True(Play.find("Bonus1").activeSelf);
        Assert.False(Play.find("Wall1").activeSelf);
        Assert.Equal(new Vector3(10, 0, 0), Play.find("Player").transform.position);
        Assert.Equal(new Vector3(0, 9, 0), Play.find("Player").transform.eulerAngles);
        Assert.Equal("01:10", timer());
        // The -1 default tells a stored 0 from a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt(PrefsConstants.TOTAL_SCORE, -1));
        Assert.Equal(Layers.Cover, Play.get<GameController>("GameController").getAvailableCoversLayersMask("Player"));
    }

    [Fact]
    public void levelPastOneScreenReusesItsLayoutWithTheLastTimeAndExtraSeconds()
    {
        // Level 13 lies past the ten layouts: it expects Layout3 and a limit of 02:33 rather than
        // level 1's 01:10.
        battle(PrefsConstants.SINGLE_BATTLE_SCENE_NAME, 13);
        Assert.True(Play.find("Layout3").activeSelf);
        Assert.False(Play.find("Layout9").activeSelf);
        Assert.Equal("02:33", timer());
    }

    [Fact]
    public void coverFightGivesOnlyThePlayerThePlayerCoverLayer()
    {
        Play.scene(PrefsConstants.COVER_FIGHT_SCENE_NAME);
        GameController game = Play.get<GameController>("GameController");
        Assert.Equal(Layers.PlayerCover, game.getAvailableCoversLayersMask("Player"));
        Assert.Equal(Layers.Cover, game.getAvailableCoversLayersMask("PlayerFriends"));
    }

    [Fact]
    public void objectiveHoldsTheTimerUntilOkAndTimesUpFailsTheLevel()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        Play.input("wait 2");
        Assert.True(Play.find("ObjectiveScreen").activeSelf);
        // Engine.frame scales each frame by timeScale, so two seconds at 0.001 come to about 0.002
        // s of game time and the timer stays at 01:00.
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal("01:00", timer());
        Play.input("tap ObjectiveOkButton", "wait 1");
        Assert.False(Play.find("ObjectiveScreen").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("00:58", timer());
        // After 58.8 s more the timer shows 00:00 while the failure text is still empty; the text
        // appears within the next 0.3 s.
        Play.input("wait 58.8");
        Assert.Equal("00:00", timer());
        Assert.Equal("", Play.get<Text>("LevelFailedDescription").text);
        Play.input("wait 0.3");
        Assert.Equal("Time's up!", Play.get<Text>("LevelFailedDescription").text);
        Assert.False(Play.find("GameFailedScreen").activeSelf);
        // The failed screen follows within a further second, and the result scene within two more.
        Play.input("wait 1");
        Assert.True(Play.find("GameFailedScreen").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.LEVEL_COMPLETE_STATUS));
        Assert.Equal("Time's up!", PlayerPrefs.GetString(PrefsConstants.LEVEL_FAILED_REASON));
        Play.input("wait 2");
        Assert.Equal(PrefsConstants.GAME_COMPLETE_SCENE_NAME, scene());
    }

    [Fact]
    public void playerDiedFailsWithItsReasonOnRealTimeThenLoadsTheResult()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        // ObjectiveOkButton is never tapped, so the slowed time scale seen in the objective test
        // still applies. The failed screen still appears between 0.9 and 1.1 s, so this delay runs
        // on unscaled time.
        Play.input("call GameController levelFailed PlayerDied", "wait 0.9");
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.STATS_LEVEL_FAILED_COUNT));
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.LEVEL_COMPLETE_STATUS));
        Assert.Equal("You died! The level is failed.", PlayerPrefs.GetString(PrefsConstants.LEVEL_FAILED_REASON));
        Assert.False(Play.find("GameFailedScreen").activeSelf);
        Play.input("wait 0.2");
        Assert.True(Play.find("GameFailedScreen").activeSelf);
        Play.input("wait 2");
        Assert.Equal(PrefsConstants.GAME_COMPLETE_SCENE_NAME, scene());
    }

    [Fact]
    public void timedCompletionRecordsTheModesBestLevelShowsTheScreenAndLoadsTheResult()
    {
        string best = PrefsConstants.STATS_MAXIMUM_SELECTED_LEVEL_FOR_SEARGENT_LEVEL;
        battle(PrefsConstants.GROUP_BATTLE_SCENE_NAME, 13);
        // Status is preset to 1 so the end can show it cleared to 0 once the result scene loads.
        PlayerPrefs.SetInt(PrefsConstants.LEVEL_COMPLETE_STATUS, 1);
        // The objective is dismissed first so time runs at full scale; the completed count then
        // rises between 1.9 and 2.1 s, matching the argument 2.
        Play.input("tap ObjectiveOkButton", "call GameController TimedLevelCompleted 2", "wait 1.9");
        Assert.Equal(0, PlayerPrefs.GetInt(PrefsConstants.STATS_LEVEL_COMPLETED_COUNT));
        Play.input("wait 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.STATS_LEVEL_COMPLETED_COUNT));
        // Only the key ending in 1 is written, with 10; the one ending in 0 stays missing, hence
        // its -1 default.
        Assert.Equal(10, PlayerPrefs.GetInt(best + "1"));
        Assert.Equal(-1, PlayerPrefs.GetInt(best + "0", -1));
        Play.input("wait 1");
        Assert.True(Play.find("GameCompleteScreen").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.LEVEL_COMPLETE_STATUS));
        Play.input("wait 2");
        Assert.Equal(0, PlayerPrefs.GetInt(PrefsConstants.LEVEL_COMPLETE_STATUS));
        Assert.Equal(PrefsConstants.GAME_COMPLETE_SCENE_NAME, scene());
    }

    [Fact]
    public void pauseMutesAndAlternatesAdsResumeRestoresAndRestartReloadsTheLevel()
    {
        Play.scene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        Play.input("tap ObjectiveOkButton");
        // The alternation flag's start value is read, not assumed; each pause flips it.
        bool home = AdNetwork._is_AlternateAd_counter_home;
        string first = Play.said(() => Play.input("tap PauseButton"));
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Play.find("PauseScreen").activeSelf);
        Assert.Equal(!home, AdNetwork._is_AlternateAd_counter_home);
        Play.input("tap ResumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Play.find("PauseScreen").activeSelf);
        string second = Play.said(() => Play.input("tap PauseButton"));
        Assert.Equal(home, AdNetwork._is_AlternateAd_counter_home);
        // When the flag starts true, the first pause asks for Game_Over_Pause_Ads and the second
        // for showAdMobInterstitial; when it starts false, the other way round.
        Assert.Equal(home, first.Contains("Game_Over_Pause_Ads"));
        Assert.Equal(!home, first.Contains("showAdMobInterstitial"));
        Assert.Equal(!home, second.Contains("Game_Over_Pause_Ads"));
        Assert.Equal(home, second.Contains("showAdMobInterstitial"));
        // Restart reloads the same battle with the pause screen gone, the objective screen back
        // and sound on.
        Play.input("tap RestartButton");
        Assert.Equal(PrefsConstants.SINGLE_BATTLE_SCENE_NAME, scene());
        Assert.False(Play.find("PauseScreen").activeSelf);
        Assert.True(Play.find("ObjectiveScreen").activeSelf);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void soundOffStaysMutedOnResumeAndMainMenuLeavesAtFullTime()
    {
        Play.scene(PrefsConstants.MAIN_MENU_SCENE_NAME);
        // Sound is switched off in prefs before the battle, so resume restores time scale but
        // keeps volume at 0.
        PlayerPrefs.SetInt(PrefsConstants.IS_SOUND_ON, 0);
        Play.input("scene " + PrefsConstants.SINGLE_BATTLE_SCENE_NAME, "tap ObjectiveOkButton", "tap PauseButton", "tap ResumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Play.find("PauseScreen").activeSelf);
        // Leaving through the main menu must restore full time scale, since pausing had set it to
        // 0.001.
        Play.input("tap PauseButton", "tap MainMenuButton");
        Assert.Equal(PrefsConstants.MAIN_MENU_SCENE_NAME, scene());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
    }
}
