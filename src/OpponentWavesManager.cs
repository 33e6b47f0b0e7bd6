/*
 * Each generateWave call spawns one chunk of opponents. The selected level's difficulty properties
 * give the count, and the flag picks enemies or animals. Each copy of the chosen template is
 * placed, then activated. Cover fights take positions from CoverFightHandler, other modes a random
 * spawn point. isAnyWaveGeneratedOnce reports whether any call has run.
 */
using UnityEngine;

/// <summary>
/// Spawns chunks of enemies and animals, sized by the difficulty of the level played.
/// </summary>
public class OpponentWavesManager : MonoBehaviour
{
    public static OpponentWavesManager Instance;

    public GameObject enemy;
    public GameObject animal;
    public Transform[] spawnPoints;

    bool isWaveGenerated = false;

    void Awake()
    {
        Instance = this;
    }

    public void generateWave(bool isEnemyWave)
    {
        GameDifficultyProperties properties = GameDifficultyManager.Instance.getDifficultyProperties(GameController.Instance.getSelectedLevelInfo());
        int count = isEnemyWave ? properties.enemiesCountInSingleChunk : properties.animalsCountInSingleChunk;
        for (int i = 0; i < count; i++)
        {
            GameObject opponent = Instantiate(isEnemyWave ? enemy : animal);
            if (GameController.Instance.isCoverFight)
            {
                opponent.transform.position = CoverFightHandler.Instance.getRandomEnemyInstanstiatingPoint();
            }
            else
            {
                opponent.transform.position = spawnPoints[Random.Range(0, spawnPoints.Length)].position;
            }
            opponent.SetActive(true);
        }
        // Set even when the chunk count is zero and nothing was spawned.
        isWaveGenerated = true;
    }

    public bool isAnyWaveGeneratedOnce()
    {
        return isWaveGenerated;
    }
}
