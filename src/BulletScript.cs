/*
 * On spawn the bullet detaches its child camera and raycasts ahead to learn whether its path ends
 * on a "Target", then arms DestroyAfterTime timers on itself and the camera to match. While the
 * game state is 0 it moves forward each frame, spinning and dropping the time scale to 0.01 once
 * within 20 units of a target's hit point. On collision it either points the camera at the hit
 * object or shortens the camera's timer and destroys itself, and every collision branch sets the
 * time scale back to 1.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	public float bulletSpeed;
	public float bulletRotationSpeed;
	public GameObject hitParticles;

	Transform myCam;
	bool isTarget;
	Vector3 hitObjectPosition;
	private GameStatistics stats;

	//when bullet is instantiated
	void Awake(){
      
		// The camera is cached before unparenting so later handlers can still reach it, and
		// unparenting keeps Destroy(gameObject) from taking the camera with it.
		myCam = transform.GetChild(0);
		transform.GetChild(0).parent = null;
	

		RaycastHit hit;

		// With no hit within 10000 units, hitObjectPosition stays at the zero vector and isTarget
		// stays false.
		if(Physics.Raycast(transform.position, transform.forward, out hit, 10000f)){
			
			hitObjectPosition = hit.point;

			if(hit.collider.tag == "Target"){
				// Disabling the agent and zeroing its speed and acceleration keeps the target at
				// the point the ray hit.
				hit.collider.gameObject.GetComponent<NavMeshAgent>().enabled = false;
				hit.collider.gameObject.GetComponent<NavMeshAgent>().speed = 0.0f;
				hit.collider.gameObject.GetComponent<NavMeshAgent>().acceleration = 0.0f;
				Debug.Log("isTarget");
				isTarget = true;
				myCam.gameObject.GetComponent<DestroyAfterTime>().enabled = true;
				// Only the bullet's delay changes here, so the camera's timer keeps whatever delay
				// it already had.
				gameObject.GetComponent<DestroyAfterTime>().delay = 1f;
        //this is so that when bullet destroy camera is also destroyed because
        //otherwise camera will destroy itself of belonging to bullet earler
        //and will obstruct raycast


				gameObject.GetComponent<DestroyAfterTime>().enabled = true;
			}
			else{
				// A non-target hit gives the camera a 0.5 second lifetime.
				myCam.gameObject.GetComponent<DestroyAfterTime>().delay = 0.5f;
				myCam.gameObject.GetComponent<DestroyAfterTime>().enabled = true;
				gameObject.GetComponent<DestroyAfterTime>().enabled = true;
			}
		}
		else{
			myCam.gameObject.GetComponent<DestroyAfterTime>().delay = 0.5f;
			myCam.gameObject.GetComponent<DestroyAfterTime>().enabled = true;
			gameObject.GetComponent<DestroyAfterTime>().enabled = true;
		}

		
	}


	void Start () {
		// Update reads stats, so it depends on Start having run first.
		stats = GameStatistics.GetInstance("BulletScript");
	}
	
	// Update is called once per frame
	void Update () {
		if(stats.gameState == 0){
			
			if(isTarget)
				transform.Rotate(0, 0, bulletRotationSpeed*Time.deltaTime);
			transform.Translate(0, 0, bulletSpeed*Time.deltaTime, Space.Self);

			// Movement uses the scaled deltaTime, so at a time scale of 0.01 the bullet covers 100
			// times less distance per real second.
			if(Vector3.Distance(transform.position, hitObjectPosition) < 20 && isTarget)
				Time.timeScale = 0.01f;
		}
	
	}

	// Method called when collision is detected
	void OnCollisionEnter(Collision other){ //others is collided object

		if(other.collider.tag == "Target"){

			audio.PlayOneShot(audio.clip); // attach sound to bullet object to hear sound


			myCam.gameObject.GetComponent<DestroyAfterTime>().enabled = true;
			myCam.gameObject.GetComponent<SmoothFollow>().target = other.transform;            
      			myCam.gameObject.GetComponent<SmoothFollow>().height = 5f;
      			myCam.gameObject.GetComponent<SmoothFollow>().distance = 15f;            
			myCam.gameObject.GetComponent<SmoothLookAt>().target = other.transform;
			myCam.gameObject.GetComponent<SmoothLookAt>().enabled = true;
			Instantiate(hitParticles, transform.position, transform.rotation);
			rigidbody.velocity = Vector3.zero;
			Time.timeScale = 1;
		}
		else{
			// A 0.01 delay removes the camera on the next frames after the miss.
			myCam.gameObject.GetComponent<DestroyAfterTime>().delay = 0.01f;
			myCam.gameObject.GetComponent<DestroyAfterTime>().enabled = true;
			gameObject.GetComponent<DestroyAfterTime>().enabled = true;

			Time.timeScale = 1;
			Destroy(gameObject);
		}
	}

	void OnCollisionExit(Collision other){

		Debug.Log("Collision  : "+other.collider.name);
		if(other.collider.tag == "Target"){
			myCam.gameObject.GetComponent<DestroyAfterTime>().enabled = true;
			myCam.gameObject.GetComponent<SmoothFollow>().target = other.transform;            
      			myCam.gameObject.GetComponent<SmoothFollow>().height = 5f;
      			myCam.gameObject.GetComponent<SmoothFollow>().distance = 15f;            
			myCam.gameObject.GetComponent<SmoothLookAt>().target = other.transform;
			myCam.gameObject.GetComponent<SmoothLookAt>().enabled = true;
			Instantiate(hitParticles, transform.position, transform.rotation);

			Time.timeScale = 1;
			Destroy(gameObject);
		}
		else{
			myCam.gameObject.GetComponent<DestroyAfterTime>().delay = 0.01f;
			myCam.gameObject.GetComponent<DestroyAfterTime>().enabled = true;
			gameObject.GetComponent<DestroyAfterTime>().enabled = true;
		
			Time.timeScale = 1;
			Destroy(gameObject);
		}
	}

}
