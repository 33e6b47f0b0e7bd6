/*
 * Floats a UI text upward while fading it out, then deactivates it. On disable it restores the
 * starting alpha and position, so re-enabling the object replays the effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimateText : MonoBehaviour {

	public float moveSpeed = 100;
	public float alphaValue = 1f;
	private Text txt;
	private float old_AlphaValue;
	private Vector3 old_Position;

	// Use this for initialization
	void Start () {
		txt = GetComponent<Text> ();
		old_AlphaValue = alphaValue;
		old_Position = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (alphaValue <= 0) {
			txt.transform.Translate(new Vector2(0, 0) * Time.deltaTime);	
		} else {
			txt.transform.Translate(new Vector2(0, moveSpeed) * Time.deltaTime);	
			// Alpha falls by one per second, so with the defaults of alphaValue 1 and moveSpeed
			// 100 the text rises about 100 units over roughly one second.
			alphaValue -= Time.deltaTime;
			txt.color = new Color (txt.color.r, txt.color.g, txt.color.b, alphaValue);
			if (alphaValue < 0) {				
				gameObject.SetActive(false);
						}
			}
	}

	void OnDisable(){
		alphaValue = old_AlphaValue;
		transform.position = old_Position;	
		}
}
