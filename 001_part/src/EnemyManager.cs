/*
 * Spawns waves of ground enemies, with an occasional flying enemy, under the current difficulty
 * level. SpawnBurst waits a random time, picks one spawn point, and schedules staggered small and
 * large spawns. It may add a flyer up to a cap, may advance the difficulty level, and then starts
 * itself again. "Goal Scored" counts goals, "Flying Enemy Killed" frees flyer slots, and "Reset
 * Fade Finished" stops every coroutine and starts over at level 0.
 */
using UnityEngine;
using System.Collections;

public class EnemyManager : MonoBehaviour {
	public GameObject smallEnemyPrefab;
	public GameObject fastSmallEnemyPrefab;
	public GameObject largeEnemyPrefab;
	public GameObject fastLargeEnemyPrefab;
	public GameObject flyingEnemyPrefab;
	public SpawnPoint[] spawnPoints; 
	public Transform[] flyingSpawnPoints;
	public int maxFlyingEnemies = 4;
	public DifficultyLevel[] difficultyLevels;

	private int currentDifficultyIndex;
	private DifficultyLevel currentDifficultyLevel;
	private SpawnPoint currentSpawnPoint;
	
	/// <summary>
	/// The random gap in seconds between consecutive small enemies in a burst, and below it the gap
	/// for large enemies.
	/// </summary>
	private float smallEnemyMinTime = 0.25f;
	private float smallEnemyMaxTime = 1.0f;
	private float largeEnemyMinTime = 1.0f;
	private float largeEnemyMaxTime = 2.0f;
	private float levelTime;
	private float numberOfFlyingEnemies;
	private int numberOfGoals;
	
	[System.Serializable]
	public class SpawnPoint {
		public Transform transform;
		/// <summary>
		/// When set, each enemy spawned at this point gets a TurnLeft message.
		/// </summary>
		public bool lookLeft;
	}
	
	[System.Serializable]
	public class DifficultyLevel {
		/// <summary>
		/// The enemy counts are inclusive ranges, and the spawn times are the random pause in
		/// seconds before each burst.
		/// </summary>
		public int goalsToNextLevel = 10;
		public float spawnMinTime = 1.0f;
		public float spawnMaxTime = 6.0f;
		public int minSmallEnemies = 1;
		public int maxSmallEnemies = 2;
		public int minLargeEnemies = 0;
		public int maxLargeEnemies = 1;
		public float flyingEnemyChance = 0.1f;
		public float fastSmallChance = 0.1f;
		public float fastLargeChance = 0.1f;
	}

	void Start () {
		currentDifficultyLevel = difficultyLevels[0];
		currentSpawnPoint = spawnPoints[0];
		StartCoroutine(SpawnBurst());
	}

	void OnEnable() {
		Messenger.AddListener("Flying Enemy Killed", FlyingEnemyKilled);
		Messenger.AddListener("Reset Fade Finished", Reset);
		Messenger.AddListener("Goal Scored", GoalScored);
	}

	void OnDisable() {
		Messenger.RemoveListener("Flying Enemy Killed", FlyingEnemyKilled);
		Messenger.RemoveListener("Reset Fade Finished", Reset);
		Messenger.RemoveListener("Goal Scored", GoalScored);
	}

	void Reset() {
	
		numberOfFlyingEnemies = 0;
		numberOfGoals = 0;
		// This stops the burst chain and any delayed spawns that have not fired yet. Without it, a
		// second chain would run next to the new one.
		StopAllCoroutines();
		
		currentDifficultyIndex = 0;
		currentDifficultyLevel = difficultyLevels[0];
		
		StartCoroutine(SpawnBurst());
	}

	void GoalScored() {
		// The total is cumulative and only cleared by Reset. Each level's goalsToNextLevel is
		// compared against this running total, so with thresholds of 10 and 10, reaching 10 goals
		// advances one level per burst twice.
		numberOfGoals++;
	}
	
	void FlyingEnemyKilled() {
		numberOfFlyingEnemies--;
	}

	void Update () {
	}

	IEnumerator SpawnBurst() {
		yield return new WaitForSeconds(Random.Range(currentDifficultyLevel.spawnMinTime, currentDifficultyLevel.spawnMaxTime));

		// The delayed spawns read this field when they fire, so a later burst that picks a new
		// point redirects any of them still pending.
		currentSpawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];

		// The +1 makes the maximum reachable: a range of 1 to 2 gives 1 or 2.
		int numberOfSmallEnemies = Random.Range(currentDifficultyLevel.minSmallEnemies, currentDifficultyLevel.maxSmallEnemies + 1);
		int numberOfLargeEnemies = Random.Range(currentDifficultyLevel.minLargeEnemies, currentDifficultyLevel.maxLargeEnemies + 1);

		// Delays add up from 0. Gaps of 0.5 and 0.8 place three enemies at 0, 0.5 and 1.3 seconds.
		float currentSpawnTime = 0;
		for(int i = 0; i < numberOfSmallEnemies; i++) {
			StartCoroutine(SpawnSmallEnemy(currentSpawnTime));

			currentSpawnTime += Random.Range(smallEnemyMinTime, smallEnemyMaxTime);
		}

		currentSpawnTime = 0;
		for(int i = 0; i < numberOfLargeEnemies; i++) {
			StartCoroutine(SpawnLargeEnemy(currentSpawnTime));

			currentSpawnTime += Random.Range(largeEnemyMinTime, largeEnemyMaxTime);
		}

		if(MathfExtended.PercentChance(currentDifficultyLevel.flyingEnemyChance))
			SpawnFlyingEnemy();

		// The level is checked once per burst and never moves past the last entry.
		if(numberOfGoals >= currentDifficultyLevel.goalsToNextLevel && 
		   currentDifficultyIndex < difficultyLevels.Length -1) {
				currentDifficultyIndex++;
				currentDifficultyLevel = difficultyLevels[currentDifficultyIndex];
		}
		
		// Each burst starts the next, so spawning goes on until StopAllCoroutines.
		StartCoroutine(SpawnBurst());
	}

	IEnumerator SpawnSmallEnemy(float theDelayTime) {
		yield return new WaitForSeconds(theDelayTime);

		GameObject instance;

		if(MathfExtended.PercentChance(currentDifficultyLevel.fastSmallChance)) {
			instance  = Instantiate(fastSmallEnemyPrefab, currentSpawnPoint.transform.position, currentSpawnPoint.transform.rotation) as GameObject;
		} else {
			instance = Instantiate(smallEnemyPrefab, currentSpawnPoint.transform.position, currentSpawnPoint.transform.rotation) as GameObject;
		}
		
		if(currentSpawnPoint.lookLeft) {
			instance.SendMessage("TurnLeft");
		}
	}

	IEnumerator SpawnLargeEnemy(float theDelayTime) {
		yield return new WaitForSeconds(theDelayTime);
		
		GameObject instance;
		
		if(MathfExtended.PercentChance(currentDifficultyLevel.fastLargeChance)) {
			instance  = Instantiate(fastLargeEnemyPrefab, currentSpawnPoint.transform.position, currentSpawnPoint.transform.rotation) as GameObject;
		} else {
			instance = Instantiate(largeEnemyPrefab, currentSpawnPoint.transform.position, currentSpawnPoint.transform.rotation) as GameObject;
		}
				
		if(currentSpawnPoint.lookLeft) {
			instance.SendMessage("TurnLeft");
		}
	}

	void SpawnFlyingEnemy() {
		// An index is drawn even when the cap blocks the spawn. The count only falls on "Flying
		// Enemy Killed".
		int index = Random.Range(0, flyingSpawnPoints.Length);

		if(numberOfFlyingEnemies < maxFlyingEnemies) {
			Instantiate(flyingEnemyPrefab, flyingSpawnPoints[index].position, flyingSpawnPoints[index].rotation);

			numberOfFlyingEnemies++;
		}
	}
}
