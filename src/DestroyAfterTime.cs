using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

	public float startTime;
	public float delay;
	public bool isCamera;
	private GameStatistics stats;
	
	// Use this for initialization
	void Start () {
		// Start runs on first enable, so the delay counts from enabling.
		startTime = Time.timeSinceLevelLoad;
		stats = GameStatistics.GetInstance("DestroyAfterTime");
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeSinceLevelLoad > startTime + delay){
      			// Flag camera removal so shared stats can reset cameras.
      			if(isCamera)
				stats.resetCams = true;
			Destroy(gameObject);
		}
	}
}
