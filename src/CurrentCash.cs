using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the coins text and shows the total currency.
/// </summary>
public class CurrentCash : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = PlayerPrefs.GetInt(PrefsConstants.TOTAL_CURRENCY, 0).ToString();
    }

    public void addPurchasedGems(int amount)
    {
        int totalCurrency = PlayerPrefs.GetInt(PrefsConstants.TOTAL_CURRENCY, 0) + amount;
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_CURRENCY, totalCurrency);
        GetComponent<Text>().text = totalCurrency.ToString();
    }
}
