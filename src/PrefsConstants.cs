/// <summary>
/// PlayerPrefs keys and scene names shared by the scripts.
/// </summary>
public static class PrefsConstants
{
    /// <summary>
    /// Scene names; Scenes.register keys Engine.scenes by the main menu, weapon selection and game
    /// complete names.
    /// </summary>
    public const string MAIN_MENU_SCENE_NAME = "MainMenu";
    public const string WEAPON_SELECTION_SCENE_NAME = "WeaponSelection";
    public const string SINGLE_BATTLE_SCENE_NAME = "SingleBattle";
    public const string GROUP_BATTLE_SCENE_NAME = "GroupBattle";
    public const string COVER_FIGHT_SCENE_NAME = "CoverFight";
    public const string TOP_DOWN_SCENE_NAME = "TopDown";
    public const string GAME_COMPLETE_SCENE_NAME = "GameComplete";

    /// <summary>
    /// PlayerPrefs keys; each value equals its constant's name, except the three further down whose
    /// value adds a trailing underscore.
    /// </summary>
    public const string SELECTED_LEVEL = "SELECTED_LEVEL";
    public const string SELECTED_MODE = "SELECTED_MODE";
    public const string SELECTED_PARTNER = "SELECTED_PARTNER";
    public const string TOTAL_LEVELS = "TOTAL_LEVELS";
    public const string TOTAL_LEVELS_IN_SINGLE_SCREEN = "TOTAL_LEVELS_IN_SINGLE_SCREEN";
    public const string UNLOCKED_LEVELS_COUNT = "UNLOCKED_LEVELS_COUNT";
    public const string UNLOCKED_ALL_LEVELS = "UNLOCKED_ALL_LEVELS";
    public const string UNLOCKED_ALL_WEAPONS = "UNLOCKED_ALL_WEAPONS";
    public const string UNLOCKED_ALL_PARTNERS = "UNLOCKED_ALL_PARTNERS";
    public const string HAS_WEAPON = "HAS_WEAPON_";
    public const string HAS_PARTNER = "HAS_PARTNER_";
    /// <summary>
    /// CurrentCash reads this with a default of 0 and adds each purchased amount to it, so with no
    /// saved value the count starts at zero.
    /// </summary>
    public const string TOTAL_CURRENCY = "TOTAL_CURRENCY";
    public const string TOTAL_SCORE = "TOTAL_SCORE";
    /// <summary>
    /// Stored as an int; SoundsManager plays the button sound only when it reads 1, with 1 as the
    /// default, so a missing key means on and any other value mutes.
    /// </summary>
    public const string IS_SOUND_ON = "IS_SOUND_ON";
    public const string LEVEL_COMPLETE_STATUS = "LEVEL_COMPLETE_STATUS";
    public const string LEVEL_FAILED_REASON = "LEVEL_FAILED_REASON";
    public const string RATE_US_DIALOG_COUNT = "RATE_US_DIALOG_COUNT";
    public const string START_HELP_SHOWN_ONCE = "START_HELP_SHOWN_ONCE";
    public const string STATS_LEVEL_FAILED_COUNT = "STATS_LEVEL_FAILED_COUNT";
    public const string STATS_LEVEL_COMPLETED_COUNT = "STATS_LEVEL_COMPLETED_COUNT";
    public const string STATS_MAXIMUM_SELECTED_LEVEL_FOR_SEARGENT_LEVEL = "STATS_MAXIMUM_SELECTED_LEVEL_FOR_SEARGENT_LEVEL_";
    public const string STATS_TOTAL_HEAD_SHOTS_COUNT = "STATS_TOTAL_HEAD_SHOTS_COUNT";
}
