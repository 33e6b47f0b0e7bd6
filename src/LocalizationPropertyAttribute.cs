using UnityEngine;

/// <summary>
/// Marks a string field that holds a localization key rather than display text.
/// </summary>
public class LocalizationPropertyAttribute : PropertyAttribute
{
}
