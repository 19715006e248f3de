/*
 * Records what the player has collected so a level reset can bring it back. Coins and the star
 * register through messages. A checkpoint commits those pickups by clearing the coin list and the
 * star, so they stay collected after later resets. "Reset Fade Finished" reactivates and resets
 * each tracked object and then syncs the coins' rotations.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicObjectManager : MonoBehaviour {
	private List<GameObject> dynamicObjects;
	private List<GameObject> coins;
	private GameObject star;

	void Start () {
		dynamicObjects = new List<GameObject>();
		coins = new List<GameObject>();
	}
	
	void OnEnable() {
		Messenger.AddListener("Reset Fade Finished", Reset);
		Messenger<GameObject>.AddListener("Add Dynamic Object", AddDynamicObject);
		Messenger<GameObject>.AddListener("Add Coin", AddCoin);
		Messenger<GameObject>.AddListener("Add Star", AddStar);
		Messenger<int>.AddListener("Checkpoint", CheckpointReached);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("Reset Fade Finished", Reset);
		Messenger<GameObject>.RemoveListener("Add Dynamic Object", AddDynamicObject);
		Messenger<GameObject>.RemoveListener("Add Coin", AddCoin);
		Messenger<GameObject>.RemoveListener("Add Star", AddStar);
		Messenger<int>.RemoveListener("Checkpoint", CheckpointReached);
	}

	void AddDynamicObject(GameObject theObject) {
		dynamicObjects.Add(theObject);
	}

	void AddCoin(GameObject theObject) {
		coins.Add(theObject);
	}

	void AddStar(GameObject theStar) {
		star = theStar;
	}

	/// <summary>
	/// The dynamic object list is not cleared here, so these objects are reported again at every
	/// checkpoint and still reset later.
	/// </summary>
	void CheckpointReached(int uselessNumber) {
		foreach(GameObject g in dynamicObjects) {
			Messenger<string>.Broadcast("Add Destroyed Item", g.name);
		}
		
		coins.Clear();
		star = null;
	}

	/// <summary>
	/// Each object is activated before it gets the Reset message. Coins turn their whole hierarchy
	/// back on in their own Reset.
	/// </summary>
	void Reset() {
		foreach(GameObject g in dynamicObjects) {
			g.active = true;
			g.SendMessage("Reset");
		}
		
		foreach(GameObject c in coins) {
			c.active = true;
			c.SendMessage("Reset");
		}
		
		if(star != null) {
			star.SetActiveRecursively(true);
		}
		
		// The broadcast comes after reactivation, because re-enabled coins only listen again once
		// their OnEnable has run.
		Messenger.Broadcast("Sync Initial Rotations");
	}
}
