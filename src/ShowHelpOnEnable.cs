/*
 * HelpObject describes one hint. ShowHelpOnEnable queues it with HelpManager when its object wakes
 * with autoEnable set or becomes enabled, and dequeues it on disable while it is still unshown. A
 * PlayerPrefs flag keyed by the object's name, written by HelpManager.hideHelp, stops an already
 * shown hint from queuing again.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HelpObject
{
    public TriggerTypes triggerTypes;
    /// <summary>
    /// Larger enum values are shown first by HelpManager's sort.
    /// </summary>
    public PriorityManager priority;
    public bool autoEnable;
    [HideInInspector]
    public GameObject controlToBeShown;
    [HideInInspector]
    public bool isHelpShownOnce;
    public GameObject[] dependantControlToBeShown;
    [Multiline]
    public string helpDescription;
    [LocalizationProperty]
    public string helpKey;
    public string moreHelp;
    public float showHelpDelayTime = 1f;

}

public class ShowHelpOnEnable : MonoBehaviour {

    public HelpObject helpObject;
    [HideInInspector]
    public bool isHelpShownOnce = false;                    

    bool addedInQueue = false;

    void Awake()
    {
        int isHelpShown = PlayerPrefs.GetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_" + name , 0);

        if( isHelpShown == 1 )
            isHelpShownOnce = true;
        
    	if( helpObject.autoEnable )
			registerInHelpQueue();
    }

    void OnEnable()
    {
        registerInHelpQueue();
    }

    void registerInHelpQueue()
    {
        // For an active object with autoEnable, both Awake and OnEnable call this, and
        // addedInQueue keeps the hint to one entry.
        if (!isHelpShownOnce && !addedInQueue)
        {
            // HelpManager reparents, animates and watches this object while the hint is shown.
            helpObject.controlToBeShown = gameObject;
            HelpManager.Instance.addItemToHelpPriorityQueue(helpObject);
            addedInQueue = true;
        }
    }

    public void UnregisterFromHelpQueue()
    {
        if (!isHelpShownOnce && addedInQueue)
        {
            HelpManager.Instance.removeItemFromHelpPriorityQueue(helpObject);

            addedInQueue = false;
        }
    }

    void OnDisable()
    {
        if (!isHelpShownOnce && addedInQueue)
        {
            HelpManager.Instance.removeItemFromHelpPriorityQueue(helpObject);

            addedInQueue = false;

        }
    }


    public void objectHelpShowStart()
    {
        // Only autoEnable hints switch the object's Image on at start and off again at finish.
        if (helpObject.autoEnable)
        {
            Image img = helpObject.controlToBeShown.GetComponent<Image>();

            if (img)
            {
                img.enabled = true;
            }
        }
    }

    public void objectHelpShowFinish()
    {
        if (helpObject.autoEnable)
        {
            Image img = helpObject.controlToBeShown.GetComponent<Image>();

            if (img)
            {
                img.enabled = false;
            }
        }
    }
}
