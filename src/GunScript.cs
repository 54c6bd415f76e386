/*
 * Aims the gun by dragging the first touch during play and fires by spawning the bullet prefab at
 * the launcher's position and rotation; it also holds the cameras and scope overlay that
 * GameControls switches.
 */
using UnityEngine;

public class GunScript : MonoBehaviour 
{
	public GameObject launcher;
	public GameObject bullet;
	public Camera sideCam;
	public Camera scopeCam;
	public GUITexture scopeOverlay;
	public float YMin;
	public float YMax;
	float lastTouchX;
	float lastTouchY;
	GameStatistics stats;
	// Use this for initialization
	void Start () 
	{
		stats = GameStatistics.GetInstance("GunScript");
		scopeOverlay.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (stats.gameState == 0 && Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// Only a touch moving within the middle 70% of the screen width aims.
				if (Input.GetTouch(0).position.x > Screen.width * 0.15f)
				{
					if (Input.GetTouch(0).position.x < Screen.width * 0.85f)
					{
						transform.Rotate (0, Input.GetTouch(0).deltaPosition.x, -1 * Input.GetTouch(0).deltaPosition.y, Space.World);
						// Horizontal drag yaws about world Y and vertical drag turns about world
						// Z; X is then reset to 0 and yaw clamped to YMin..YMax, compared in
						// eulerAngles' 0 to 360 range.
						transform.eulerAngles = new Vector3 (0, Mathf.Clamp (transform.eulerAngles.y, YMin, YMax), transform.eulerAngles.z);
					}
				}
			}
		}
	}
	
	public void ShootToKillKamishiniNoYari()
	{
		Instantiate(bullet, launcher.transform.position, launcher.transform.rotation);
	}
}
