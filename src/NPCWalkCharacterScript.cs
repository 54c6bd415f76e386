/*
 * Moves a character with its NavMeshAgent toward a target point and reacts to bullet hits. A
 * target NPC counts toward the shared destroyed total on its first hit and stops moving. A
 * non-target hit sets gameState 3 after two seconds, failing the level. Within 3 units of its
 * point it picks a new random point when autoSearch is on; otherwise levels 3 and 4 set animator
 * flags, and level 4 also freezes the agent.
 */
using UnityEngine;
using System.Collections;

public class NPCWalkCharacterScript : MonoBehaviour
{
	public GameObject[] navMeshTargets;
	GameObject target;
	bool isHit;
	public bool isNPCTarget = true;
	GameStatistics stats;	
	public bool doSomething = true;
	public bool isBride;
	float startTime;
	public bool autoSearch;
	
	public bool isClone;
	public bool isNonMoving;
	
	// Use this for initialization
	void Start () 
	{
		stats = GameStatistics.GetInstance("NPCWalkCharacterScript");
		startTime = Time.timeSinceLevelLoad;
		if (doSomething)
		{
			if (!isBride)
			{
				if (autoSearch)
				{
					navMeshTargets = GameObject.FindGameObjectsWithTag("NavMeshTarget");
				}
				// navMeshTargets must not be empty; integer Random.Range excludes its upper bound,
				// so any index from 0 to Length-1 can be drawn.
				target = navMeshTargets[Random.Range(0, navMeshTargets.Length)];
				gameObject.GetComponent<NavMeshAgent>().SetDestination(target.transform.position);
			}
			if (isBride)
			{
				target = navMeshTargets[0];
				gameObject.GetComponent<NavMeshAgent>().SetDestination(navMeshTargets[0].transform.position);
				gameObject.GetComponent<NavMeshAgent>().enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (doSomething)
		{
			// target is null after a hit, so the !isHit test must come first to keep
			// target.transform from being read.
			if (!isHit && Vector3.Distance(transform.position, target.transform.position) < 3)
			{
				if (autoSearch)
				{
					ChooseTarget();
				}
				else if (stats.level == 3)
				{
					gameObject.GetComponent<Animator>().SetBool("ReachedTarget", true);
					if (isClone)
					{
						gameObject.GetComponent<Animator>().SetBool("isClone", true);
					}
				}
				else if (stats.level == 4)
				{
					gameObject.GetComponent<Animator>().SetBool("TargetReached", true);
					gameObject.GetComponent<NavMeshAgent>().speed = 0;
					gameObject.GetComponent<NavMeshAgent>().acceleration = 0;
				}
			}
			// An agent that starts disabled, as the bride's does, is enabled after 5 seconds and
			// sent to the first point; once enabled, this check stops it from repeating.
			if (!isHit && startTime + 5 < Time.timeSinceLevelLoad && !gameObject.GetComponent<NavMeshAgent>().enabled)
			{
				gameObject.GetComponent<NavMeshAgent>().enabled = true;
				gameObject.GetComponent<NavMeshAgent>().SetDestination(navMeshTargets[0].transform.position);
			}
		}
	}
	
	void ChooseTarget()
	{
		navMeshTargets = GameObject.FindGameObjectsWithTag("NavMeshTarget");
		target = navMeshTargets[Random.Range(0, navMeshTargets.Length)];
		gameObject.GetComponent<NavMeshAgent>().SetDestination(target.transform.position);
	}
	
	
	
	
	void OnCollisionEnter(Collision other)
	{
		if (other.collider.tag == "Bullet" && !isHit)
		{
			if (isNPCTarget)
			{
				// The first bullet collision with a target counts toward the win total in
				// GameStatistics.
				stats.numberOfTargetsDestroyed ++;
				
				// Disabling the agent stops movement, and isHit then shuts off both distance
				// checks in Update.
				gameObject.GetComponent<NavMeshAgent>().enabled = false;
				gameObject.GetComponent<Animator>().SetBool("isHit", true);
				gameObject.GetComponent<Animator>().SetBool("isTarget", true);
				
				target = null;
				isHit = true;
			}
			else
			{
				Debug.Log("End Game");
				gameObject.GetComponent<Animator>().SetBool("isHit", true);
				StartCoroutine(DelayEnd(2));
			}
		}
	}
	
	//Lose game condition
	public IEnumerator DelayEnd(float seconds)
	{
		//loses game
		yield return new WaitForSeconds(seconds);
		stats.gameState = 3;
	}
}
