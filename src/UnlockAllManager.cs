/*
 * Publishes itself as Instance on Awake and shows or hides the unlock-all-levels dialog by the
 * given flag.
 */
using UnityEngine;

public class UnlockAllManager : MonoBehaviour
{
    public static UnlockAllManager Instance;

    public GameObject unlockAllLevelsDialog;

    void Awake()
    {
        Instance = this;
    }

    public void showUnlockAllLevelsDialog(bool isShown)
    {
        unlockAllLevelsDialog.SetActive(isShown);
    }
}
