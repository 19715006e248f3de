/*
 * Runs one level's session: it listens on the global Messenger for gameplay, pickup, pause and
 * navigation events, keeps the level clock and collectible counts, and drives the HUD, pause menu
 * and game-over menu. Start seeds the clock and coin count from the scene's GameDirector, and the
 * first Update looks up the remaining UI objects, so handlers that touch coinDisplay, pauseMenu or
 * gameOverMenu depend on that first frame having run. Leaving the level takes two steps: a request
 * broadcasts "Level End" and sets a waiting flag, then "Fade Out Finished" (or an application
 * pause) loads the scene that the flag selects.
 */
using UnityEngine;
using System.Collections;

public class LevelDirector : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait after a death or a goal before the level ends; both coroutines use it.
    /// </summary>
    float deathReloadDelay = 0.5f;
    
    public int world;
    public int level;
    
    public string nextLevel;
    public string homeLevel;
    
    public AudioClip deathSound;
    public AudioClip goalSound;
    
    /// <summary>
    /// When true, the level shows its own timer and coin count and shows the game-over menu on
    /// death. When false, a death hands score and collectibles to the GameDirector and moves on to
    /// nextLevel.
    /// </summary>
    public bool isIndividualLevel;

    public int numberOfCoinsInLevel;

    public int timeGoal;
    
    /// <summary>
    /// Cached in Awake so that a reload loads this same scene.
    /// </summary>
    string currentLevel;
    /// <summary>
    /// Set by the first reload or home press; both handlers share it, so whichever comes first wins
    /// and later presses are ignored.
    /// </summary>
    bool waitingForLoad;
    /// <summary>
    /// The three waiting flags choose the scene to load once the fade ends, and are checked in the
    /// order reload, home, next.
    /// </summary>
    bool waitingForReloadFadeOut;
    bool waitingForNextLevelFadeOut;
    bool waitingForHomeFadeOut;
    
    bool firstFrame = true;

    /// <summary>
    /// Seconds of running play; seeded from leftoverLevelTime, so a checkpoint restart carries on
    /// the earlier clock.
    /// </summary>
    float levelTime;
    
    /// <summary>
    /// Gates Pause; set by the "Level Can Start" event.
    /// </summary>
    bool canLevelStart;
    bool hasLevelStarted;
    
    /// <summary>
    /// Gates the clock and MenuPause; set when the level starts and cleared on death or goal.
    /// </summary>
    bool isLevelRunning;
    
    ScoreDisplay scoreDisplay;
    TimeDisplay timeDisplay;
    TimeGoalDisplay timeGoalDisplay;
    CoinDisplay coinDisplay;
    StarDisplay starDisplay;
    
    GameObject pauseMenu;
    GameObject pauseButton;
    GameObject gameOverMenu;

    /// <summary>
    /// Includes coins carried over from a checkpoint death, not only pickups made since this load.
    /// </summary>
    int numberOfCoins;
    int numberOfGems;
    int numberOfEmeralds;
    int numberOfRubies;
    int numberOfGoals;
    
    int numberOfEnemiesKilled;
    
    GameDirector gameDirector;
    
    int score;
    
    int playerDistance;
    
    bool isPaused;
    
    void Start ()
    {
        if(isIndividualLevel)
        {
            timeDisplay = GameObject.Find("Time Display").GetComponent<TimeDisplay>();
        }
        
        pauseButton = GameObject.Find("Pause Button");
        
        gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
        
        // These leftovers are written by PlayerKilled when a checkpoint is active, and cleared by
        // GoalReached.
        levelTime = gameDirector.leftoverLevelTime;
        numberOfCoins = gameDirector.leftoverCoins;
        
        if(isIndividualLevel)
        {
            timeDisplay.SetTime(levelTime);
        }
    }
    
    /// <summary>
    /// Awake runs before Start and before any event can arrive, so currentLevel is set before
    /// ReloadLevel or FadeOutFinished needs it.
    /// </summary>
    void Awake()
    {
        currentLevel = Application.loadedLevelName;
    }
    
    /// <summary>
    /// Every subscription here has a matching removal in OnDisable with the same event name and
    /// delegate. Add any new event to both lists.
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener("Goal Scored", GoalScored);
        Messenger.AddListener("Player Killed", PlayerKilled);
        
        Messenger.AddListener("Level Can Start", LevelCanStart);
        Messenger.AddListener("Level Has Started", LevelHasStarted);
        
        Messenger.AddListener("Coin Grabbed", CoinGrabbed);
        Messenger.AddListener("Gem Grabbed", GemGrabbed);
        
        Messenger.AddListener("Emerald Grabbed", EmeraldGrabbed);
        Messenger.AddListener("Ruby Grabbed", RubyGrabbed);
        
        Messenger.AddListener("Pause", Pause);
        Messenger.AddListener("Unpause", Unpause);
        
        Messenger.AddListener("Reload", ReloadButtonPressed);
        Messenger.AddListener("Fade Out Finished", FadeOutFinished);
        
        Messenger.AddListener("Home", HomeButtonPressed);
        // This event carries an int, so it goes through the generic Messenger<int> rather than the
        // plain one.
        Messenger<int>.AddListener("Player Distance", SetPlayerDistance);

        Messenger.AddListener("Reset Fade Finished", Reset);
        
        Messenger.AddListener("Menu Pause", MenuPause);
        
        Messenger.AddListener("Enemy Killed", EnemyKilled);
        Messenger.AddListener("Goal Reached", GoalReached);
    }
    
    void OnDisable()
    {
        Messenger.RemoveListener("Goal Scored", GoalScored);
        Messenger.RemoveListener("Player Killed", PlayerKilled);
        
        Messenger.RemoveListener("Level Can Start", LevelCanStart);
        Messenger.RemoveListener("Level Has Started", LevelHasStarted);
        
        Messenger.RemoveListener("Coin Grabbed", CoinGrabbed);
        Messenger.RemoveListener("Gem Grabbed", GemGrabbed);
        
        Messenger.RemoveListener("Emerald Grabbed", EmeraldGrabbed);
        Messenger.RemoveListener("Ruby Grabbed", RubyGrabbed);
        
        Messenger.RemoveListener("Pause", Pause);
        Messenger.RemoveListener("Unpause", Unpause);
        
        Messenger.RemoveListener("Reload", ReloadButtonPressed);
        Messenger.RemoveListener("Fade Out Finished", FadeOutFinished);

        Messenger.RemoveListener("Home", HomeButtonPressed);
        Messenger<int>.RemoveListener("Player Distance", SetPlayerDistance);
        
        Messenger.RemoveListener("Reset Fade Finished", Reset);
        
        Messenger.RemoveListener("Menu Pause", MenuPause);
        
        Messenger.RemoveListener("Enemy Killed", EnemyKilled);
        Messenger.RemoveListener("Goal Reached", GoalReached);
    }
    
    void Dummy()
    {
        
    }
    
    /// <summary>
    /// Handles "Reset Fade Finished". It zeroes goals, kills and the clock but keeps numberOfCoins.
    /// It uses gameOverMenu, pauseButton and coinDisplay, so it needs FirstFrame to have run.
    /// </summary>
    void Reset()
    {
        // get rid of game over screen
        gameOverMenu.SetActiveRecursively(false);
        
        // reenable pause button
        pauseButton.active = true;
        
        Messenger.Broadcast("Game Over Menu Off");
        
        // reset necessary stats
        numberOfGoals = 0;
        numberOfEnemiesKilled = 0;
        
        levelTime = 0;
        
        // The kept coins show again after the death cleared the display
        coinDisplay.SetNumberOfCoinsCollected(numberOfCoins);
    }
    
    /// <summary>
    /// Acts only once the level can start and only when not already paused, so a second "Pause"
    /// does nothing. A timeScale of 0 makes Time.deltaTime zero, which freezes the clock in
    /// UpdateLevelStats and any motion scaled by deltaTime.
    /// </summary>
    void Pause()
    {
        if(canLevelStart && isPaused == false)
        {
            pauseMenu.SetActiveRecursively(true);
            pauseMenu.SendMessage("TurnOffIndicators");
            
            Time.timeScale = 0;
            
            pauseButton.active = false;
            
            isPaused = true;
        }
    }
    
    /// <summary>
    /// Toggles by broadcasting instead of calling Pause and Unpause directly, so every listener to
    /// those events reacts. The request is ignored before the start and after a death or goal.
    /// </summary>
    void MenuPause()
    {
        if(IsLevelRunning())
        {
            if(isPaused)
            {
                Messenger.Broadcast("Unpause");
            }
            else
            {
                Messenger.Broadcast("Pause");
            }
        }
    }
    
    /// <summary>
    /// Has no guard, so it always restores timeScale to 1 and shows the pause button, even when
    /// nothing was paused.
    /// </summary>
    void Unpause()
    {
        pauseMenu.SetActiveRecursively(false);
        Time.timeScale = 1;
        pauseButton.active = true;
        
        isPaused = false;
    }
    
    void ReloadButtonPressed()
    {
        if(waitingForLoad == false)
        {
            waitingForLoad = true;
            
            ReloadLevel();
        }
    }
    
    void HomeButtonPressed()
    {
        if(waitingForLoad == false)
        {
            waitingForLoad = true;
            
            // The scene is not loaded here; it loads in FadeOutFinished once the "Fade Out
            // Finished" event arrives.
            Messenger.Broadcast("Level End");
            waitingForHomeFadeOut = true;
        }
    }
    
    /// <summary>
    /// If none of the flags is set, the event loads nothing.
    /// </summary>
    void FadeOutFinished()
    {
       if(waitingForReloadFadeOut)
        {
            Application.LoadLevel(currentLevel);
        }
        else if(waitingForHomeFadeOut)
        {
            Application.LoadLevel(homeLevel);
        }
        else if(waitingForNextLevelFadeOut)
        {
            Application.LoadLevel(nextLevel);
        }
    }
    
    void Update()
    {
        // FirstFrame must run before UpdateLevelStats in the same frame, because later handlers
        // use the display it finds.
        if(firstFrame)
        {
            FirstFrame();
            firstFrame = false;
        }
        
        UpdateLevelStats();
        
        GarbageCollection();
    }
    
    /// <summary>
    /// The objects are looked up on the first Update and only then deactivated. GameObject.Find
    /// returns only active objects, so the references must be taken while the menus are still
    /// active.
    /// </summary>
    void FirstFrame()
    {
        coinDisplay = GameObject.Find("Coin Display").GetComponent<CoinDisplay>();
        coinDisplay.SetNumberOfCoinsInLevel(numberOfCoinsInLevel);
        coinDisplay.SetNumberOfCoinsCollected(numberOfCoins);
        
        pauseMenu = GameObject.Find("Pause Menu");
        pauseMenu.SetActiveRecursively(false);
        
        gameOverMenu = GameObject.Find("Game Over Menu");
        gameOverMenu.SetActiveRecursively(false);
        
        // A star carried over from an earlier attempt counts as the gem already collected, so
        // GoalReached reports the gem flag as true.
        if(gameDirector.leftoverStar)
        {
            starDisplay = GameObject.Find("Star Display").GetComponent<StarDisplay>();
            starDisplay.TurnOn();
            
            numberOfGems = 1;
        }
    }
    
    void GarbageCollection()
    {
        // Forces a collection on every twentieth frame, for example frames 20, 40 and 60.
        if(Time.frameCount % 20 == 0)
        {
            System.GC.Collect();
        }
    }
    
    /// <summary>
    /// The clock advances only while the level is running, so it stops at a death or goal. It also
    /// stops while paused, because deltaTime is zero then.
    /// </summary>
    void UpdateLevelStats()
    {
        if(IsLevelRunning())
        { 
            levelTime += Time.deltaTime;
            
            if(isIndividualLevel)
            {
                timeDisplay.SetTime(levelTime);
            }
        }
    }
    
    void LevelCanStart()
    {
        canLevelStart = true;
    }
    
    void LevelHasStarted()
    {
        hasLevelStarted = true;
        isLevelRunning = true;
    }
    
    public bool CanLevelStart()
    {
        return canLevelStart;
    }

    public bool HasLevelStarted()
    {
        return hasLevelStarted;
    }

    void CoinGrabbed()
    {
        // The counter always grows, but the display is updated only in individual levels.
        numberOfCoins++;
        
        if(isIndividualLevel)
        {
            coinDisplay.SetNumberOfCoinsCollected(numberOfCoins);
        }
    }
    
    void GemGrabbed()
    {
        numberOfGems++;
    }
    
    void EmeraldGrabbed()
    {
        numberOfEmeralds++;
    }
    
    void RubyGrabbed()
    {
        numberOfRubies++;
    }
    
    public bool IsLevelRunning()
    {
        return isLevelRunning;
    }
    
    void EnemyKilled()
    {
        numberOfEnemiesKilled++;
    }
    
    /// <summary>
    /// Stops the clock and starts the delayed coroutine, which first waits, so the state below is
    /// set before its body runs. With a checkpoint active (non-zero), the time and coins are stored
    /// for Start to pick up on the next load. Otherwise the destroyed-items list is cleared and the
    /// HUD shows 0 coins.
    /// </summary>
    public void PlayerKilled()
    {
        audio.PlayOneShot(deathSound);
        
        isLevelRunning = false;
        
        StartCoroutine(ReloadLevelFromPlayerDeath(deathReloadDelay));
        
        if(gameDirector.currentCheckpoint != 0)
        {
            gameDirector.leftoverLevelTime = levelTime;
            gameDirector.leftoverCoins = numberOfCoins;
        }
        else
        {
            gameDirector.ClearDestroyedItems();
            
            coinDisplay.SetNumberOfCoinsCollected(0);
        }
        
        if(isIndividualLevel == false)
        {
            gameDirector.SetScore(score);
            gameDirector.SetPlayerDistance(playerDistance);
            gameDirector.SetCollectibles(numberOfCoins, numberOfGems, numberOfEmeralds, numberOfRubies);
        }
    }
    
    /// <summary>
    /// Flags passed on: each gem type counts if at least one was grabbed, every coin was taken if
    /// the counts match, and the time goal is met if levelTime &lt;= timeGoal. For example, 47.8
    /// seconds against a goal of 50 meets the goal and reports 47, because the cast truncates. The
    /// checkpoint and leftover time are reset so the next level starts fresh.
    /// </summary>
    void GoalReached()
    {
        isLevelRunning = false;
        audio.PlayOneShot(goalSound);
        gameDirector.LevelComplete(world, level, numberOfGems > 0, numberOfEmeralds > 0, numberOfRubies > 0, numberOfCoins == numberOfCoinsInLevel, levelTime <= timeGoal, (int)levelTime, timeGoal, numberOfCoins, numberOfCoinsInLevel);
        gameDirector.currentCheckpoint = 0;
        gameDirector.leftoverLevelTime = 0;
        gameDirector.ClearDestroyedItems();
        FlurryBinding.LevelComplete(world, level);
        StartCoroutine(LoadNextLevelDelayed(deathReloadDelay));
    }
    
    public void SetPlayerDistance(int theDistance)
    {
        playerDistance = theDistance;
    }
    
    public void GoalScored()
    {
        numberOfGoals++;
    }
    
    public string GetCurrentLevel()
    {
        return currentLevel;
    }
    
    /// <summary>
    /// Individual levels show the game-over menu with the goals, time and kills, then freeze time.
    /// Other levels go straight on to the next level.
    /// </summary>
    public IEnumerator ReloadLevelFromPlayerDeath(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        
        if(isIndividualLevel)
        {
            gameOverMenu.SetActiveRecursively(true);
            gameOverMenu.SendMessage("TurnOn");
            
            gameOverMenu.SendMessage("SetGoals", numberOfGoals);
            gameOverMenu.SendMessage("SetTime", levelTime);
            gameOverMenu.SendMessage("SetEnemies", numberOfEnemiesKilled);
            
            Time.timeScale = 0;
            
            pauseButton.active = false;
        }
        else
        {
            LoadNextLevel();
        }
    }
    
    public IEnumerator LoadNextLevelDelayed(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        
        LoadNextLevel();
    }
    
    /// <summary>
    /// Clearing the checkpoint makes the reload start from the beginning of the level rather than
    /// from the last checkpoint.
    /// </summary>
    public void ReloadLevel()
    {
        gameDirector.currentCheckpoint = 0;
        
        Messenger.Broadcast("Level End");
        waitingForReloadFadeOut = true;
    }
    
    public void LoadNextLevel()
    {
        Messenger.Broadcast("Level End");
        waitingForNextLevelFadeOut = true;
    }
    
    /// <summary>
    /// If the application pauses mid-level, the pause menu is raised. If a fade was pending, its
    /// destination loads at once using the same flag order as FadeOutFinished, without waiting for
    /// the fade event.
    /// </summary>
    void OnApplicationPause()
    {
        Debug.Log("pause");
        
        if(isLevelRunning)
        {
            Messenger.Broadcast("Pause");
        }
        
        if(waitingForReloadFadeOut)
        {
            Application.LoadLevel(currentLevel);
        }
        else if(waitingForHomeFadeOut)
        {
            Application.LoadLevel(homeLevel);
        }
        else if(waitingForNextLevelFadeOut)
        {
            Application.LoadLevel(nextLevel);
        }
    }
    
}
