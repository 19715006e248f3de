/*
 * Keeps one enemy alive at this spot: it spawns one at start, hands it the transforms of the child
 * objects named left boundry and right boundry, and spawns a new one five seconds after it is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class BasicEnemyManager : MonoBehaviour {
	
	public GameObject enemyPrefab;
	
	GameObject leftBoundry;
	GameObject rightBoundry;
	GameObject enemyInstance = null;
	
	bool isRespawning = false;
	
	// Use this for initialization
	void Start () {
		leftBoundry = transform.Find("left boundry").gameObject;
		rightBoundry = transform.Find("right boundry").gameObject;
		
		Spawn();
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed instance compares equal to false through UnityEngine.Object's bool
		// conversion; isRespawning stops a second coroutine from starting during the wait.
		if((enemyInstance == false) && (isRespawning == false)){
			StartCoroutine(ReSpawn());
		}		
	}
	
	
	void Spawn(){
		enemyInstance = (GameObject)Instantiate(enemyPrefab, transform.position, transform.rotation);
		
		enemyInstance.BroadcastMessage("SetLeftBoundry", leftBoundry.transform, SendMessageOptions.DontRequireReceiver);
		enemyInstance.BroadcastMessage("SetRightBoundry", rightBoundry.transform, SendMessageOptions.DontRequireReceiver);		
		
	}
	
	IEnumerator ReSpawn(){
		isRespawning = true;

		yield return new WaitForSeconds(5);
	
		Spawn();
		isRespawning = false;
	}
	
	
	
}
