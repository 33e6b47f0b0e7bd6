/*
 * Toggles the scene between a top-down view and a third-person view. It swaps camera components,
 * the input component on each character and sets of UI objects, then tells GamePlayButtonHandler
 * which view is active. One instance is exposed through Instance, and switchCamera runs once at
 * Start and again on each H key press.
 */
using UnityEngine;

public class CameraSwitcher : MonoBehaviour {

	public static CameraSwitcher Instance;

	public GameObject mainCamera;
	bool isNextTopViewCamera = false;
	public GameObject[] objectsToEnableForTopView;
	public GameObject[] objectsToEnableForThirdPersonView;
	public GameObject touchPad;
	public GameObject topViewmarker;

	public float thirdPersonHorizontalRotateSpeed = 0.25f;
	public float thirdPersonVerticalRotateSpeed = 0.25f;

	[Header("TopDown Properties")]
	public float horizontalRotationFactor = 30f;
	public float verticalRotationFactor = 30f;

    public Vector3 topViewCameraRotation = new Vector3(70 , 0 , 0);

    public bool isTopViewInStart = true;

	void Awake() {
		Instance = this;	
	}

	void Start () {
        // Preset to the opposite of the wanted view because switchCamera flips it first. With
        // isTopViewInStart true, the field becomes false here and true after the flip, giving top
        // view.
        isNextTopViewCamera = !isTopViewInStart;
		switchCamera ();
	}

	public void switchCamera(){

		isNextTopViewCamera = !isNextTopViewCamera;

		CoverShooter.CharacterSwitcher cs = mainCamera.GetComponent<CoverShooter.CharacterSwitcher> ();

		// In top view each character loses its ThirdPersonInput. On each switch back to third
		// person it gets a fresh one with the configured rotate speeds.
		foreach (var character in cs.Characters){
			
			if(isNextTopViewCamera){
				Destroy(character.gameObject.GetComponent<CoverShooter.ThirdPersonInput>());
				continue;
			}

			CoverShooter.ThirdPersonInput thirdPersonInput = character.gameObject.AddComponent<CoverShooter.ThirdPersonInput>();
			thirdPersonInput.HorizontalRotateSpeed = thirdPersonHorizontalRotateSpeed;
			thirdPersonInput.VerticalRotateSpeed = thirdPersonVerticalRotateSpeed;
			thirdPersonInput.RotateWhenUnlocked= true;

		}


		foreach (GameObject obj in objectsToEnableForTopView) {
			obj.SetActive(isNextTopViewCamera);	
				}
		foreach (GameObject obj in objectsToEnableForThirdPersonView) {
			obj.SetActive(!isNextTopViewCamera);	
				}

		touchPad.SetActive (!isNextTopViewCamera);

		mainCamera.GetComponent<CoverShooter.ThirdPersonCamera> ().enabled = !isNextTopViewCamera;
		mainCamera.GetComponent<CoverShooter.Crosshair> ().enabled = !isNextTopViewCamera;

		topViewmarker.SetActive (isNextTopViewCamera);
		mainCamera.GetComponent<CoverShooter.TopDownCamera> ().enabled = isNextTopViewCamera;

		GamePlayButtonHandler.Instance.cameraSwitched (isNextTopViewCamera);

        // Entering top view forces a fixed camera angle, by default 70 degrees of pitch.
        if (isNextTopViewCamera) {
            Camera.main.transform.eulerAngles = topViewCameraRotation;
		}

	}

	/// <summary>
	/// Returns the state after the last switch, so it is true while the top view is active.
	/// </summary>
	public bool isTopView(){
		return isNextTopViewCamera;
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.H)) {
			switchCamera();		
				}
		}
}
