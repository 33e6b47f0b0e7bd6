/*
 * Shows either a random localized praise message, optionally prefixed by a headshot line, or a
 * fixed partner-killed warning, through one shared Text exposed via Instance. Each headshot
 * message shown is counted in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppreciationHandler : MonoBehaviour {
	
	public static AppreciationHandler Instance;
	public Text appreciationText;

	[LocalizationProperty]
	public string[] appreciationWordings;

	[LocalizationProperty]
	public string headShotString = "headshot";
	public string partnerKilledMessage = "You killed your partner!!!";
	private string headShotMessage;
	int totalHeadShotTakenTillNow;
	[HideInInspector]
	public bool isHeadShot;
	
	void Awake(){
		Instance = this;	
	}

	void Start(){
		// Built once in Start, so LocalizationManager.instance must exist by then. The headshot
		// text is wrapped in a rich-text colour tag and ends with a line break.
		headShotMessage = "<color=#770000> " + LocalizationManager.instance.GetLocalizedValue(headShotString) + "</color> \n";
		totalHeadShotTakenTillNow =  PlayerPrefs.GetInt (PrefsConstants.STATS_TOTAL_HEAD_SHOTS_COUNT, 0);
	}
	
	public void showRandomAppreciation(){
		if (appreciationWordings.Length == 0) {return;}
		// Integer Random.Range excludes the upper bound: with three wordings the index is 0, 1 or
		// 2.
		int randomValue = Random.Range (0, appreciationWordings.Length);
		appreciationText.text = LocalizationManager.instance.GetLocalizedValue(appreciationWordings [randomValue]);
        if (isHeadShot) {
            appreciationText.text = headShotMessage + appreciationText.text;
			// isHeadShot is read here but not cleared, so it stays as the caller set it. Each
			// headshot message raises the running total by one and saves it.
			PlayerPrefs.SetInt(PrefsConstants.STATS_TOTAL_HEAD_SHOTS_COUNT, ++totalHeadShotTakenTillNow);
			}
		appreciationText.gameObject.SetActive (true);
	}

	public void showPartnerKilledWarning(){
		appreciationText.text = partnerKilledMessage;
		appreciationText.gameObject.SetActive (true);		
	}
}
