using UnityEngine;

public class Rotate : MonoBehaviour {

	// Use this for initialization
	public float rotate;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotation is in degrees per frame around local Y, so speed follows the frame rate.
		transform.Rotate(0, rotate, 0);
	}
}
