using UnityEngine;

public class GrabTrigger : MonoBehaviour {
	public bool touchingPet;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}//end update
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Pet"){
			touchingPet = true;
		}
		//petthrown
		else if(other.CompareTag("Pet Thrown")){
		}
	}
	
	/// <summary>
	/// touchingPet is set only by "Pet" entering, but cleared when either "Pet" or "Pet Thrown"
	/// leaves.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(other.tag == "Pet"){
			touchingPet = false;
		}
		//petthrown
		else if(other.CompareTag("Pet Thrown")){
				touchingPet = false;
		}
	}//end OnTriggerExit
}//end class
