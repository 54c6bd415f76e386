using UnityEngine;

public class OpenLevel5 : MonoBehaviour {

    /// <summary>
    /// Scene name set per button in the inspector, passed unchanged.
    /// </summary>
    public string levelId;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick()
	{
		Application.LoadLevel(levelId);
	}
}
