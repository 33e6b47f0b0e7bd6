using System.Collections.Generic;
using UnityEngine;

public static class UtilityFunctions
{
    /// <summary>
    /// The direct children of parent, in order; inactive ones only when includeInactive is true.
    /// </summary>
    public static GameObject[] GetAllChildren(GameObject parent, bool includeInactive)
    {
        List<GameObject> children = new List<GameObject>();
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            if (includeInactive || child.activeSelf)
            {
                children.Add(child);
            }
        }
        return children.ToArray();
    }
}
