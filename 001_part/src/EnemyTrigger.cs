using UnityEngine;

public class EnemyTrigger : MonoBehaviour {
		
	public GameObject enemy;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerEnter(Collider other){
		// Only ball hits broadcast "Enemy Killed". Explosions kill without it. The enemy must
		// handle Kill.
		if(other.gameObject.layer == k.LAYER_BALLS){
			Messenger.Broadcast("Enemy Killed");
			enemy.SendMessage("Kill");
		}
		else if(other.gameObject.CompareTag("Explosion")){
			enemy.SendMessage("Kill");	
		}
	}
	
	
	
}
