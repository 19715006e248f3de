/*
 * Spawns the balls for the round and shows the new ball's name each time. Start and the "Reset
 * Fade Finished" message always place the first prefab at the first spawn point. "Goal Scored" and
 * "New Ball" each pick a random prefab and spawn point, avoiding an immediate repeat of either.
 * The name label is clamped into a box between the "Name Min" and "Name Max" scene objects.
 */
using UnityEngine;

public class BallManager : MonoBehaviour {
	public GameObject ballNameSpawn;
	public GameObject ballNamePrefab;
	public BallInfo[] ballPrefabs;
	public Transform[] spawnPoints;

	/// <summary>
	/// Both start at 0, which matches the first ball that Start places, so the first random pick
	/// also avoids index 0.
	/// </summary>
	private int lastSpawnIndex;
	private int lastBallIndex;
	private Transform nameMin;
	private Transform nameMax;

	[System.Serializable]
	public class BallInfo {
		public string name;
		public string description;
		public int goalsToUnlock = 10;
		public GameObject prefab;
	}

	// Use this for initialization
	void Start () {
		// These marker objects must exist by these exact names, or Find returns null and reading
		// transform fails.
		nameMin = GameObject.Find("Name Min").transform;
		nameMax = GameObject.Find("Name Max").transform;
		Instantiate(ballPrefabs[0].prefab, spawnPoints[0].position, spawnPoints[0].rotation);
	}

	void OnEnable() {
		Messenger.AddListener("Reset Fade Finished", Reset);
		Messenger.AddListener("Goal Scored", GoalScored);
		Messenger.AddListener("New Ball", NewBall);
	}

	void OnDisable() {
		Messenger.RemoveListener("Reset Fade Finished", Reset);
		Messenger.RemoveListener("Goal Scored", GoalScored);
		Messenger.RemoveListener("New Ball", NewBall);
	}

	void Reset() {
		Instantiate(ballPrefabs[0].prefab, spawnPoints[0].position, spawnPoints[0].rotation);
	}

	void GoalScored() {
		// The integer Random.Range excludes its upper bound, so the results run from 0 to Length -
		// 1.
		int ballIndex = Random.Range(0, ballPrefabs.Length);
		int spawnIndex = Random.Range(0, spawnPoints.Length);

		// A repeat moves to a neighbour: if the last index was 2 and 2 comes up again, 1 is used,
		// and a repeat of 0 becomes 1. Each array therefore needs at least two entries.
		if(ballIndex == lastBallIndex) {
			if(ballIndex == 0) 
				ballIndex++;
			else
				ballIndex--;
		}

		if(spawnIndex == lastSpawnIndex) {
			if(spawnIndex == 0)
				spawnIndex++;
			else
				spawnIndex--;
		}

		lastBallIndex = ballIndex;
		lastSpawnIndex = spawnIndex;

		Instantiate(ballPrefabs[ballIndex].prefab, spawnPoints[spawnIndex].position, spawnPoints[spawnIndex].rotation);
		CreateBallName(ballPrefabs[ballIndex].name);
	}

	/// <summary>
	/// Does the same as GoalScored. It is reached when a ball leaves the bounds or a bomb explodes.
	/// </summary>
	void NewBall() {
		int ballIndex = Random.Range(0, ballPrefabs.Length);
		int spawnIndex = Random.Range(0, spawnPoints.Length);

		if(ballIndex == lastBallIndex) {
			if(ballIndex == 0) 
				ballIndex++;
			else
				ballIndex--;
		}
		
		if(spawnIndex == lastSpawnIndex) {
			if(spawnIndex == 0)
				spawnIndex++;
			else
				spawnIndex--;
		}
		
		lastBallIndex = ballIndex;
		lastSpawnIndex = spawnIndex;
		
		Instantiate(ballPrefabs[ballIndex].prefab, spawnPoints[spawnIndex].position, spawnPoints[spawnIndex].rotation);
		CreateBallName(ballPrefabs[ballIndex].name);
	}

	/// <summary>
	/// Only x and y are clamped, and z keeps the spawn marker's value. For example, a spawn x of 12
	/// with bounds 0 to 10 gives 10. The label receives its text through a SetName message.
	/// </summary>
	void CreateBallName(string theName) {
		Vector3 position = ballNameSpawn.transform.position;

		position.x = Mathf.Clamp(position.x, nameMin.position.x, nameMax.position.x);
		position.y = Mathf.Clamp(position.y, nameMin.position.y, nameMax.position.y);

		GameObject temp = Instantiate(ballNamePrefab, position, ballNameSpawn.transform.rotation) as GameObject;
		temp.SendMessage("SetName", theName);
	}

	void Update () {
	}
}
