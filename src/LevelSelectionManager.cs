/*
 * Drives the mode and level selection menus. Start gathers the level buttons from levelParent and
 * stores the counts in PlayerPrefs. Choosing a mode resets paging and refreshes lock states.
 * Paging offsets each button's label and unlock test by currentScreenIndex times
 * totalLevelsInSingleScreen. Choosing a level stores its absolute index and loads the weapon
 * selection scene after a short pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour
{
    public static LevelSelectionManager Instance;

    public GameObject levelParent;
    GameObject[] LevelsArray;
    public GameObject loadingImage;
    int selectedLevel;
    [Space]
    public GameObject levelsPanel;
    public GameObject gameModePanel;
    public int currentScreenIndex;
    [Header("Auto Generated Levels Manager")]
    public GameObject showLessLevelsButton;
    int selectedMode;
    public int totalLevelsInSingleScreen = 10;
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        LevelsArray = UtilityFunctions.GetAllChildren(levelParent, false);
        // Stores the number of buttons found, not the number of levels across all screens.
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_LEVELS, LevelsArray.Length);
        gameModePanel.SetActive(true);
        levelsPanel.SetActive(false);
        unlockLevels();
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_LEVELS_IN_SINGLE_SCREEN, totalLevelsInSingleScreen);
    }

    void unlockLevels()
    {
        // The unlocked count is kept per mode and defaults to 1, so the first level is always
        // open.
        int unlockedLevelsCount = PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_" + selectedMode, 1);
        for (int i = 0; i < LevelsArray.Length; i++)
        {
            // Child 1 is active exactly when the level is locked. On screen 1 with 10 per screen
            // and 13 unlocked, buttons 0 to 2 (levels 10 to 12) open and buttons 3 onward stay
            // locked.
            LevelsArray[i].transform.GetChild(1).gameObject.SetActive(i + currentScreenIndex * totalLevelsInSingleScreen >= unlockedLevelsCount);
            Button btn = LevelsArray[i].transform.GetChild(0).GetComponent<Button>();
            btn.interactable = i + currentScreenIndex * totalLevelsInSingleScreen < unlockedLevelsCount;

            if (!btn.interactable)
            {
                Image[] images = btn.GetComponentsInChildren<Image>();
                foreach (Image img in images)
                {
                    // Locked buttons are tinted grey and partly transparent; unlocked ones are
                    // reset to plain white below.
                    img.color = new Color(0.8f, 0.8f, 0.8f, 0.7f);
                }
            }
            else
            {
                Image[] images = btn.GetComponentsInChildren<Image>();
                foreach (Image img in images)
                {
                    img.color = new Color(1, 1, 1, 1);
                }
            }
        }
    }

    public void selectLevel(int selectedLevel)
    {
        SoundsManager.Instance.playButtonSound();
        this.selectedLevel = selectedLevel;
        // Saves the absolute zero-based level. Button 4 on screen 2 with 10 per screen gives 24.
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, selectedLevel + currentScreenIndex * totalLevelsInSingleScreen);
        loadingImage.SetActive(true);
        StartCoroutine(delay());
    }
    IEnumerator delay()
    {
        // Waits 0.3 seconds so the loading image can appear, then makes the ad network call before
        // loading the scene.
        yield return new WaitForSeconds(0.3f);
        AdNetwork.IronSource_Rewarded_Admob_Inter();
        SceneManager.LoadScene(PrefsConstants.WEAPON_SELECTION_SCENE_NAME);
    }

    public void SelectMode(int selectedMode)
    {
        SoundsManager.Instance.playButtonSound();
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_MODE, selectedMode);
        this.selectedMode = selectedMode;
        // Set to 1 because showLessLevels decrements it first, leaving screen 0, hiding the back
        // button and relabelling.
        currentScreenIndex = 1;
        showLessLevels();
        gameModePanel.SetActive(false);
        levelsPanel.SetActive(true);
        unlockLevels();
        UnlockAllManager.Instance.showUnlockAllLevelsDialog(false);
    }

    public void showMoreLevels()
    {
        currentScreenIndex++;
        if (currentScreenIndex > 0)
        {
            showLessLevelsButton.SetActive(true);
        }
        for (int i = 0; i < LevelsArray.Length; i++)
        {
            GameObject currentLevelButton = LevelsArray[i];
            // Labels are one-based, so button 0 on screen 1 with 10 per screen reads "11".
            currentLevelButton.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = (i + 1 + currentScreenIndex * totalLevelsInSingleScreen).ToString();
        }

        unlockLevels();
    }

    public void showLessLevels()
    {
        currentScreenIndex--;
        if (currentScreenIndex <= 0)
        {
            showLessLevelsButton.SetActive(false);
        }
        for (int i = 0; i < LevelsArray.Length; i++)
        {
            GameObject currentLevelButton = LevelsArray[i];
            currentLevelButton.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = (i + 1 + currentScreenIndex * totalLevelsInSingleScreen).ToString();
        }

        unlockLevels();
    }

    public void backToModeSelection()
    {
        gameModePanel.SetActive(true);
        levelsPanel.SetActive(false);

    }

    public void backToMainMenu()
    {
        SoundsManager.Instance.playButtonSound();
        loadingImage.SetActive(true);
        SceneManager.LoadScene(PrefsConstants.MAIN_MENU_SCENE_NAME);
    }

    /// <summary>
    /// Only redraws from the count already saved in PlayerPrefs.
    /// </summary>
    public void unlockAllLevels()
    {
        unlockLevels();
    }
}
