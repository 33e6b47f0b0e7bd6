/*
 * Routes on-screen touch controls to the active character's ThirdPersonController and keeps the
 * visible buttons consistent with the equipped weapon, the grenade state and the camera view. Most
 * handlers look the controller up again through getThirdPersonController, so input follows the
 * group-battle character switcher. Weapon, grenade, camera and character changes all end by
 * rebuilding button visibility from lastWeaponProperties, through showButtonsAccordingToWeapon or
 * setButtonsAccordingToCameraSettings. Instance is assigned in Awake, so other scripts can use it
 * only after that. GameButtons holds the button objects assigned in the Inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoverShooter;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class GamePlayButtonHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several instances exist, the last one to wake is kept.
    /// </summary>
    public static GamePlayButtonHandler Instance;
    public GameButtons shootingButtons;

    public GameObject player;

    /// <summary>
    /// When true, every weapon fires without the aim toggle; cameraSwitched sets it true in top
    /// view and false otherwise.
    /// </summary>
    public bool isAutoAimAllowed;
    [HideInInspector]
    public bool isRunning;

    public GameObject topViewMarker;
    public GameObject loadingImage;

    /// <summary>
    /// Rewritten on every getThirdPersonController call rather than reused as a cache.
    /// </summary>
    ThirdPersonController lastActiveThirdController;

    /// <summary>
    /// Marks a grenade taken with updateGrenadeCount(true), so that cancelling or a character
    /// change can undo it with updateGrenadeCount(false).
    /// </summary>
    bool hasTakenGrenade;

    [HideInInspector]
    public bool isFireDown;

    [HideInInspector]
    public bool isTopViewGrenadeButtonDown;

    /// <summary>
    /// Result of the last WeaponHandler.changeWeapon; while it is null,
    /// showButtonsAccordingToWeapon leaves the buttons untouched.
    /// </summary>
    WeaponProperties lastWeaponProperties;

    void Awake()
    {
       
        Instance = this;
    }
    void Start()
    {
        getThirdPersonController();

        // Runs the weapon-change path at startup; its sound and cooldown branch only runs when the
        // change-gun button is the selected UI object.
        changeWeapon();

        if (GroupBattleHandler.Instance)
        {
            // Awake runs before Start, so GroupBattleHandler has already created the event by the
            // time this subscribes.
            GroupBattleHandler.Instance.characterChangedEvent.AddListener(characterChanged);
        }
    }

    // Update is called once per frame
    void Update()
    {
        float horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        float vertical = CrossPlatformInputManager.GetAxis("Vertical");

        if(CameraSwitcher.Instance == null || (CameraSwitcher.Instance != null && 
            !CameraSwitcher.Instance.isTopView()))
        {
            // Roll shows while the joystick is pushed past 0.1 in any direction.
            shootingButtons.rollBtn.SetActive(Mathf.Abs(horizontal) > 0.1f || Mathf.Abs(vertical) > 0.1f );
        }
    }

    ThirdPersonController getThirdPersonController()
    {
        // The active group-battle character can change at any time, so it is fetched on each call;
        // outside group battles the fixed player object is used.
        if (GameController.Instance.IsGroupBattle)
        {
            lastActiveThirdController = GroupBattleHandler.Instance.getActivePlayer().GetComponent<ThirdPersonController>();
        }
        else
        {
            lastActiveThirdController = player.GetComponent<ThirdPersonController>();
        }
        return lastActiveThirdController;

    }

    public void changeWeapon()
    {

        // Only a tap on the change-gun button plays the sound and locks that button until the
        // one-second coroutine re-enables it.
        if(EventSystem.current.currentSelectedGameObject == shootingButtons.changeGunBtn)
        {
            SoundsManager.Instance.playButtonSound();
            shootingButtons.changeGunBtn.GetComponent<Selectable>().interactable = false;
            StartCoroutine(changeWeaponInteractionDelay(1));
        }

        // A readied grenade is cancelled before switching, so the toggle, the character and the
        // grenade count stay in step.
        if (shootingButtons.grenadeBtn.GetComponent<Toggle>().isOn)
        {
            shootingButtons.grenadeBtn.GetComponent<Toggle>().isOn = false;
            getThirdPersonController().GetComponent<CharacterMotor>().InputCancelGrenade();
            WeaponHandler.Instance.updateGrenadeCount(false);
        }

        // The aim button starts out visible; showButtonsAccordingToWeapon hides it again for
        // blades, direct-fire weapons and auto-aim.
        shootingButtons.aimBtn.SetActive(true);
        lastWeaponProperties = WeaponHandler.Instance.changeWeapon();
        
        // In cover fights, zoom and scope are reset on every weapon change.
        if(GameController.Instance.isCoverFight)
        {
            getThirdPersonController().ZoomInput = false;
            shootingButtons.sniperScopeBtn.GetComponent<Toggle>().isOn = false;
        }
        showButtonsAccordingToWeapon();
    }

    void showButtonsAccordingToWeapon()
    {
        
        if(lastWeaponProperties == null)
        {
            return;
        }

        // Blades never aim: the aim toggle is cleared and hidden, and the fire button for the
        // current view is shown.
        if(lastWeaponProperties.weaponType == WeaponProperties.WEAPONTYPE.BLADE)
        {
            shootingButtons.aimBtn.GetComponent<Toggle>().isOn = false;
            shootingButtons.aimBtn.SetActive(false);

            if (CameraSwitcher.Instance && CameraSwitcher.Instance.isTopView())
            {
                shootingButtons.topViewFireBtn.SetActive(true);
            }
            else
            {
                // Blades attack with the normal fire button in the third-person view.
                shootingButtons.fireBtn.SetActive(true);
            }
        }
        else if(!lastWeaponProperties.isDirectFireWihoutAim && !isAutoAimAllowed)
        {
            // The fire button is shown only while the aim toggle is off and is otherwise left as
            // it is. For example, a weapon with isDirectFireWihoutAim false, auto-aim off and aim
            // off in third person ends with both fireBtn and aimBtn active.
            if(!shootingButtons.aimBtn.GetComponent<Toggle>().isOn)
            {
                if (CameraSwitcher.Instance && CameraSwitcher.Instance.isTopView())
                {
                    shootingButtons.topViewFireBtn.SetActive(true);
                }
                else
                {
                    shootingButtons.fireBtn.SetActive(true);
                }
                
            }
            shootingButtons.aimBtn.SetActive(true);
        }
        else
        {
            // Direct-fire weapons, or any weapon under auto-aim, hide the aim button and always
            // show the fire button for the current view.
            shootingButtons.aimBtn.SetActive(false);
            if (CameraSwitcher.Instance && CameraSwitcher.Instance.isTopView())
            {
                shootingButtons.topViewFireBtn.SetActive(true);
            }
            else
            {
                shootingButtons.fireBtn.SetActive(true);
            }
        }

        // Makes the character stand up when the new weapon forbids crouching.
        if(!lastWeaponProperties.isAllowedToCrouch)
        {
            crouchButtonPressed(false);
        }
        // Jump is shown only when the weapon allows it and the mode is not a cover fight.
        shootingButtons.jumpBtn.SetActive(lastWeaponProperties.isAllowedToJump && !GameController.Instance.isCoverFight);
    }

    /// <summary>
    /// After the delay, the scope button is shown from CouldScope alone in cover fights; otherwise
    /// it also needs aim on and no top-down view. WaitForSeconds counts scaled time, so a paused
    /// game (timeScale 0) holds the change-gun button locked.
    /// </summary>
    IEnumerator changeWeaponInteractionDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("Interaction delay completed"+GameController.Instance.isCoverFight);
        if (GameController.Instance.isCoverFight)
        {
            shootingButtons.sniperScopeBtn.SetActive(getThirdPersonController().CouldScope);
        }
        else
        {
            shootingButtons.sniperScopeBtn.SetActive(shootingButtons.aimBtn.GetComponent<Toggle>().isOn && getThirdPersonController().CouldScope && !isTopDownView());
        }
        shootingButtons.changeGunBtn.GetComponent<Selectable>().interactable = true;
    }

    public void aimButtonPressed(bool status)
    {
        // Zoom follows the aim toggle directly.
        getThirdPersonController().ZoomInput = status;

      
        // The marker check looks at the player field's object, not at the active group-battle
        // character.
        if(GameController.Instance.IsGroupBattle && player.GetComponent<TopDownInput>() != null)
        {
            topViewMarker.SetActive(status);
        }
        
        // Scope is offered only while aiming, with a weapon that can scope, outside the top-down
        // view.
        shootingButtons.sniperScopeBtn.SetActive(status && getThirdPersonController().CouldScope && !isTopDownView());

        if(EventSystem.current.currentSelectedGameObject == shootingButtons.aimBtn)
        {
            SoundsManager.Instance.playButtonSound();
        }
    }

    public void fireButtonPressed(bool isDown)
    {
        
        getThirdPersonController().FireInput = isDown;

        isFireDown = isDown;

        // With a grenade in hand, both press and release throw it instead of firing, then clear
        // the grenade toggle and FireInput.
        if (getThirdPersonController().GetComponent<CharacterMotor>().HasGrenadeInHand)
        {
            getThirdPersonController().InputThrowGrenade();
            shootingButtons.grenadeBtn.GetComponent<Toggle>().isOn = false;
            getThirdPersonController().FireInput = false;
            // In top view, the normal fire button used for the throw is swapped back to top-view
            // fire, and the aim joystick images hidden by topViewGrenadeBtnPressed are shown
            // again.
            if (CameraSwitcher.Instance && CameraSwitcher.Instance.isTopView())
            {
                shootingButtons.fireBtn.SetActive(false);
                shootingButtons.topViewFireBtn.SetActive(true);

                Image[] listOfImages = shootingButtons.topViewAimMovementJoystick.GetComponentsInChildren<Image>();
                foreach(Image image in listOfImages)
                {
                    image.enabled=true;
                }
            }
            
        }
    }

    public void crouchButtonPressed(bool isCrouching)
    {
        getThirdPersonController().InputCrouch(isCrouching);
        if (EventSystem.current.currentSelectedGameObject == shootingButtons.crouchBtn)
        {
            SoundsManager.Instance.playButtonSound();
        }
    }
    public void shieldBlockButtonPressed(bool isCovered)
    {
        getThirdPersonController().BlockInput = isCovered;
    }

    public void runButtonPressed(bool status)
    {
        isRunning = status;
        if (EventSystem.current.currentSelectedGameObject == shootingButtons.runBtn)
        {
            SoundsManager.Instance.playButtonSound();
        }
    }

    public void grenadeButtonPressed(bool status)
    {
        if (EventSystem.current.currentSelectedGameObject == shootingButtons.grenadeBtn)
        {
            SoundsManager.Instance.playButtonSound();
        }
        if (status)
        {
            // Taking a grenade reserves it in the count, readies it on the character and turns the
            // normal fire button into the throw button, while aim and reload are hidden.
            if (WeaponHandler.Instance.hasGrenade())
            {
                hasTakenGrenade = true;
                WeaponHandler.Instance.updateGrenadeCount(true);
                getThirdPersonController().InputTakeGrenade();
                if (CameraSwitcher.Instance && CameraSwitcher.Instance.isTopView())
                {
                    shootingButtons.topViewFireBtn.SetActive(false);
                }
                shootingButtons.fireBtn.SetActive(true);

                shootingButtons.aimBtn.SetActive(false);
                shootingButtons.aimBtn.GetComponent<Toggle>().isOn = false;
                manageReloadButtonVisibility(false);
            }
            else
            {
                Debug.Log("<color=red>No grenade found</color>");
                // With no grenade left, the toggle is turned back off so it does not stay on with
                // nothing in hand.
                shootingButtons.grenadeBtn.GetComponent<Toggle>().isOn = false;
            }
           
        }
        else
        {
            // The count is restored only when the grenade button itself is the selected object and
            // a grenade was taken; a toggle change made while another object is selected leaves
            // the count as it is.
            if(EventSystem.current.currentSelectedGameObject == shootingButtons.grenadeBtn && hasTakenGrenade)
            {
                WeaponHandler.Instance.updateGrenadeCount(false);
            }
            hasTakenGrenade = false;
            getThirdPersonController().InputCancelGrenade();
            // Putting the grenade away rebuilds the buttons for the current weapon.
            showButtonsAccordingToWeapon();
        }
    }

    public void jumpButtonPressed()
    {
        getThirdPersonController().InputJump();
        if (EventSystem.current.currentSelectedGameObject == shootingButtons.jumpBtn)
        {
            SoundsManager.Instance.playButtonSound();
        }
    }

    public void reloadGunButtonPressed()
    {
        getThirdPersonController().InputReload();
        if (EventSystem.current.currentSelectedGameObject == shootingButtons.reloadBtn)
        {
            SoundsManager.Instance.playButtonSound();
        }
    }

    public void manageReloadButtonVisibility(bool isVisible)
    {
        shootingButtons.reloadBtn.SetActive(isVisible);
    }

    public void rollButtonPressed()
    {
        if (EventSystem.current.currentSelectedGameObject == shootingButtons.rollBtn)
        {
            SoundsManager.Instance.playButtonSound();
        }
        // The joystick axes map onto the ground plane, x to X and y to Z; full right (1, 0) rolls
        // along (1, 0, 0).
        float horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        float vertical = CrossPlatformInputManager.GetAxis("Vertical");
        ThirdPersonInput thirdPersonInput = getThirdPersonController().GetComponent<ThirdPersonInput>();

        // Characters without ThirdPersonInput are expected to carry TopDownInput.
        if (thirdPersonInput != null)
        {
            thirdPersonInput.roll(new Vector3(horizontal, 0, vertical));
        }
        else
        {
            TopDownInput topInput = getThirdPersonController().GetComponent<TopDownInput>();
            topInput.roll(new Vector3(horizontal, 0, vertical));
        }
    }

    public void scopeButtonPressed(bool status)
    {
        if (EventSystem.current.currentSelectedGameObject == shootingButtons.sniperScopeBtn)
        {
            SoundsManager.Instance.playButtonSound();
        }
        // In cover fights the scope button also drives zoom.
        if(GameController.Instance.isCoverFight)
        {
            getThirdPersonController().ZoomInput = status;
        }

        // Outside cover fights, scoping applies only while the character is already zooming.
        if(getThirdPersonController().IsZooming || GameController.Instance.isCoverFight)
        {
            getThirdPersonController().ScopeInput = status;
        }
    }

    public void restartButtonPressed()
    {
        loadingImage.SetActive(true);

        // Volume is restored only when the sound setting is on; an unset preference counts as on.
        if (PlayerPrefs.GetInt(PrefsConstants.IS_SOUND_ON, 1) == 1)
        {
            AudioListener.volume = 1;
        }

        // Time.timeScale survives scene loads, so it is reset to keep the reloaded scene from
        // starting paused.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void backToMainMenu()
    {
        Time.timeScale = 1f;
        loadingImage.SetActive(true);
        if (PlayerPrefs.GetInt(PrefsConstants.IS_SOUND_ON, 1) == 1)
        {
            AudioListener.volume = 1;
        }
        SceneManager.LoadScene(PrefsConstants.MAIN_MENU_SCENE_NAME);
    }

    public void characterChanged(GameObject newCharacter)
    {
        // A grenade taken by the previous character is returned to the count.
        if (hasTakenGrenade)
        {
            WeaponHandler.Instance.updateGrenadeCount(false);
        }
        if (shootingButtons.grenadeBtn.GetComponent<Toggle>().isOn)
        {
            shootingButtons.grenadeBtn.GetComponent<Toggle>().isOn = false;
            
        }
        // The new character inherits zoom from the aim toggle, and the scope toggle is always
        // cleared.
        if (shootingButtons.aimBtn.GetComponent<Toggle>().isOn)
        {
            newCharacter.GetComponent<ThirdPersonController>().ZoomInput = true;
            shootingButtons.sniperScopeBtn.GetComponent<Toggle>().isOn = false;
        }
        else
        {
            newCharacter.GetComponent<ThirdPersonController>().ZoomInput = false;
            shootingButtons.sniperScopeBtn.GetComponent<Toggle>().isOn = false;
        }

        WeaponHandler.Instance.setSameWeapon();
    }

    bool isTopDownView()
    {
        // True only in group battles with the active character's TopDownInput present and enabled
        // and the top camera on.
        return GameController.Instance.IsGroupBattle &&
            GroupBattleHandler.Instance.getActivePlayer().GetComponent<TopDownInput>() != null &&
            GroupBattleHandler.Instance.getActivePlayer().GetComponent<TopDownInput>().enabled &&
                CameraSwitcher.Instance.isTopView();
    }

    /// <summary>
    /// Disables the top-view grenade toggle once no grenades remain, and turns it off after a
    /// throw.
    /// </summary>
    public void topViewGrenadeThrown()
    {
        if (!WeaponHandler.Instance.hasGrenade())
        {
            shootingButtons.grenadeTopViewButton.GetComponent<Toggle>().interactable =false;
        }
        if (shootingButtons.grenadeTopViewButton != null && shootingButtons.grenadeTopViewButton.GetComponent<Toggle>().isOn)
        {
            shootingButtons.grenadeTopViewButton.GetComponent<Toggle>().isOn = false;
        }
        
    }

    public void topViewGrenadeBtnPressed(bool status)
    {
        // In top view, holding the grenade button hides top-view fire and the aim joystick images
        // and shows the normal fire button for the throw; releasing reverses this. Any held fire
        // is released first.
        if (CameraSwitcher.Instance && CameraSwitcher.Instance.isTopView())
        {
            shootingButtons.topViewFireBtn.SetActive(!status);
            fireButtonPressed(false);
            Image[] listOfImages = shootingButtons.topViewAimMovementJoystick.GetComponentsInChildren<Image>();
            foreach (Image image in listOfImages)
            {
                image.enabled = !status;
            }
            shootingButtons.fireBtn.SetActive(status);
        }
        else
        {
            shootingButtons.fireBtn.SetActive(true);
        }

        isTopViewGrenadeButtonDown = status;
    }

    public void cameraSwitched(bool isTopDown)
    {
        // Switching views drops a grenade readied with the other view's button and gives it back
        // to the count.
        if (!isTopDown && shootingButtons.grenadeTopViewButton.GetComponent<Toggle>().isOn)
        {
            shootingButtons.grenadeTopViewButton.GetComponent<Toggle>().isOn =false;
            WeaponHandler.Instance.updateGrenadeCount(false);
        }
        else if (isTopDown && shootingButtons.grenadeBtn.GetComponent<Toggle>().isOn)
        {
            shootingButtons.grenadeBtn.GetComponent<Toggle>().isOn = false;
            WeaponHandler.Instance.updateGrenadeCount(false);
        }

        // Top view forces aim on and hides the aim and scope buttons; back in third person,
        // weapons that need aiming get a visible aim toggle that is switched on.
        if (isTopDown)
        {
            aimButtonPressed(true);
            shootingButtons.aimBtn.SetActive(false);
            shootingButtons.sniperScopeBtn.GetComponent<Toggle>().isOn = false;
            shootingButtons.sniperScopeBtn.SetActive(false);
        }
        else if(lastWeaponProperties != null && !lastWeaponProperties.isDirectFireWihoutAim)
        {
            shootingButtons.aimBtn.SetActive(true);
            shootingButtons.aimBtn.GetComponent<Toggle>().isOn = true;
        }

        isAutoAimAllowed = isTopDown;

        // Runs last so the fire-button swap sees the visibility set above.
        setButtonsAccordingToCameraSettings(isTopDown);
    }

    public void autoAim()
    {
        // With auto-aim allowed, aiming is switched on and its button hidden.
        if (isAutoAimAllowed)
        {
            shootingButtons.aimBtn.GetComponent<Toggle>().isOn = true;
            shootingButtons.aimBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps fire buttons only when the other one is showing; if neither is active, nothing
    /// changes. For example, entering top view with fireBtn active turns topViewFireBtn on and
    /// fireBtn off.
    /// </summary>
    void setButtonsAccordingToCameraSettings(bool isTopView)
    {
        if(isTopView && shootingButtons.fireBtn.activeSelf)
        {
            shootingButtons.topViewFireBtn.SetActive(true);
            shootingButtons.fireBtn.SetActive(false);
        }
        else if(!isTopView && shootingButtons.topViewFireBtn.activeSelf)
        {
            shootingButtons.fireBtn.SetActive(true);
            shootingButtons.topViewFireBtn.SetActive(false);
        }
    }
}

[System.Serializable]
public class GameButtons
{
    public GameObject changeGunBtn;
    public GameObject rollBtn;
    public GameObject crouchBtn;
    public GameObject runBtn;
    public GameObject jumpBtn;
    public GameObject aimBtn;
    public GameObject sniperScopeBtn;
    public GameObject fireBtn;
    public GameObject reloadBtn;
    public GameObject axeBlockBtn;
    public GameObject grenadeBtn;
    public GameObject topViewFireBtn;
    public GameObject grenadeTopViewButton;
    public GameObject topViewAimMovementJoystick;

    public GameButtons()
    {

    }
}
