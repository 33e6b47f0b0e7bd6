/*
 * Loads key and value pairs from a JSON text asset under Resources into a dictionary on Awake,
 * publishes itself as the static instance, and answers lookups by key. LocalizationData and
 * LocalizationItem give JsonUtility the shape to fill: an items array of key and value objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the localized texts from Resources/localizedText and looks them up by key.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;

    private Dictionary<string, string> localizedText;
    private string missingTextString = "Localized text not found";

    void Awake()
    {
        instance = this;
        loadLocalizedText("localizedText");
    }

    public void loadLocalizedText(string fileName)
    {
        localizedText = new Dictionary<string, string>();
        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(Resources.Load<TextAsset>(fileName).text);
        foreach (LocalizationItem item in loadedData.items)
        {
            // Dictionary.Add throws on a repeated key, so a duplicate key in the file stops the
            // load at that item.
            localizedText.Add(item.key, item.value);
        }
    }

    public string GetLocalizedValue(string key)
    {
        // An unknown key returns this fixed placeholder text rather than null.
        string result = missingTextString;
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }
        return result;
    }
}

[System.Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}

[System.Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}
