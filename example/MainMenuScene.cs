/*
 * Builds the main menu as code. LevelSelectionManager receives the mode panel, levels panel, level
 * parent, less-levels button and loading image, and every button calls back into it or into
 * UnlockAllManager.
 */
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The mode panel, the levels panel with ten level slots, the unlock-all dialog and the scroller.
    /// </summary>
    static void mainMenu()
    {
        soundsManager();
        GameObject canvas = make("Canvas");
        LevelSelectionManager levels = make("LevelSelectionManager").AddComponent<LevelSelectionManager>();
        UnlockAllManager unlockAll = make("UnlockAllManager").AddComponent<UnlockAllManager>();

        levels.gameModePanel = make("ModePanel", canvas);
        for (int i = 0; i < 4; i++)
        {
            // The loop variable is copied on each pass so each lambda keeps its own mode;
            // capturing i directly would give every button the final value 4.
            int mode = i;
            button("Mode" + mode, levels.gameModePanel, () => levels.SelectMode(mode));
        }
        button("HomeButton", levels.gameModePanel, levels.backToMainMenu);

        levels.levelsPanel = make("LevelsPanel", canvas);
        levels.levelParent = make("LevelParent", levels.levelsPanel);
        for (int i = 0; i < 10; i++)
        {
            int slot = i;
            GameObject levelSlot = make("Level" + (i + 1), levels.levelParent);
            // Slots are numbered from 1 in their names, but selectLevel gets the 0-based index:
            // LevelButton3 calls selectLevel(2).
            GameObject levelButton = button("LevelButton" + (i + 1), levelSlot, () => levels.selectLevel(slot));
            image("Frame" + (i + 1), levelButton);
            image("Stars" + (i + 1), levelButton);
            text("LevelNumber" + (i + 1), levelButton, (i + 1).ToString());
            image("Lock" + (i + 1), levelSlot);
        }
        button("MoreLevelsButton", levels.levelsPanel, levels.showMoreLevels);
        levels.showLessLevelsButton = button("LessLevelsButton", levels.levelsPanel, levels.showLessLevels);
        button("BackButton", levels.levelsPanel, levels.backToModeSelection);
        // The unlock-all dialog opens and closes through the same method, called with true or
        // false.
        button("UnlockAllLevelsButton", levels.levelsPanel, () => unlockAll.showUnlockAllLevelsDialog(true));

        unlockAll.unlockAllLevelsDialog = make("UnlockAllLevelsDialog", canvas, false);
        button("CloseDialogButton", unlockAll.unlockAllLevelsDialog, () => unlockAll.showUnlockAllLevelsDialog(false));

        make("LevelsScrollView", levels.levelsPanel).AddComponent<InfiniteLevelsScroller>();

        levels.loadingImage = image("LoadingImage", canvas, false);
    }
}
