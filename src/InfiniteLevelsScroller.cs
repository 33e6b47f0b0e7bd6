/*
 * Holds next-button references and a button gap for level scrolling; generateNewLevels currently
 * only logs the scroll value.
 */
using UnityEngine;

public class InfiniteLevelsScroller : MonoBehaviour {

    public GameObject[] nextButtons;
    public int levelButtonGap = 250;
    
    void Start () 
    {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void generateNewLevels(Vector2 currentScrollValue)
    {
        Debug.Log("Current scroll value : " + currentScrollValue);
    }
}
