/*
 * Keeps one persistent object that holds per-level results, checkpoint state and high scores, and
 * turns them into Game Center reports. Awake loads the stored bests from PlayerPrefs and keeps a
 * single instance alive across scene loads. OnEnable subscribes handlers to Messenger events that
 * set the checkpoint, the leftover time and a list of destroyed object names. LevelComplete writes
 * per-level PlayerPrefs flags, then a delayed coroutine counts those flags across all levels and
 * reports progress percentages. SetScore and SetPlayerDistance report leaderboard values and
 * threshold achievements, each through ReportAchievment after its own delay, and after every scene
 * load objects named in the destroyed list are removed again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameDirector : MonoBehaviour
{
	/// <summary>
	/// Number of levels in each world, index 0 being world 1. The badge counters walk it to build
	/// every level key, so it must be set before they run.
	/// </summary>
	public int[] levels;
	/// <summary>
	/// Badge flags for the last completed level only; LevelComplete resets all three to false
	/// before setting any of them.
	/// </summary>
	public bool diamondBadge;
	public bool emeraldBadge;
	public bool rubyBadge;
	/// <summary>
	/// Copied straight from LevelComplete's arguments for the latest result.
	/// </summary>
	public int levelCompleteSeconds;
	public int levelGoalSeconds;
	public int levelCoins;
	public int levelCoinGoal;
	/// <summary>
	/// Level key such as "World 1 Level 3"; nextLevel holds the following key or "main menu".
	/// </summary>
	public string currentLevel;
	public string nextLevel;
	
	/// <summary>
	/// Set from Messenger events during play. ClearDestroyedItems zeroes leftoverCoins and
	/// leftoverStar but leaves the checkpoint and leftover time alone.
	/// </summary>
	public int currentCheckpoint;
	public float leftoverLevelTime;
	public int leftoverCoins;	
	public bool leftoverStar;
	
	/// <summary>
	/// Totals passed in by SetCollectibles; they drive the diamond, emerald and ruby achievement
	/// thresholds.
	/// </summary>
	public int numberOfCoins;
	public int numberOfDiamonds;
	public int numberOfEmeralds;
	public int numberOfRubies;
	
	/// <summary>
	/// Last reported values; the hi values start from PlayerPrefs in Awake and only ever rise.
	/// </summary>
	private int score;
	private int hiScore;
	
	private int playerDistance;
	private int hiPlayerDistance;
	
	/// <summary>
	/// True only when the last SetScore strictly beat the stored best; a tie leaves it false.
	/// </summary>
	private bool newHiScore;
	/// <summary>
	/// Names of scene objects to remove again after every scene load; names build up until
	/// ClearDestroyedItems empties the list.
	/// </summary>
	private List<string> destroyedItemNames;
	
	/// <summary>
	/// Lets Update authenticate exactly once, on the first frame this object updates.
	/// </summary>
	private bool firstFrame = true;	
	
	// Singleton
	private static GameDirector instance = null;
	public static GameDirector Instance { get { return instance; } }
	
	/// <summary>
	/// The stored bests are read before the duplicate check, so a duplicate also loads them before
	/// it is destroyed; only the first instance is registered and kept across scene loads.
	/// </summary>
	private void Awake() {
		useGUILayout = false;

		if (PlayerPrefs.HasKey("Hi Score"))	{
			hiScore = PlayerPrefs.GetInt("Hi Score");
		}
		else {
			hiScore = 0;
		}		
		
		if (PlayerPrefs.HasKey("Hi Player Distance"))	{
			hiPlayerDistance = PlayerPrefs.GetInt("Hi Player Distance");
		}
		else {
			hiPlayerDistance = 0;
		}
		
		destroyedItemNames = new List<string>();
				
		if (instance != null && instance != this) {
			Destroy(gameObject);
		}
		else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	/// <summary>
	/// Each AddListener here has a matching RemoveListener in OnDisable with the same name and
	/// handler; keep the two lists in step when adding an event.
	/// </summary>
	private void OnEnable() {
		Messenger.AddListener("Menu Up", MenuUp);
		Messenger.AddListener("Menu Down", MenuDown);
		Messenger.AddListener("Menu Left", MenuLeft);
		Messenger.AddListener("Menu Right", MenuRight);
		// These messages get the empty Dummy handler, so receiving them changes nothing here.
		Messenger.AddListener("Menu Select", Dummy);
		Messenger.AddListener("Menu Back", Dummy);		
		Messenger.AddListener("Menu Pause", Dummy);
		Messenger.AddListener("Menu Navigator On Interrupt", Dummy);
		Messenger.AddListener("iCade On", Dummy);
		Messenger.AddListener("iCade Off", Dummy);
		Messenger.AddListener("Menu Navigator On", Dummy);
		Messenger.AddListener("Menu Navigator Off", Dummy);
		Messenger<int>.AddListener("Checkpoint", SetCheckpoint);
		Messenger<float>.AddListener("Leftover Level Time", SetLeftoverLevelTime);
		Messenger<string>.AddListener("Add Destroyed Item", AddDestroyedItem);
		Messenger.AddListener("Clear Destroyed Items", ClearDestroyedItems);
		
		Messenger.AddListener("Sync Initial Rotations", Dummy);
	}
	
	private void OnDisable() {
		Messenger.RemoveListener("Menu Up", MenuUp);
		Messenger.RemoveListener("Menu Down", MenuDown);
		Messenger.RemoveListener("Menu Left", MenuLeft);
		Messenger.RemoveListener("Menu Right", MenuRight);
		Messenger.RemoveListener("Menu Select", Dummy);
		Messenger.RemoveListener("Menu Back", Dummy);
		Messenger.RemoveListener("Menu Pause", Dummy);
		Messenger.RemoveListener("Menu Navigator On Interrupt", Dummy);
		Messenger.RemoveListener("iCade On", Dummy);
		Messenger.RemoveListener("iCade Off", Dummy);
		Messenger.RemoveListener("Menu Navigator On", Dummy);
		Messenger.RemoveListener("Menu Navigator Off", Dummy);
		Messenger<int>.RemoveListener("Checkpoint", SetCheckpoint);
		Messenger<float>.RemoveListener("Leftover Level Time", SetLeftoverLevelTime);
		Messenger<string>.RemoveListener("Add Destroyed Item", AddDestroyedItem);
		Messenger.RemoveListener("Clear Destroyed Items", ClearDestroyedItems);
		
		Messenger.RemoveListener("Sync Initial Rotations", Dummy);
	}
	
	private void Dummy() {}
	
	private void MenuUp() {}
	
	private void MenuDown() {}
		
	private void MenuLeft() {}
		
	private void MenuRight() {}
	
	private void SetCheckpoint(int theCheckpoint) {
		 currentCheckpoint = theCheckpoint;
	}
	
	private void SetLeftoverLevelTime(float theTime) {
		 leftoverLevelTime = theTime;
	}
	
	/// <summary>
	/// Duplicate names are not filtered out.
	/// </summary>
	private void AddDestroyedItem(string theItemName) {
		destroyedItemNames.Add(theItemName);
	}
	
	/// <summary>
	/// Callable directly as well as through "Clear Destroyed Items"; besides emptying the list it
	/// resets the leftover coin and star values.
	/// </summary>
	public void ClearDestroyedItems() {
		destroyedItemNames.Clear();
		leftoverCoins = 0;
		leftoverStar = false;
	}
	
	void Update() {
		if (firstFrame) {
			GameCenterUnity.AuthenticateLocalPlayer();
			firstFrame = false;
		}
	}
	
	/// <summary>
	/// Every threshold is checked on each call, so all earned ones are reported again each time.
	/// For example 5 diamonds, 0 emeralds and 2 rubies start DIAMOND_GRABBER, DIAMOND_COLLECTOR,
	/// RUBY_GRABBER and RUBY_COLLECTOR, each after its own short delay.
	/// </summary>
	public void SetCollectibles(int theNumberOfCoins, int theNumberOfDiamonds, int theNumberOfEmeralds, int theNumberOfRubies) {
		numberOfCoins = theNumberOfCoins;
		numberOfDiamonds = theNumberOfDiamonds;
		numberOfEmeralds = theNumberOfEmeralds;
		numberOfRubies = theNumberOfRubies;
		
		
		// Diamond Achievements
		if (numberOfDiamonds >= 1) {
			StartCoroutine(ReportAchievment(100, "DIAMOND_GRABBER", 0.5f));
		}
		
		if (numberOfDiamonds >= 5) {
			StartCoroutine(ReportAchievment(100, "DIAMOND_COLLECTOR", 0.55f));
		}
		
		if (numberOfDiamonds >= 10) {
			StartCoroutine(ReportAchievment(100, "DIAMOND_HOARDER", 0.6f));
		}
		
		// Emerald Achievements
		if (numberOfEmeralds >= 1) {
			StartCoroutine(ReportAchievment(100, "EMERALD_GRABBER", 0.51f));
		}
		
		if (numberOfEmeralds >= 3) {
			StartCoroutine(ReportAchievment(100, "EMERALD_COLLECTOR", 0.52f));
		}
		
		if (numberOfEmeralds >= 5) {
			StartCoroutine(ReportAchievment(100, "EMERALD_HOARDER", 0.53f));
		}
		
		//Ruby Achievments
		if (numberOfRubies >= 1) {
			StartCoroutine(ReportAchievment(100, "RUBY_GRABBER", 0.4f));
		}
		
		if (numberOfRubies >= 2) {
			StartCoroutine(ReportAchievment(100, "RUBY_COLLECTOR", 0.41f));
		}
		
		if (numberOfRubies >= 3) {
			StartCoroutine(ReportAchievment(100, "RUBY_HOARDER", 0.42f));
		}
	}
	
	/// <summary>
	/// Records one level's result: it stores the time and coin figures, picks the next level,
	/// writes PlayerPrefs flags for the unlock and for each collected item, and starts achievement
	/// reports. Flags are only ever set to true here, so an item collected once stays recorded
	/// across replays.
	/// </summary>
	public void LevelComplete(int theWorldNumber, int theLevelNumber, bool diamondCollected, bool emeraldCollected, bool rubyCollected, bool coinCollected, bool clockCollected, int theLevelCompleteSeconds, int theLevelGoalSeconds, int theCoinsCollected, int theCoinGoal) {
		diamondBadge = false;
		emeraldBadge = false;
		rubyBadge = false;
		
		levelCompleteSeconds = theLevelCompleteSeconds;
		levelGoalSeconds = theLevelGoalSeconds;
		levelCoins = theCoinsCollected;
		levelCoinGoal = theCoinGoal;
		
		// Keys take the form "World 1 Level 3". followingLevel stays in the same world, here
		// "World 1 Level 4".
		string thisLevel = "World " + theWorldNumber.ToString() + " Level " + theLevelNumber.ToString();
		string followingLevel = "World " + theWorldNumber.ToString() + " Level " + (theLevelNumber + 1).ToString();		
		currentLevel = thisLevel;
		
		// With WORLD_ONE_LEVELS at 24, level 23 gives nextLevel "World 1 Level 24", while level 24
		// gives "main menu".
		if (theLevelNumber < k.WORLD_ONE_LEVELS) {
			nextLevel = followingLevel;
		}
		else {
			Debug.Log("next level main menu");
			nextLevel = "main menu";
		}
		// For example, finishing World 1 Level 3 sets "World 1 Level 4 Unlocked" to true.
		string nextLevelKey = followingLevel + " Unlocked";
		
		PlayerPrefsExtended.SetBool(nextLevelKey, true);
		
		// Each item appends a suffix to the level key, such as "World 1 Level 3 Diamond". The
		// counting methods below read exactly these keys, so the suffixes must match.
		if (diamondCollected) {
			diamondBadge = true;
			string collectibleKey = thisLevel + " Diamond";
			PlayerPrefsExtended.SetBool(collectibleKey, true);
		}
		
		
		if (emeraldCollected) {
			emeraldBadge = true;
			string collectibleKey = thisLevel + " Emerald";
			PlayerPrefsExtended.SetBool(collectibleKey, true);
		}
		
		if (rubyCollected) {
			rubyBadge = true;
			string collectibleKey = thisLevel + " Ruby";
			PlayerPrefsExtended.SetBool(collectibleKey, true);
		}
		
		if (coinCollected) {
			string collectibleKey = thisLevel + " Coin";
			PlayerPrefsExtended.SetBool(collectibleKey, true);
		}
		
		if (clockCollected) {
			string collectibleKey = thisLevel + " Clock";
			PlayerPrefsExtended.SetBool(collectibleKey, true);
		}
		
		// Check if newly unlocked gems
		if (diamondCollected || emeraldCollected || rubyCollected) {
			StartCoroutine(ReportAchievment(100, "GEM_GRABBER", 0.3f));
		}
		
		// Check if newly unlocked clock
		if (clockCollected) {
			StartCoroutine(ReportAchievment(100, "CLOCK_COLLECTOR", 0.3f));
		}
		
		// Check if newly unlocked money
		if (coinCollected) {
			StartCoroutine(ReportAchievment(100, "CHA_CHING", 0.3f));
		}
		
		// Started after the flags above are written, so the counts it reads include this level.
		StartCoroutine(IndividualLevelAchievments());
	}
	
	 /// <summary>
	 /// The 0.4 second wait plus each report's own delay puts these percentage reports after the
	 /// 0.3 second reports started by LevelComplete.
	 /// </summary>
	 public IEnumerator IndividualLevelAchievments() {
	    yield return new WaitForSeconds(0.4f);
				
		// The counts are held as float so the divisions below give fractions; with int operands
		// 15/30 would be 0.
		float gemBadges = NumberOfGemBadgesCollected();
		float coinBadges = NumberOfCoinBadgesCollected();
		float clockBadges = NumberOfClockBadgesCollected();
		
		// Percent of a target count, capped at 100: 15 gem badges give 15/30*100 = 50 for
		// GEM_COLLECTOR and about 20.8 for GEM_HOARDER, while 40 badges would give 133 before the
		// cap. Three gem kinds over 24 levels make 72 possible badges.
		float gemMediumAchievment = (gemBadges/30) * 100;
		float gemHardAchievment = (gemBadges/72) * 100;
		
		if (gemMediumAchievment > 100) {
			gemMediumAchievment = 100;
		}
		
		if (gemHardAchievment > 100) {
			gemHardAchievment = 100;
		}
		
		// Coin and clock targets are 10 and 24; for example, 6 coin badges give 60 and 25.
		float coinMediumAchievment = (coinBadges/10) * 100;
		float coinHardAchievment = (coinBadges/24) * 100;
		
		if (coinMediumAchievment > 100) {
			coinMediumAchievment = 100;
		}
		
		if (coinHardAchievment > 100) {
			coinHardAchievment = 100;
		}
		
		float clockMediumAchievment = (clockBadges/10) * 100;
		float clockHardAchievment = (clockBadges/24) * 100;
		
		if (clockMediumAchievment > 100) {
			clockMediumAchievment = 100;
		}
		
		if (clockHardAchievment > 100) {
			clockHardAchievment = 100;
		}
		          
		// Partial percentages are reported too, so progress is sent before a target is reached.
		StartCoroutine(ReportAchievment(gemMediumAchievment, "GEM_COLLECTOR", 0.1f));
		StartCoroutine(ReportAchievment(gemHardAchievment, "GEM_HOARDER", 0.11f));
		
		StartCoroutine(ReportAchievment(coinMediumAchievment, "MONEY_SAVER", 0.1f));
		StartCoroutine(ReportAchievment(coinHardAchievment, "BANKER", 0.11f));
		
		StartCoroutine(ReportAchievment(clockMediumAchievment, "CLOCK_HOARDER", 0.1f));
		StartCoroutine(ReportAchievment(clockHardAchievment, "TIME_LORD", 0.11f));
    }
	
	/// <summary>
	/// Every score goes to the HI_SCORE leaderboard, but the stored best changes only when it is
	/// strictly beaten. For example, with a best of 30000, a score of 60000 is stored, sets
	/// newHiScore and starts POINT_NOVICE and POINT_EXPERT but not POINT_MASTER.
	/// </summary>
	public void SetScore(int theScore) {
		GameCenterUnity.ReportScore(theScore, "HI_SCORE");
		score = theScore;
		
		if (theScore > hiScore) {
			PlayerPrefs.SetInt("Hi Score", theScore);
			hiScore = theScore;
			newHiScore = true;
		}
		else {
			newHiScore = false;
		}
		
		if (theScore >= 25000) {
			StartCoroutine(ReportAchievment(100, "POINT_NOVICE", 0.3f));
		}
		
		if (theScore >= 50000) {
			StartCoroutine(ReportAchievment(100, "POINT_EXPERT", 0.31f));
		}
		
		if (theScore >= 100000) {
			StartCoroutine(ReportAchievment(100, "POINT_MASTER", 0.32f));
		}		
	}
	
	/// <summary>
	/// Works like SetScore for distance but has no new-best flag; all three runner reports share
	/// the 0.42 second delay.
	/// </summary>
	public void SetPlayerDistance(int theDistance) {
		GameCenterUnity.ReportScore(theDistance, "DISTANCE");		
		playerDistance = theDistance;
		
		if (theDistance > hiPlayerDistance) {
			PlayerPrefs.SetInt("Hi Player Distance", theDistance);
			hiPlayerDistance = theDistance;
		}
		
		if (theDistance >= 250) {
			StartCoroutine(ReportAchievment(100, "NOVICE_RUNNER", 0.42f));
		}
		
		if (theDistance >= 500) {
			StartCoroutine(ReportAchievment(100, "EXPERT_RUNNER", 0.42f));
		}
		
		if (theDistance >= 750) {
			StartCoroutine(ReportAchievment(100, "MASTER_RUNNER", 0.42f));
		}		
	}
	
	public int GetScore() {
		return score;
	}
	
	public int GetHiScore() {
		return hiScore;
	}
	
	public bool IsNewHighScore() {
		return newHiScore;
	}
	
	public int GetPlayerDistance() {
		return playerDistance;
	}
	
	public int GetHiPlayerDistance() {
		return hiPlayerDistance;
	}
	
	/// <summary>
	/// Scans every level listed in levels with 1-based world and level numbers and counts the
	/// stored Diamond, Emerald and Ruby flags, so one level adds up to 3. For example, levels =
	/// {24} checks World 1 Level 1 through 24.
	/// </summary>
	public int NumberOfGemBadgesCollected() {
		
		
		int numberOfDiamondsCollected = 0;
		int numberOfEmeraldsCollected = 0;
		int numberOfRubiesCollected = 0;
		
		for (int w = 0; w < levels.Length; w++) {
			for (int l = 0; l < levels[w]; l++) {	 
				
				int worldNumber = w + 1;
				int levelNumber = l + 1;
				string thisLevel = "World " + worldNumber.ToString() + " Level " + levelNumber.ToString();				
				
				string diamondKey = thisLevel + " Diamond";
				
				if (PlayerPrefsExtended.GetBool(diamondKey)) {
					numberOfDiamondsCollected++;
				}
				
				string emeraldKey = thisLevel + " Emerald";
				
				if (PlayerPrefsExtended.GetBool(emeraldKey)) {
					numberOfEmeraldsCollected++;
				}
				
				string rubyKey = thisLevel + " Ruby";
				
				if (PlayerPrefsExtended.GetBool(rubyKey)) {
					numberOfRubiesCollected++;
				}
			}
		}
		
		return numberOfDiamondsCollected + numberOfEmeraldsCollected + numberOfRubiesCollected;
	}
	
	/// <summary>
	/// Same scan as above, limited to the Diamond flag.
	/// </summary>
	public int NumberOfDiamondBadgesCollected() {
		
		
		int numberOfDiamondsCollected = 0;
		
		for (int w = 0; w < levels.Length; w++) {
			for (int l = 0; l < levels[w]; l++) {	 
				
				int worldNumber = w + 1;
				int levelNumber = l + 1;
				string thisLevel = "World " + worldNumber.ToString() + " Level " + levelNumber.ToString();				
				
				string diamondKey = thisLevel + " Diamond";
				
				if (PlayerPrefsExtended.GetBool(diamondKey)) {
					numberOfDiamondsCollected++;
				}
			}
		}
		
		return numberOfDiamondsCollected;
	}
	
	/// <summary>
	/// Counts levels whose Coin flag is set, so each level counts at most once.
	/// </summary>
	public int NumberOfCoinBadgesCollected() {
		
		
		int numberOfCoinsCollected = 0;
		
		for (int w = 0; w < levels.Length; w++) {
			for (int l = 0; l < levels[w]; l++) {	 
				
				int worldNumber = w + 1;
				int levelNumber = l + 1;
				string thisLevel = "World " + worldNumber.ToString() + " Level " + levelNumber.ToString();				
				
				string coinKey = thisLevel + " Coin";
				
				if (PlayerPrefsExtended.GetBool(coinKey)) {
					numberOfCoinsCollected++;
				}
			}
		}
		
		return numberOfCoinsCollected;
	}
	
	public int NumberOfClockBadgesCollected() {
		
		
		int numberOfClocksCollected = 0;
		
		for (int w = 0; w < levels.Length; w++) {
			for (int l = 0; l < levels[w]; l++) {	 
				
				int worldNumber = w + 1;
				int levelNumber = l + 1;
				string thisLevel = "World " + worldNumber.ToString() + " Level " + levelNumber.ToString();				
				
				string clockKey = thisLevel + " Clock";
				
				if (PlayerPrefsExtended.GetBool(clockKey)) {
					numberOfClocksCollected++;
				}
			}
		}
		
		return numberOfClocksCollected;
	}
	
	/// <summary>
	/// Runs as a coroutine on this object, so the report is sent after the delay unless the object
	/// is disabled or destroyed first.
	/// </summary>
	public IEnumerator ReportAchievment(float thePercent, string theIdentifier, float theDelay) {
	    yield return new WaitForSeconds(theDelay);		
		GameCenterUnity.ReportAchievement(thePercent, theIdentifier);
	}
	
	/// <summary>
	/// Runs after each scene load. GameObject.Find matches by name among active objects, and names
	/// with no match are skipped, so the list can hold names from other scenes.
	/// </summary>
	private void OnLevelWasLoaded(int theLevel) {
		foreach(string destroyedItemName in destroyedItemNames) {
			GameObject destroyedItem = GameObject.Find(destroyedItemName);
			
			if (destroyedItem != null) {
				Destroy(destroyedItem);
			}
		}
	}
}
