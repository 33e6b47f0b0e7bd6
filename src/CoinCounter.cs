/*
 * Counts the displayed number up toward maxValue by 10 each frame, playing the attached
 * AudioSource while counting and stopping it once the target is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCounter : MonoBehaviour {

    Text text;
    int currentValue;
    public int maxValue;
    AudioSource audioSource;

	// Use this for initialization
	void Start () {
        text = gameObject.GetComponent<Text>();
        audioSource = gameObject.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        if (currentValue < maxValue) {
            currentValue+=10;
            // Clamps any overshoot: with maxValue 25 the shown values go 10, 20, 25, and the sound
            // is stopped on the following frame.
            if (currentValue >= maxValue) {
                currentValue = maxValue; 
            } else {
                if (!audioSource.isPlaying) {
                    audioSource.Play();
                    }
                }
            text.text = currentValue.ToString();
            }
        else {
            if (audioSource.isPlaying) {
                audioSource.Stop();
                }
            }
        
	    
	}
}
