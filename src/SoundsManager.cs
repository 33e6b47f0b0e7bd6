using UnityEngine;

public class SoundsManager : MonoBehaviour
{
    public static SoundsManager Instance;

    public AudioSource buttonSound;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Silent while the player's sound setting is off.
    /// </summary>
    public void playButtonSound()
    {
        if (PlayerPrefs.GetInt(PrefsConstants.IS_SOUND_ON, 1) == 1)
        {
            buttonSound.Play();
        }
    }
}
