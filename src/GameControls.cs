/*
 * Drives the touch controls of the aiming view. It sizes the aim and shoot buttons, and when the
 * aim button is released it swaps the gun's side camera for its scope camera. Releasing the shoot
 * button fires and hides the scope overlay and shoot button, while a slider sets the scope's field
 * of view. Flags are read from and cleared on the shared GameStatistics instance, and touches act
 * only while gameState is 0.
 */
using UnityEngine;

public class GameControls : MonoBehaviour
{
	GameStatistics stats;
	public GameObject gun;
	public GUITexture aimDownButton;
	public GUITexture shootButton;
	public GUISkin skin;
	public bool showScroll;
	public float scrollBarValue = 60;

	void Awake()
	{
		gun = GameObject.FindGameObjectWithTag("Gun");
		// Both buttons are square, with a side of one 7.5th of the screen width; on a
		// 1500-pixel-wide screen that is 200 by 200.
		aimDownButton.pixelInset = new Rect (0, 0, Screen.width / 7.5f, Screen.width / 7.5f);
		shootButton.pixelInset = new Rect (0, 0, Screen.width / 7.5f, Screen.width / 7.5f);
		skin.verticalSliderThumb.fixedHeight = Screen.width / 15f;
		skin.verticalSliderThumb.fixedWidth = Screen.width / 15f;
	}

	// Use this for initialization
	void Start () 
	{
		stats = GameStatistics.GetInstance("GameControls");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape drops the shared stats and restores normal time before reloading, so the reloaded
		// scene starts with a fresh instance and does not stay paused or slowed.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GameStatistics.DestroyInstance();
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}
		
		// When resetCams is raised, the side camera and aim button come back and the flag is
		// cleared, so this runs once per request.
		if (stats.resetCams)
		{
			aimDownButton.gameObject.SetActive(true);
			gun.GetComponent<GunScript>().sideCam.gameObject.SetActive(true);
			gun.GetComponent<GunScript>().scopeCam.gameObject.SetActive(false);
			stats.resetCams = false;
		}
		// Only the first touch is read, and only while gameState is 0, so the controls do nothing
		// on pause, win or fail.
		if (Input.touchCount > 0 && stats.gameState == 0)
		{
			if (shootButton.HitTest(Input.GetTouch(0).position) && shootButton.gameObject.activeSelf)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					gun.GetComponent<GunScript>().ShootToKillKamishiniNoYari();
					gun.GetComponent<GunScript>().scopeOverlay.gameObject.SetActive(false);
					shootButton.gameObject.SetActive(false);
					showScroll = false;
				}
			}
			// Releasing the aim button swaps to the scope camera, shows the overlay and hands over
			// to the shoot button; showScroll lets OnGUI draw the zoom slider.
			if (aimDownButton.HitTest(Input.GetTouch(0).position) && aimDownButton.gameObject.activeSelf)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					gun.GetComponent<GunScript>().scopeCam.gameObject.SetActive(true);
					gun.GetComponent<GunScript>().sideCam.gameObject.SetActive(false);
					gun.GetComponent<GunScript>().scopeOverlay.gameObject.SetActive(true);
					aimDownButton.gameObject.SetActive(false);
					shootButton.gameObject.SetActive(true);
					showScroll = true;
				}
			}
		}
	}
	
	void OnGUI()
	{
		if (showScroll)
		{	
			// The slider runs from 12 to 60 and its value becomes the scope camera's field of view
			// on every GUI pass, so dragging toward 12 zooms in.
			scrollBarValue = GUI.VerticalSlider (new Rect (Screen.width * 0.05f, Screen.height * 0.5f, Screen.width / 10f, Screen.height / 2.5f), scrollBarValue, 12, 60, skin.GetStyle("verticalslider"), skin.GetStyle("verticalsliderthumb"));
			gun.GetComponent<GunScript>().scopeCam.fieldOfView = scrollBarValue;
		}
	}
}
