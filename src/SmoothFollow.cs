/*
 * Keeps the camera behind its target at a fixed horizontal distance, easing its yaw and height
 * toward the target's each frame and then looking at it.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null)
		{
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			
			// Lerp factors scale with Time.deltaTime, so with rotationDamping 3 at 60 frames per
			// second each step closes 5% of the angle gap; LerpAngle takes the shorter way round.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			
			transform.position = target.position;
			// The camera is placed distance units behind along the eased yaw, then its height is
			// overwritten, so the gap stays horizontal.
			transform.position -= currentRotation * Vector3.forward * distance;
			transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
			
			transform.LookAt(target);
		}
	}
}
