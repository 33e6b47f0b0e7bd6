/*
 * Enums for hint priority and dismissal trigger, and a list entry wrapping a HelpObject for
 * HelpManager's queue.
 */
using UnityEngine;

public enum PriorityManager
{
    ControlsHelp = 1, Hints, Levelreports, Keyholderanimation, HelpPanel
}

public enum TriggerTypes
{
    click, BeginDrag, Drag, ExtraOkButton
}

public class PriorityListObj
{
    public HelpObject helpObject;
    public PriorityListObj(HelpObject helpObject)
    {
        this.helpObject = helpObject;
    }
}
