using UnityEngine;

public class OpenLevel1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// NGUI sends OnClick here; the scene name must be in build settings.
	/// </summary>
	private void OnClick()
	{
         Application.LoadLevel("Level_1gameplay");
	}
}
