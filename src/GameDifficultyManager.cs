/*
 * Holds a table of per-difficulty settings filled in the Inspector and exposes it through a static
 * Instance set in Awake. Both lookups walk the table in order, take the first entry whose
 * difficulty matches, and remember it in currentProperties. When nothing matches, they log an
 * error and return null without changing currentProperties.
 */
using UnityEngine;

public class GameDifficultyManager : MonoBehaviour {

	public static GameDifficultyManager Instance;

	public GameDifficultyProperties[] gameDifficultyProperties;

	[HideInInspector]
	public GameDifficultyProperties currentProperties;

	public void Awake() {
		Instance = this;
	}

	public GameDifficultyProperties getDifficultyProperties(LevelInfo selectedLevelInfo) {

		// With duplicate difficulty entries, only the first in array order is ever returned.
		foreach(GameDifficultyProperties gdp in gameDifficultyProperties) {
			if(gdp.difficultyLevel == selectedLevelInfo.difficultyLevel) {
				currentProperties = gdp;
				return gdp;
			}
		}
		Debug.LogError ("No Difficulty found!!");
		return null;
	}

	public GameDifficultyProperties getDifficultyProperties(DifficultyLevel difficultyLevel) {
		foreach(GameDifficultyProperties gdp in gameDifficultyProperties) {
			if(gdp.difficultyLevel == difficultyLevel) {
				currentProperties = gdp;
				return gdp;
			}
		}
		Debug.LogError ("No Difficulty found!!");
		return null;
	}
	
}

/// <summary>
/// Serializable so each difficulty's enemy, animal and grenade settings can be edited as an array
/// element in the Inspector.
/// </summary>
[System.Serializable]
public class GameDifficultyProperties {

	public DifficultyLevel difficultyLevel;

	[Header ("Enemies")]
	[Range (0f, 1f)]
	public float basicEquippedEnemiesFrequency = 0.5f;
	public int enemiesMinimumDistance = 30;
	public int minimumAliveEnemiesCount = 2;
	public int enemiesCountInSingleChunk = 4;

	[Header ("Animals")]
	public int animalsMinimumDistance = 40;
	public int minimumAliveAnimalsCount = 2;
	public int animalsCountInSingleChunk = 4;

	[Header ("Settings")]
	public int totalGrenades = 3;

}
