using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's time down on scaled time once resumed. At zero the level fails as time up.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer Instance;

    public Text timerText;

    float timeLeft;
    bool isRunning = false;

    void Awake()
    {
        Instance = this;
    }

    public void startTimer(int seconds)
    {
        timeLeft = seconds;
        showTime();
    }

    public void resumeTimer()
    {
        isRunning = true;
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            isRunning = false;
            GameController.Instance.levelFailed(LevelFailedDetails.TimeUp);
        }
        showTime();
    }

    void showTime()
    {
        int seconds = (int)timeLeft;
        timerText.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
