/*
 * Queues hints by priority and shows one at a time. ShowHelpOnEnable components enqueue
 * HelpObjects, and once ObjectiveManager reports the objective shown, showHelpOfPriorityQueueItem
 * pops the top entry and closes the isHelpToShow gate. A coroutine then shows the help screen with
 * localized text, adds a ScaleUpDown animator, and moves the control and its dependants under the
 * help screen. A trigger on the control, or the OK button, schedules hideHelp, which restores the
 * controls, records the hint as shown or requeues its moreHelp text, and reopens the gate. When
 * the queue runs dry and no opponent wave exists yet, both waves are generated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class HelpManager : MonoBehaviour
{
    /// <summary>
    /// Kept sorted with the highest priority first, so index 0 is always the next hint to show.
    /// </summary>
    private List<PriorityListObj> priorityList = new List<PriorityListObj>();
    public static HelpManager Instance;
    public GameObject helpScreen;
    public Text helpText;
    public float helpScreenHidingTime = 2f;
    public float nextHelpDelayTime = 1f;
    /// <summary>
    /// One-hint-at-a-time gate: cleared when a hint starts and set again in hideHelp.
    /// </summary>
    private bool isHelpToShow = true;
    public Button helpTextOkButton;
    HelpObject lastHelpObject;
    Transform objCurrentParent;
    /// <summary>
    /// Original parents of the current hint's dependant controls, stored by index so hideHelp can
    /// put each one back.
    /// </summary>
    Transform[] dependantControlParents;
    /// <summary>
    /// Set by Update when it had to reactivate the shown control, so hideHelp deactivates it again
    /// afterwards.
    /// </summary>
    private bool isForcedOn = false;
    public bool IsAnyHelpToShow
    {
        get
        {
            return priorityList.Count > 0;
        }
    }

    void Awake()
    {

        Instance = this;
    }

    public void addItemToHelpPriorityQueue(HelpObject helpObject)
    {
        PriorityListObj obj = new PriorityListObj(helpObject);
        priorityList.Add(obj);
        // Descending enum order: HelpPanel (5) sorts before ControlsHelp (1). List.Sort is
        // unstable, so equal priorities may not keep insertion order.
        priorityList.Sort((x, y) => y.helpObject.priority.CompareTo(x.helpObject.priority));

        // When the objective is not shown, the entry only waits in the list for a later call to
        // showHelpOfPriorityQueueItem.
        if (ObjectiveManager.Instance.isObjectiveShown)
        {
            // Every add schedules its own call. Calls that land while a hint is showing do nothing
            // because isHelpToShow is false.
            Invoke("showHelpOfPriorityQueueItem", helpObject.showHelpDelayTime);
        }
    }

    public void removeItemFromHelpPriorityQueue(HelpObject helpObject)
    {
        // Matches by reference and removes every entry for this HelpObject, duplicates included.
        priorityList.RemoveAll(x => x.helpObject == helpObject);
    }

    public void showHelpOfPriorityQueueItem()
    {
        if (isHelpToShow)
        {
            if (priorityList.Count == 0)
            {
                if (!OpponentWavesManager.Instance.isAnyWaveGeneratedOnce())
                {
                    Invoke("generateOpponentsWave", 0.5f);
                }

                return;
            }
            // Taking index 0 yields the highest-priority entry because addItemToHelpPriorityQueue
            // re-sorts on each add.
            HelpObject helpObject = priorityList[0].helpObject;

            if (priorityList.Count != 0)
                priorityList.RemoveAt(0);

            isHelpToShow = false;

            // Through addItemToHelpPriorityQueue, the delay is waited once by Invoke and again
            // here. With the default 1 second, the screen appears about 2 seconds after the add.
            StartCoroutine(showTimedHelp(helpObject, helpObject.showHelpDelayTime));
        }

    }

    IEnumerator showTimedHelp(HelpObject helpObject, float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        helpScreen.SetActive(true);
        if (!helpObject.controlToBeShown.activeSelf)
        {
            helpObject.controlToBeShown.SetActive(true);
        }
        lastHelpObject = helpObject;

        helpText.text = LocalizationManager.instance.GetLocalizedValue(helpObject.helpKey);

        addEventTriggers(lastHelpObject);

        // A new Animator is added for each showing, and hideHelp destroys it.
        Animator animator = helpObject.controlToBeShown.AddComponent<Animator>();
        animator.runtimeAnimatorController = loadAnimator();

        dependantControlParents = new Transform[helpObject.dependantControlToBeShown.Length];

        for (int i = 0; i < helpObject.dependantControlToBeShown.Length;i++ )
        {
            dependantControlParents[i] = helpObject.dependantControlToBeShown[i].transform.parent;
            // SetParent keeps world position, so the control stays in place on screen while it
            // moves under helpScreen.
            helpObject.dependantControlToBeShown[i].transform.SetParent(helpScreen.transform);
            helpObject.dependantControlToBeShown[i].gameObject.SetActive(true);
        }

        if (lastHelpObject != null)
        {
            // objCurrentParent is the only record of the original parent, and hideHelp uses it to
            // restore the control.
            objCurrentParent = lastHelpObject.controlToBeShown.transform.parent;
            lastHelpObject.controlToBeShown.transform.parent = helpScreen.transform;


            ShowHelpOnEnable showHelpOnEnable = lastHelpObject.controlToBeShown.GetComponent<ShowHelpOnEnable>();
            // Assumes the control carries a ShowHelpOnEnable, which holds when the entry came from
            // registerInHelpQueue.
            showHelpOnEnable.objectHelpShowStart();
        }
    }

    public void hideHelp()
    {
        helpScreen.SetActive(false);


        // This check runs before any moreHelp requeue below. A follow-up on an otherwise empty
        // queue is scheduled only by addItemToHelpPriorityQueue's own Invoke.
        if (priorityList.Count != 0)
        {
            Invoke("showHelpOfPriorityQueueItem", nextHelpDelayTime);
        }

        else if (!OpponentWavesManager.Instance.isAnyWaveGeneratedOnce())
        {
            Invoke("generateOpponentsWave", 0.5f);
        }

        // Reopened before the requeue so the follow-up hint can pass the gate.
        isHelpToShow = true;

        if (lastHelpObject != null)
        {

            ShowHelpOnEnable showHelpOnEnable = lastHelpObject.controlToBeShown.GetComponent<ShowHelpOnEnable>();

            Animator animator = lastHelpObject.controlToBeShown.GetComponent<Animator>();

            if(animator)
            {
                Destroy(animator);
            }

            // Once this is set, OnDisable no longer removes the entry and registerInHelpQueue will
            // not add the hint again.
            showHelpOnEnable.isHelpShownOnce = true;

            // A non-empty moreHelp requeues the hint once as a follow-up showing moreHelp's localized
            // text. moreHelp is cleared so the chain stops after one repeat.
            if ( showHelpOnEnable.helpObject.moreHelp != string.Empty )
            {
                showHelpOnEnable.helpObject.helpKey = showHelpOnEnable.helpObject.moreHelp;
                showHelpOnEnable.helpObject.moreHelp = string.Empty;
                addItemToHelpPriorityQueue(showHelpOnEnable.helpObject);
                
            }
            else
            {
                // Uses the same key ShowHelpOnEnable.Awake reads, built from the object name, so
                // objects with equal names share one flag.
                PlayerPrefs.SetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_" + showHelpOnEnable.gameObject.name, 1);
            }
            
            showHelpOnEnable.objectHelpShowFinish();

            // Resets the scale the ScaleUpDown animation may have left mid-cycle.
            lastHelpObject.controlToBeShown.transform.localScale = Vector3.one;
            lastHelpObject.controlToBeShown.transform.parent = objCurrentParent;

            for (int i = 0; i < lastHelpObject.dependantControlToBeShown.Length; i++)
            {
                lastHelpObject.dependantControlToBeShown[i].transform.SetParent(dependantControlParents[i]);
            }

            // Undoes Update's forced activation so the control returns to its hidden state.
            if (isForcedOn)
            {
                Debug.Log("is Forced on is false ");
                isForcedOn = false;
                lastHelpObject.controlToBeShown.SetActive(false);
            }



            lastHelpObject = null;
        }
    }

    void generateOpponentsWave()
    {
        OpponentWavesManager.Instance.generateWave(true);
        OpponentWavesManager.Instance.generateWave(false);
    }

    /// <summary>
    /// BeginDrag hints attach their trigger to the control's first child, so that child must exist.
    /// All other hints attach it to the control itself.
    /// </summary>
    void addEventTriggers(HelpObject helpObject)
    {
        GameObject go = helpObject.controlToBeShown;
        if (helpObject.triggerTypes == TriggerTypes.BeginDrag)
        {
            go = go.transform.gameObject;
        }
        helpObject.controlToBeShown = go;
        TriggerTypes trigger = helpObject.triggerTypes;
        EventTrigger eventTrigger;

        if (helpObject.triggerTypes == TriggerTypes.BeginDrag)
        {
            eventTrigger = go.transform.GetChild(0).gameObject.AddComponent<EventTrigger>();
        }
        else
        {
            eventTrigger = go.AddComponent<EventTrigger>();
        }

        EventTrigger.Entry entry = new EventTrigger.Entry();
        
        entry.callback.AddListener((data) =>
        {
            // The listener removes itself after the first event, so later clicks or drags do not
            // schedule hideHelp again.
            entry.callback.RemoveAllListeners();
            helpTextOkButton.gameObject.SetActive(false);
            // With the default helpScreenHidingTime of 2, the screen closes 2 seconds after the
            // interaction.
            Invoke("hideHelp", helpScreenHidingTime);
        });

        switch (trigger)
        {
            case TriggerTypes.click:
                entry.eventID = EventTriggerType.PointerClick;
                break;
            case TriggerTypes.BeginDrag:
                entry.eventID = EventTriggerType.BeginDrag;
                break;
            case TriggerTypes.Drag:
                entry.eventID = EventTriggerType.Drag;
                break;
            case TriggerTypes.ExtraOkButton:
                helpTextOkButton.gameObject.SetActive(true);
                
                helpTextOkButton.onClick.AddListener(() =>
                {
                    helpTextOkButton.onClick.RemoveAllListeners();
                    Invoke("hideHelp",0);
                    helpTextOkButton.gameObject.SetActive(false);
                });

                // Only the OK button dismisses this hint, so the control gets no trigger entry.
                return;
            default:
                break;
        }

        eventTrigger.triggers.Add(entry);
    }

    RuntimeAnimatorController loadAnimator()
    {
        // The `as` cast gives null if the resource is missing or is not an animator controller.
        return Resources.Load("ScaleUpDown") as RuntimeAnimatorController;
    }

    void Update()
    {
        // While a hint is on screen, a control that something else deactivated is switched back on
        // and flagged.
        if (!isHelpToShow
            && lastHelpObject != null 
            && !isForcedOn)
        {
            if (!lastHelpObject.controlToBeShown.activeSelf)
            {
                isForcedOn = true;
                lastHelpObject.controlToBeShown.SetActive(true);
            }
        }

        else if (isForcedOn && isHelpToShow && lastHelpObject != null)
        {
            Debug.Log("forced off now");
        }
    }
}
