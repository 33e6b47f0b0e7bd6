/*
 * Runs one gameplay scene from saved preferences. It reads the chosen mode and level, turns on
 * only that level's objects, places the player and starts the level timer. When the level is
 * failed or completed, it records stats and loads the result scene. Awake sets the static
 * Instance, and Start already reads it through isCoverFight, so the mode properties and level
 * setup need Awake to have run first. Pause and objective screens slow time to 0.001 instead of
 * stopping it, and the end-of-level waits use real time, so they still finish while time is
 * slowed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class GameController : MonoBehaviour {

	public static GameController Instance;

	/// <summary>
	/// -1 means the mode has not been read yet. The two mode properties load it from prefs on first
	/// use, and levelCompleted uses it directly as a key suffix.
	/// </summary>
	private int selectedModeIndex = -1;

	public float characterDisapperingTime = 3;

	public bool IsGroupBattle {
		get {
			if(selectedModeIndex == -1) {
				selectedModeIndex = PlayerPrefs.GetInt(PrefsConstants.SELECTED_MODE, 0);
			}
			// Modes 1 and 3 count as group battles and mode 2 is the cover fight. Any other value,
			// including the default 0, is neither.
			if(selectedModeIndex == 1 || selectedModeIndex == 3) {
				return true;
			}
			return false;
		}
	}

	public bool isCoverFight {
		get {
			if(selectedModeIndex == -1) {
				selectedModeIndex = PlayerPrefs.GetInt(PrefsConstants.SELECTED_MODE, 0);
			}
			if(selectedModeIndex == 2) {
				return true;
			}
			return false;
		}
	}

	public GameObject player;

	public LevelInfo[] levelInfo;

	public GameObject pauseScreen;
	public GameObject gameCompleteScreen;
	public GameObject gameFailedScreen;
	public Text levelFailedDescription;
	public GameObject objectiveScreen;
	public Text objectiveText;

	[Space]
	public WinningAnimationHandler winningAnimationHandler;

	public GameObject loadingImage;

	private bool isSoundOff = false;

	private int selectedLevel;

	[HideInInspector]
	public bool isShowingAnyDialog = false;

	private LevelInfo selectedLevelInfo;

	private int totalLevelsInSingleScreen;

	// Use this for initialization
	void Start () {

		
		selectedLevel = PlayerPrefs.GetInt (PrefsConstants.SELECTED_LEVEL, 0);
		totalLevelsInSingleScreen = PlayerPrefs.GetInt (PrefsConstants.TOTAL_LEVELS_IN_SINGLE_SCREEN, 10);
		// Cover fights put every configured level in one screen and save that count, so later
		// reads of the pref get the same value.
		if (Instance.isCoverFight) {
			totalLevelsInSingleScreen = levelInfo.Length;
			PlayerPrefs.SetInt(PrefsConstants.TOTAL_LEVELS_IN_SINGLE_SCREEN, totalLevelsInSingleScreen);
		}
		// Wraps the saved level into this screen's range. For example, level 13 with 10 levels per
		// screen becomes index 3.
		selectedLevel = selectedLevel % totalLevelsInSingleScreen;
		initLevel ();

		isSoundOff = PlayerPrefs.GetInt (PrefsConstants.IS_SOUND_ON, 1) == 0;

		// The saved total score starts at zero every time this scene starts.
		PlayerPrefs.SetInt (PrefsConstants.TOTAL_SCORE, 0);

	}

	void Awake() {
		Instance = this;
	}

	private void initLevel () {
		//Level parent setup
		for (int i = 0; i < levelInfo.Length; i++) {
			if (i == selectedLevel) {
				selectedLevelInfo = levelInfo [i];
			}
			// Only the chosen level's parent stays active, and all the others are switched off.
			levelInfo[i].parentLevel.SetActive (i == selectedLevel);
		}

		//Level content setup
		foreach (GameObject g in selectedLevelInfo.objectsToEnable) {
			g.SetActive (true);
		}

		foreach (GameObject g in selectedLevelInfo.objectsToDisable) {
			g.SetActive (false);
		}

		//Player setup
		player.transform.position = selectedLevelInfo.playerStartingPosition.position;
		player.transform.eulerAngles = selectedLevelInfo.playerStartingPosition.eulerAngles;

		//Timer setup
		selectedLevel = PlayerPrefs.GetInt (PrefsConstants.SELECTED_LEVEL, 0);
		if(selectedLevel < totalLevelsInSingleScreen) {
			Timer.Instance.startTimer (levelInfo [selectedLevel].timeToCompleteLevel);
		}else {
			// Past the first screen, the time is the last level's time plus an integer bonus.
			// Random.Range with int bounds 1 and 2 always returns 1. For example, level 25 with 10
			// per screen gives 50/11 = 4, so the result is the last level's time plus 5.
			Timer.Instance.startTimer (levelInfo [levelInfo.Length - 1].timeToCompleteLevel + (2 * selectedLevel / (totalLevelsInSingleScreen + 1)) + Random.Range(1, 2));
		}
	}

	//Level failed!!
	public void levelFailed (LevelFailedDetails levelFailedDetails) {

		int levelFailedCount = PlayerPrefs.GetInt (PrefsConstants.STATS_LEVEL_FAILED_COUNT, 0);
		PlayerPrefs.SetInt (PrefsConstants.STATS_LEVEL_FAILED_COUNT, ++levelFailedCount);

		if(levelFailedDetails == LevelFailedDetails.PlayerDied) {
			levelFailedDescription.text = LocalizationManager.instance.GetLocalizedValue ("level_failed_description");
		}else {
			levelFailedDescription.text = LocalizationManager.instance.GetLocalizedValue ("times_up");
		}

		// Status 1 marks a failure for the result scene. The completion path writes 0 just before
		// it loads the same scene.
		PlayerPrefs.SetInt (PrefsConstants.LEVEL_COMPLETE_STATUS, 1);
		PlayerPrefs.SetString (PrefsConstants.LEVEL_FAILED_REASON, levelFailedDescription.text);
		// The failed screen appears after 1 second and the scene loads after 3, both counted in
		// real time, so slowed time does not delay them.
		StartCoroutine (showLevelStatus(1, gameFailedScreen));

		StartCoroutine (levelFailedCoroutine (3));
	
	}

	IEnumerator levelFailedCoroutine(float delay) {

		yield return new WaitForSecondsRealtime (delay);
		SceneManager.LoadScene (PrefsConstants.GAME_COMPLETE_SCENE_NAME);

	}

	//Level completed!!
	public void levelCompleted () {

		int levelCompletedCount = PlayerPrefs.GetInt (PrefsConstants.STATS_LEVEL_COMPLETED_COUNT, 0);
		PlayerPrefs.SetInt (PrefsConstants.STATS_LEVEL_COMPLETED_COUNT, ++levelCompletedCount);

		int selectedLevel = PlayerPrefs.GetInt (PrefsConstants.SELECTED_LEVEL);
		// The best level is stored separately per mode by appending the mode index to the key.
		int maximumSelectedLevelForThisSargentLevel = PlayerPrefs.GetInt (PrefsConstants.STATS_MAXIMUM_SELECTED_LEVEL_FOR_SEARGENT_LEVEL + selectedModeIndex, 0);
		if (selectedLevel >= maximumSelectedLevelForThisSargentLevel) {

			// Keeps the stored value within 1 to 10. For example, level 0 saves 1 and level 14
			// saves 10.
			selectedLevel = Mathf.Clamp(selectedLevel, 1, 10);

			PlayerPrefs.SetInt (PrefsConstants.STATS_MAXIMUM_SELECTED_LEVEL_FOR_SEARGENT_LEVEL + selectedModeIndex, selectedLevel);

		}

		StartCoroutine (showLevelStatus(1, gameCompleteScreen));

		StartCoroutine (levelCompletedCoroutine (3));

	}

	public IEnumerator showLevelStatus(float delay, GameObject respectiveScreen) {
		
		yield return new WaitForSecondsRealtime (delay);
		isShowingAnyDialog = true;
		respectiveScreen.SetActive (true);
	}

	public void TimedLevelCompleted(float delay) {
		// Calls levelCompleted by its name string after the delay, so renaming that method breaks
		// this call.
		Invoke ("levelCompleted", delay);
	}

	IEnumerator levelCompletedCoroutine(float delay) {

		yield return new WaitForSecondsRealtime (delay);

		PlayerPrefs.SetInt (PrefsConstants.LEVEL_COMPLETE_STATUS, 0);
		SceneManager.LoadScene (PrefsConstants.GAME_COMPLETE_SCENE_NAME);
	}

	public void showObjectiveScreen() {
		objectiveScreen.SetActive (true);
		// A near-zero scale almost freezes gameplay without setting time to exactly zero.
		Time.timeScale = 0.001f;
	}

	public void objectiveScreenOkButton() {
		objectiveScreen.SetActive (false);
		SoundsManager.Instance.playButtonSound ();
		Timer.Instance.resumeTimer ();
		Time.timeScale = 1;
	}

	public void pauseButtonPressed () {

		isShowingAnyDialog = true;
		
		Time.timeScale = 0.001f;
		SoundsManager.Instance.playButtonSound ();
		AudioListener.volume = 0;
		pauseScreen.SetActive (true);
		
		// Game_Over_Ave & Advance_Home Ad switching by using toggle condition
		if(AdNetwork._is_AlternateAd_counter_home)
		{
			AdNetwork.Game_Over_Pause_Ads();
			
			AdNetwork.PreLoad_AdMobInterstitial();
			
			AdNetwork._is_AlternateAd_counter_home = false;
		}
		else
		{
			AdNetwork.showAdMobInterstitial();
			
			AdNetwork._is_AlternateAd_counter_home = true;
		}
	}

	public void resumeButtonPressed() {

		isShowingAnyDialog = false;

		Time.timeScale = 1;

		// Volume comes back only if sound was on when the scene started, while pausing always
		// mutes it.
		if (!isSoundOff) {
			AudioListener.volume = 1;
		}

		SoundsManager.Instance.playButtonSound ();
		pauseScreen.SetActive (false);

	}

	public LevelInfo getSelectedLevelInfo() {
		return selectedLevelInfo;
	}

	public Transform getPartnerTransform() {
		return selectedLevelInfo.playerPartnerPosition;
	}

	public Transform getPlayerTransform() {
		return player.transform;
	}

	public void dialogHidden () {
		isShowingAnyDialog = false;
	}

	public void dialogShown () {
		isShowingAnyDialog = true;
	}

	public int getAvailableCoversLayersMask(string gameObjectTag) {
		int availableLayer = CoverShooter.Layers.Cover;
		// The player in a cover fight uses its own cover layer, and everything else uses the
		// shared cover layer.
		if(Instance.isCoverFight && gameObjectTag.Equals("Player")) {
			availableLayer = CoverShooter.Layers.PlayerCover;
		}
		return availableLayer;
	}
}
