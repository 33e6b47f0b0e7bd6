/*
 * Drives the end-of-level screen from values saved in PlayerPrefs. A stored status of 0 shows the
 * complete screen, pays out coins, may unlock the next level and may show the rate-us dialog. A
 * status of 1 shows the failed screen with the saved reason. Music starts after a delay, and the
 * buttons either move the saved level forward and return to the menu, reload the battle scene for
 * the saved mode, or go straight back to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameComplete : MonoBehaviour
{

    public GameObject gameCompleteScreen;
    public GameObject gameFailedScreen;
    public Text levelFailedDescription;
    public Text gameFailedHeading;
    public GameObject loadingImage;
    public GameObject rateUsDialog;

    int levelFailedScienario;

    int levelCompleteStatus;
    int selectedLevel;
    int selectedMode;

    public int totalCoinsOnLevelComplete = 200;

    public Text currencyText;

    [Header("Game Complete Sound")]
    public AudioSource backgroundSound;
    public float backgroundSoundTime;
    
    void Start()
    {
        selectedLevel = PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL, 0);
        selectedMode = PlayerPrefs.GetInt(PrefsConstants.SELECTED_MODE, 0);
        levelCompleteStatus = PlayerPrefs.GetInt(PrefsConstants.LEVEL_COMPLETE_STATUS, 0);
        // Resets the time scale to 1 so that scaled timers, such as the Invoke below, run at
        // normal speed.
        Time.timeScale = 1;
        // Any status other than 0 or 1 shows neither screen.
        switch (levelCompleteStatus)
        {
            case 0:
                levelCompleted();
                showRateUsDialog();
                break;
            case 1:
                levelFailed();
                break;
        }

        Invoke("startGameCompleteMusic", backgroundSoundTime);
        // Read after levelCompleted has run, so the shown total already includes this level's
        // coins.
        currencyText.text = PlayerPrefs.GetInt(PrefsConstants.TOTAL_CURRENCY, 0).ToString();
    }

    void startGameCompleteMusic() {
        // Replaces whatever backgroundSound was assigned with this object's own AudioSource.
        backgroundSound = GetComponent<AudioSource>();
        backgroundSound.Play();
    }
    void showRateUsDialog() {
        int rateUsCount = PlayerPrefs.GetInt(PrefsConstants.RATE_US_DIALOG_COUNT, 0);
        // The stored counter cycles 0, 1, 2, 3 and then wraps to 1. Starting from 0, the dialog
        // shows on the first completion and afterwards on every third one, when the stored value
        // is 3.
        if (rateUsCount % 3 == 0)
        {
            rateUsDialog.SetActive(true);
        }
        rateUsCount++;
        if (rateUsCount > 3) {
            rateUsCount = 1;
        }
        PlayerPrefs.SetInt(PrefsConstants.RATE_US_DIALOG_COUNT,rateUsCount);
    }

    public void rateNow() {
        rateUsDialog.SetActive(true);
    }

    public void LikeLaterRateUsDialog()
    {
        rateUsDialog.SetActive(false);
    }

    public void Like_It()
    {
        Application.OpenURL(AdNetwork.rateUsLink());
        rateUsDialog.SetActive(false);
    }
    public void levelFailed() {
         levelFailedDescription.text = PlayerPrefs.GetString(PrefsConstants.LEVEL_FAILED_REASON, string.Empty);
        gameFailedScreen.SetActive(true);
    }

    public void nextLevel()
    {
        SoundsManager.Instance.playButtonSound();
        selectedLevel = PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL, 0);
        // Only the saved level advances; the main menu scene is loaded, not the next battle.
        selectedLevel++;
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, selectedLevel);       
        SceneManager.LoadScene(PrefsConstants.MAIN_MENU_SCENE_NAME);
    }

    public void levelCompleted()
    {
        gameCompleteScreen.SetActive(true);
        int selectedLevel = PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL, 0);
        int currentCurrency = PlayerPrefs.GetInt(PrefsConstants.TOTAL_CURRENCY, 0);
        currentCurrency += totalCoinsOnLevelComplete;
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_CURRENCY, currentCurrency);
        // The unlocked count is stored per mode and defaults to 1. Levels are zero-based, so a
        // count of 3 means levels 0 to 2 are open.
        int unlockedLevelCount = PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT + "_" + selectedMode, 1);
        // Unlocks only when the highest open level is finished: a count of 3 with level 2 becomes
        // 4, while replaying level 1 changes nothing.
        if (unlockedLevelCount - 1 == selectedLevel)
        {
            unlockedLevelCount++;
            PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT+"_"+selectedMode, unlockedLevelCount);
            Debug.Log("unlocked levels count " + unlockedLevelCount);
        }
    }

    public void restartLevel()
    {
        SoundsManager.Instance.playButtonSound();
        loadingImage.SetActive(true);
        // Mode 2 and any other unlisted value fall through to the cover fight scene.
        if (selectedMode == 0)
        {
            SceneManager.LoadScene(PrefsConstants.SINGLE_BATTLE_SCENE_NAME);
        }
        else if (selectedMode == 1)
        {
            SceneManager.LoadScene(PrefsConstants.GROUP_BATTLE_SCENE_NAME);
        }
        else if(selectedMode == 3)
        {
            SceneManager.LoadScene(PrefsConstants.TOP_DOWN_SCENE_NAME);
        }
        else
        {
            SceneManager.LoadScene(PrefsConstants.COVER_FIGHT_SCENE_NAME);
        }
    }

    public void backToMainMenu()
    {
        SoundsManager.Instance.playButtonSound();
        loadingImage.SetActive(true);
        SceneManager.LoadScene(PrefsConstants.MAIN_MENU_SCENE_NAME);
    }
}
