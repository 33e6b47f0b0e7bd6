/*
 * Runs a cover-to-cover fight. On start it picks the selected level's cover sequence, hides the
 * environment's covers and every player cover after the first, hides the movement joystick and
 * raises the player's health by a level-based amount. Each shiftPlayerCover call advances the
 * shared currentPositionIndex, switches on the player's AI components to walk to the next standing
 * position, and swaps which opponent covers are active. disablePlayerAIMovement then checks
 * arrival on a timer and turns the AI components back off once the player is close enough. The
 * static Instance set in Awake lets other code trigger moves and read progress.
 */
using UnityEngine;
using CoverShooter;
using UnityEngine.UI;

public class CoverFightHandler : MonoBehaviour {
    public static CoverFightHandler Instance;
    public GameObject player;
    public CoverFightLevelInfoExtended[] coverFightLevelInfo;
    PlayerCoverSetting[] playerCovers;
    public GameObject[] environmentWithCovers;
    public GameObject[] objectsToDisableForCoverFight;
    public GameObject movementJoystick;


    /// <summary>
    /// Index into playerCovers of the cover the player is at. It starts at 0 and only grows, one
    /// step per shiftPlayerCover, up to the last index.
    /// </summary>
    int currentPositionIndex = 0;
    FighterBrain fighterBrain;
    AIMovement aiMovement;
    AICover aiCover;

    [System.Serializable]
    public struct PlayerCoverSetting
    {
        public GameObject coverTrigger;
        public Transform coverStandingPosition;
        public GameObject[] opponentsCoverDisable;
        public GameObject[] opponentsCoverEnable;
    }

    [System.Serializable]
    public struct CoverFightLevelInfoExtended
    {
        public PlayerCoverSetting[] playerCoverSetting;
        public Transform[] EnemyInstanstiatingPoint;
        public GameObject[] hurdlesObjects;
    }
    /// <summary>
    /// True from a shiftPlayerCover call until disablePlayerAIMovement finds the player within
    /// distanceToCoverThresold of the standing position.
    /// </summary>
    public bool isMovingWithAi = false;
    public float distanceToCoverThresold = 1.0f;
    public float AiMovementStoppingTime = 3.0f;

    [Header("Auto Health Manager")]
    public int autoHealthLevelCounts = 10;
    public int autoHealthIncreaseFactor = 500;

    private void Awake()
    {
        Instance = this;
    }

    void Start () {
        fighterBrain = player.GetComponent<FighterBrain>();
        aiMovement = player.GetComponent<AIMovement>();
        aiCover = player.GetComponent<AICover>();
        // Every Cover under these environments is switched off, and the selected level's hurdle
        // covers are the only ones left active further down.
        foreach (GameObject environment in environmentWithCovers){
            Cover[] covers = environment.GetComponentsInChildren<Cover>();
            foreach (Cover cover in covers)
            {
                cover.gameObject.SetActive(false);
            }
        }
        int levelNumber = PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL, 0);
        // Wraps the saved level onto the configured layouts; for example, level 7 with 3 entries
        // uses entry 1.
        levelNumber = levelNumber % (coverFightLevelInfo.Length);
        playerCovers = coverFightLevelInfo[levelNumber].playerCoverSetting;
        // Covers after the starting one begin hidden, with their opponent covers off, and
        // shiftPlayerCover turns them on one at a time.
        for (int i = currentPositionIndex + 1; i < playerCovers.Length; i++)
        {
            playerCovers[i].coverTrigger.SetActive(false);
            foreach (GameObject enemyCover in playerCovers[i].opponentsCoverEnable)
            {
                enemyCover.SetActive(false);
            }
        }

        for (int i = 0; i < coverFightLevelInfo.Length; i++)
        {
            for (int j = 0; j < coverFightLevelInfo[i].hurdlesObjects.Length; j++)
            {
                coverFightLevelInfo[i].hurdlesObjects[j].SetActive(true);                
                // Hurdles of every level are activated, but only the selected level keeps its
                // Cover components.
                if (i == levelNumber)
                {
                    continue;
                }
                Cover[] covers = coverFightLevelInfo[i].hurdlesObjects[j].GetComponentsInChildren<Cover>();
                foreach (Cover cover in covers)
                {
                    cover.gameObject.SetActive(false);
                }
            }
        }
        foreach (GameObject obj in objectsToDisableForCoverFight) {
            obj.SetActive(false);
        }
        Image[] objImages = movementJoystick.GetComponentsInChildren<Image>();
        foreach (Image image in objImages) {
            image.enabled = false;
        }
        ShowHelpOnEnable objShowHelpOnEnable = movementJoystick.GetComponentInChildren<ShowHelpOnEnable>();
        objShowHelpOnEnable.UnregisterFromHelpQueue();

        //auto health 
        levelNumber = PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL, 0);
        CharacterHealth playerHealth = player.GetComponent<CharacterHealth>();
        // Uses the raw saved level, not the wrapped one. With 10 level counts and 500 per step,
        // level 12 gives (12 % 9) * 500 = 1500, added to both MaxHealth and Health. An
        // autoHealthLevelCounts of 1 divides by zero.
        int currentHealthFactor = (levelNumber % (autoHealthLevelCounts - 1)) * autoHealthIncreaseFactor;
        playerHealth.MaxHealth += currentHealthFactor;
        playerHealth.Health += currentHealthFactor;
        
    }

    public void shiftPlayerCover()
    {
        //player at last cover
        if(currentPositionIndex>= playerCovers.Length - 1)
            return;
        //Disabling current player cover gameobject trigger
        playerCovers[currentPositionIndex].coverTrigger.SetActive(false);

        //enabling controlls
        isMovingWithAi = true;
        // The AI components are enabled so that AIMovement carries out the move issued below.
        fighterBrain.enabled = true;
        aiCover.enabled = true;
        fighterBrain.setState(FighterState.switchCover, false, false);
        aiMovement.enabled = true;
        //increasing index of player position index;
        currentPositionIndex++;
        //enabling triggers for player and opponents
        playerCovers[currentPositionIndex].coverTrigger.SetActive(true);
        foreach (GameObject go in playerCovers[currentPositionIndex].opponentsCoverEnable)
        {
            go.SetActive(true);
        }
        foreach (GameObject go in playerCovers[currentPositionIndex].opponentsCoverDisable)
        {
            go.SetActive(false);
        }
        aiMovement.moveTo(playerCovers[currentPositionIndex].coverStandingPosition.position, 1.0f);
        // Arrival is checked after AiMovementStoppingTime seconds by polling, not through a
        // callback from the movement.
        Invoke("disablePlayerAIMovement", AiMovementStoppingTime);
    }
    private void disablePlayerAIMovement()
    {
        float currentDistance = Vector3.Distance(playerCovers[currentPositionIndex].coverStandingPosition.position,player.transform.position);   
        // When the player is still too far away, the move is reissued and the check rescheduled,
        // so this repeats with no retry limit until the player arrives.
        if (currentDistance < distanceToCoverThresold)
        {
            isMovingWithAi = false;
            aiCover.enabled = false;
            aiMovement.enabled = false;
            fighterBrain.enabled = false;
        }
        else
        {
            aiMovement.moveTo(playerCovers[currentPositionIndex].coverStandingPosition.position, 1.0f);
            Invoke("disablePlayerAIMovement", AiMovementStoppingTime);
        }
    }
    public int getCurrentCoverPercentage() {
        // Counts the current cover as reached: index 1 of 4 covers gives (2 / 4) * 100 = 50, and
        // the last cover gives 100.
        return (int)(((float)(currentPositionIndex + 1) / playerCovers.Length) * 100f);
    }

    public int getTotalCoverCount() {
        return playerCovers.Length;
    }
    public int getCurrentCoverIndex() {
        return currentPositionIndex;
    }


    public Vector3 getRandomEnemyInstanstiatingPoint() {
        int levelNumber = PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL, 0);
        levelNumber = levelNumber % (coverFightLevelInfo.Length);        
        Transform[] allPositions = coverFightLevelInfo[levelNumber].EnemyInstanstiatingPoint;
        // Random.Range with ints excludes the upper bound, so any entry of the array can be
        // picked.
        return allPositions[Random.Range(0, allPositions.Length)].position;
    }
}
