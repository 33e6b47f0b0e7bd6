using UnityEngine;

/// <summary>
/// A shop entry for a weapon or a partner.
/// </summary>
public class Items_ : MonoBehaviour
{
    public GameObject buyButton;
    public GameObject purchasedImage;

    public void directPurchased()
    {
        buyButton.SetActive(false);
        purchasedImage.SetActive(true);
    }
}
