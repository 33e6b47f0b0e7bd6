/*
 * Runs the group battle: it activates the partner saved in preferences at the controller's partner
 * spawn point and exposes the active character through CharacterSwitcher. It relays character
 * switches to listeners through characterChangedEvent while moving the map's player reference and
 * marker. Helpers find the nearest living ally, equip a weapon by a 1-based index, and report
 * whether both the original player and the partner are dead, making the portraits of living
 * characters pop. Instance and the event are set in Awake, before any Start subscribes.
 */
using UnityEngine;
using CoverShooter;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class GroupBattleHandler : MonoBehaviour
{
    public static GroupBattleHandler Instance;
    public CharacterSwitcher characterSwitcher;
    public Animator[] characterImagesAnimator;
    public GameObject originalPlayer;
    public PartnerObjects[] partnerObjects;
    GameObject selectedPartnerObj;
    /// <summary>
    /// Created in Awake as MyCharacterChangedEvent, so subscribers in Start find it ready.
    /// </summary>
    public UnityEvent<GameObject> characterChangedEvent;

    [Space]

    public MapCanvasController mapCanvasController;
    public int markerSize;
    public Sprite opponentMapSprite;

    void Awake()
    {
        Instance = this;
        characterChangedEvent = new MyCharacterChangedEvent();
    }

    void Start()
    {
        // The saved index defaults to 1 when unset and must fall within partnerObjects, or the
        // lookup below throws.
        int partnerIndex = PlayerPrefs.GetInt(PrefsConstants.SELECTED_PARTNER, 1);


        // Only the chosen partner and its selection button stay active.
        for (int i = 0; i < partnerObjects.Length; i++)
        {
            partnerObjects[i].partnerObject.SetActive(i == partnerIndex);
            partnerObjects[i].partnerSelectionButton.SetActive(i == partnerIndex);
        }

        selectedPartnerObj = partnerObjects[partnerIndex].partnerObject;

        selectedPartnerObj.transform.position = GameController.Instance.getPartnerTransform().position;
        selectedPartnerObj.transform.eulerAngles = GameController.Instance.getPartnerTransform().eulerAngles;
    }

    public GameObject getActivePlayer()
    {
        return characterSwitcher.GetActive().gameObject;
    }

    /// <summary>
    /// Skips the active character and any null or dead one; returns null when none is left. For
    /// example, allies at 5 and 3 units give the one at 3.
    /// </summary>
    public Transform getNearestPlayerAlies(Transform animalTransform)
    {
        float minDist = Mathf.Infinity;
        float dist;
        Transform nearestAlly = null;

        for (int i = 0; i < characterSwitcher.Characters.Length; i++)
        {
            if (i == characterSwitcher.Active)
            {
                continue;
            }
            if (characterSwitcher.Characters[i] == null || !characterSwitcher.Characters[i].IsAlive)
            {
                continue;
            }

            dist = Vector3.Distance(characterSwitcher.Characters[i].transform.position, animalTransform.position);
            if (dist < minDist)
            {
                minDist = dist;
                nearestAlly = characterSwitcher.Characters[i].transform;
            }
        }
        return nearestAlly;
    }

    public void changeWeapon(int index)
    {
        CharacterInventory characterInventory = getActivePlayer().GetComponent<CharacterInventory>();
        ThirdPersonController thirdController = getActivePlayer().GetComponent<ThirdPersonController>();

        // Without an inventory, positive indices are ignored while 0 or less still unequips.
        if (characterInventory == null && index > 0)
        {
            return;
        }
        // Index 0 or less, or past the inventory, unequips; index 2 equips Weapons[1].
        if (index <= 0 || ((characterInventory != null) && index > characterInventory.Weapons.Length))
        {
            thirdController.InputUnequip();
        }
        else if (characterInventory != null && index <= characterInventory.Weapons.Length)
        {
            thirdController.InputEquip(characterInventory.Weapons[index - 1]);
        }
    }

    public bool isAllPlayersDied()
    {
        // Returns true only when both the original player and the selected partner are dead;
        // otherwise it pops the portraits of living characters.
        if (originalPlayer.GetComponent<Actor>().IsAlive)
        {
            Debug.Log("original player is alive yet");
            playAliveCharactersAnimation();
            return false;
        }
        if (selectedPartnerObj.GetComponent<Actor>().IsAlive)
        {
            Debug.Log("selected partners is alive yet");
            playAliveCharactersAnimation();
            return false;
        }

        return true;
    }

    public void playAliveCharactersAnimation()
    {
        foreach (Animator itr in characterImagesAnimator)
        {
            CharacterSelector selector = itr.GetComponentInChildren<CharacterSelector>();

            // selector.Index picks the switcher slot; portraits with an out-of-range index are
            // left unchanged.
            if (selector.Index < characterSwitcher.Characters.Length)
            {
                itr.SetBool("IsPopping", characterSwitcher.Characters[selector.Index].IsAlive);
            }
        }
    }

    public void stopAliveCharactersAnimation()
    {
        foreach (Animator itr in characterImagesAnimator)
        {
            itr.SetBool("IsPopping", false);
        }
    }

    public void characterChanged(GameObject newCharacter)
    {
        Debug.Log("Character Changed");
        // Listeners run before the map and markers are updated.
        characterChangedEvent.Invoke(newCharacter);
        mapCanvasController.playerTransform = newCharacter.transform;
        MapMarker marker = newCharacter.GetComponent<MapMarker>();

        // The character now controlled loses its marker, and the other one gets a marker with the
        // opponent sprite; switching to the partner marks originalPlayer.
        if (marker != null)
        {
            Destroy(marker);
        }

        if (newCharacter == originalPlayer)
        {
            MapMarker selectedMarker = selectedPartnerObj.GetComponent<MapMarker>();

            if (selectedMarker == null)
            {
                selectedMarker = selectedPartnerObj.AddComponent<MapMarker>();
            }

            selectedMarker.markerSize = markerSize;
            selectedMarker.markerSprite = opponentMapSprite;
            selectedMarker.enabled = true;
        }
        else
        {
            MapMarker originalMarker = originalPlayer.GetComponent<MapMarker>();

            if (originalMarker == null)
            {
                originalMarker = originalPlayer.AddComponent<MapMarker>();
            }

            originalMarker.markerSize = markerSize;
            originalMarker.markerSprite = opponentMapSprite;
            originalMarker.enabled = true;
        }
    }

    public void hidePartners()
    {
        foreach(PartnerObjects itr in partnerObjects)
        {
            itr.partnerObject.SetActive(false);
        }
    }
}

[System.Serializable]
public class PartnerObjects
{
    public GameObject partnerObject;
    public GameObject partnerSelectionButton;
}

public class MyCharacterChangedEvent : UnityEvent<GameObject>
{

}
