/*
 * Sizes the begin button like the in-level menu buttons, and when a touch is released over it,
 * shows the level-select screen and hides the button.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
	public GUITexture beginButton;
	public GameObject levelsScreen;
	// Use this for initialization
	void Start () 
	{
		beginButton.pixelInset = new Rect (0, 0, Screen.width / 3.178f, Screen.height / 15.238f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount > 0)
		{
			if (beginButton.HitTest(Input.GetTouch(0).position) && beginButton.gameObject.activeSelf)
			{
					if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						
						levelsScreen.gameObject.SetActive (true);
						beginButton.gameObject.SetActive (false);
					}
			}
		}
	}
}
