/*
 * Serializable Inspector settings for one level: spawn transforms, difficulty, time limit, kill
 * targets and objects to toggle.
 */
using UnityEngine;
[System.Serializable]
public class LevelInfo
{
    public Transform playerStartingPosition;
    public Transform playerPartnerPosition;
    public DifficultyLevel difficultyLevel;
    public GameObject parentLevel;
    public int timeToCompleteLevel;
    public int totalEnemiesToBeKilled;
    public int totalAnimalsToBeKilled;
    public GameObject[] objectsToEnable; 
    public GameObject[] objectsToDisable;
}
