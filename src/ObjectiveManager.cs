using UnityEngine;

/// <summary>
/// Shows the objective screen when the level starts, then lets the help queue run.
/// </summary>
public class ObjectiveManager : MonoBehaviour
{
    public static ObjectiveManager Instance;

    [HideInInspector]
    public bool isObjectiveShown = false;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameController.Instance.showObjectiveScreen();
        isObjectiveShown = true;
        HelpManager.Instance.showHelpOfPriorityQueueItem();
    }
}
