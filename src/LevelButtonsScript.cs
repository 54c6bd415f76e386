/*
 * Acts as level-select button N, with N parsed from the object's name. It shows the block texture
 * while CompletedLevels is below 2N, and a release with enough progress loads build index 2N-1, so
 * button 3 needs 6 and loads scene 5.
 */
using UnityEngine;

public class LevelButtonsScript : MonoBehaviour 
{
	
	public Texture block;
	// Use this for initialization
	void Start () 
	{
		
		if (PlayerPrefs.GetInt("CompletedLevels", 2) < int.Parse (gameObject.name) * 2)
		{
			guiTexture.texture = block;
		}
		guiTexture.pixelInset = new Rect (0, 0, Screen.width / 7.5f, Screen.width / 7.5f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount > 0)
		{
			if (guiTexture.HitTest(Input.GetTouch(0).position) && guiTexture.gameObject.activeSelf)
			{
					if (Input.GetTouch(0).phase == TouchPhase.Ended && PlayerPrefs.GetInt("CompletedLevels", 2) >= int.Parse (gameObject.name) * 2)
					{
						Application.LoadLevel(int.Parse (gameObject.name) * 2 - 1);
					}
			}
		}
	}
}
