using UnityEngine;
using System.Collections;

//character spawn
public class CharacterSpawn : MonoBehaviour {
	//The character prefab
	public GameObject characterPrefab;
	private GameObject characterInstance;
	public bool isPlayer;
	//Should you respawn when you go out of the screen
	public bool respawnWhileOffScreen;
	//remembers the original position to be able to respawn
	private Vector3 inactivePosition; 
	//if characterinstance is off screen
	private bool isHiddenOffScreen;
	//which direction to start
	public bool lookLeft = true;
	private GameObject checkpoint1;
	private GameObject checkpoint2;
	private GameObject checkpoint3;
	private GameDirector gameDirector;
	private Vector3 spawnPosition;

	void OnEnable()
	{
		Messenger.AddListener("Reset Fade Finished", Reset);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("Reset Fade Finished", Reset);
	}
	/// <summary>
	/// Only the player looks up checkpoints, so for other characters the checkpoint fields stay
	/// null. Spawning itself is deferred to DelayedSpawn.
	/// </summary>
	void Awake () {
		inactivePosition = transform.position;
		StartCoroutine(DelayedSpawn());

		//get checkpoints
		if (isPlayer) {
			checkpoint1 = GameObject.Find ("Checkpoint 1(Clone)");
			checkpoint2 = GameObject.Find ("Checkpoint 2(Clone)");
			checkpoint3 = GameObject.Find ("Checkpoint 3(Clone)");
		}
	}//end Awake
	
	//spawns characters
	private IEnumerator DelayedSpawn(){
		// A respawn during this 0.05 s wait may already have made the instance; then it is kept.
		yield return new WaitForSeconds (0.05f);
		if(characterInstance == null){
			SpawnCharacter ();
		}

		if(isPlayer){
			Messenger<GameObject>.Broadcast("Change Camera Target", characterInstance);
		}
		else{
			if(CameraExtensions.IsOnScreenExpanded(Camera.main, transform.position, 0.5f) == false){
			}
		
		}
	}

	private void SpawnCharacter(){
		GameObject gameDirectorObject = GameObject.Find ("Game Director");

		if(gameDirectorObject != null){
			gameDirector = gameDirectorObject.GetComponent<GameDirector>();
		}

		// Every spawn point gets the same offset. For example, a spawner at (10, 2, 0) spawns at
		// (10.5, 2.75, 0).
		float horizOffset = 0.5f;
		float vertOffset = 0.75f;

		if(gameDirector == null){
			spawnPosition = transform.position;
			spawnPosition.y += vertOffset;
			spawnPosition.x += horizOffset;
		}
		else if(isPlayer){
			//which checkpoint
			if(gameDirector.currentCheckpoint == 1){
				spawnPosition = checkpoint1.transform.position;
				spawnPosition.y += vertOffset;
				spawnPosition.x += horizOffset;
			}
			else if(gameDirector.currentCheckpoint == 2){
				spawnPosition = checkpoint2.transform.position;
				spawnPosition.y += vertOffset;
				spawnPosition.x += horizOffset;
			}
			else if(gameDirector.currentCheckpoint == 3){
				spawnPosition = checkpoint3.transform.position;
				spawnPosition.y += vertOffset;
				spawnPosition.x += horizOffset;
			}
			else{
				spawnPosition = transform.position;
				spawnPosition.y += vertOffset;
				spawnPosition.x += horizOffset;
			}
		}
		else{
				spawnPosition = transform.position;
				spawnPosition.y += vertOffset;
				spawnPosition.x += horizOffset;
		}			


		// The camera snaps to the player's spawn point before the instance is created.
		if(isPlayer){
			Messenger<Vector3>.Broadcast("Camera Set Instant", spawnPosition);
		}
		characterInstance = (GameObject) Instantiate(characterPrefab, spawnPosition, transform.rotation);
		if(lookLeft == false){
			characterInstance.SendMessage("TurnRight");
		}
		
	}//end SpawnCharacter
	
	/// <summary>
	/// Called on "Reset Fade Finished". It replaces the current instance with a fresh one.
	/// </summary>
	void Reset(){
		Destroy(characterInstance);
		SpawnCharacter();
		StartCoroutine(ResetCamera ());
	}

	/// <summary>
	/// Snaps the camera to the player's spawn point a second time, 0.01 s after a reset.
	/// </summary>
	IEnumerator ResetCamera(){
		yield return new WaitForSeconds(0.01f);
		if(isPlayer){
			Messenger<Vector3>.Broadcast("Camera Set Instant", spawnPosition);
		}
	}
	
	/// <summary>
	/// Order matters: respawn is checked first, then hiding, then showing again.
	/// </summary>
	void Update () {
		RespawnOffScreenCharacters ();
		DisableIfOffScreen();
		EnableOnScreen();
	}//end Update
	
	//if character is offscreen, disable the character
	void DisableIfOffScreen(){
		// Only non-players are hidden. Their last position is kept so that EnableOnScreen can test
		// it while they are inactive.
		if (characterInstance != null && characterInstance.active == true && isPlayer == false && IsOnScreen (characterInstance.transform.position) == false) {
			inactivePosition = characterInstance.transform.position;
			isHiddenOffScreen = true;
			characterInstance.active = false;
		}
	}
	
	//if character object is inactive when it's onscreen, enable it
	void EnableOnScreen(){
		if(characterInstance != null && isHiddenOffScreen &&
		   isPlayer == false && IsOnScreen(inactivePosition)){
			isHiddenOffScreen = false;
			characterInstance.active = true;
		}
	}//end EnableOnScreen
	
	//respawn the character when the character gets too far off screen
	void RespawnOffScreenCharacters () {
		// Respawns only when the instance is gone, or inactive without having been hidden here,
		// and the spawner sits just outside the view.
		if(respawnWhileOffScreen){
			//respawn if the character instance is destroyed
			if(characterInstance == null || 
			   //or the instance is not active and not hidden offscreen
			   (characterInstance.active == false && isHiddenOffScreen == false)){
				if (IsNearScreen(transform.position)) {
					RespawnCharacter();
				}
			}
		}
	}//end RespawnOffScreenCharacters
	
	//is the character near the screen, respawn if near screen & off camera
	private bool IsNearScreen(Vector3 thePosition){
		// True only in the band outside the view expanded by 0.2 but inside it expanded by 0.5.
		float screenExpansion = 0.2f;
		float nearExpansion = 0.5f;
		if (CameraExtensions.IsOnScreenExpanded(Camera.main, thePosition, screenExpansion) == false && 
		    CameraExtensions.IsOnScreenExpanded(Camera.main, thePosition, nearExpansion) == true) {
			return true;
		} else {
			return false;
		}
	}//end IsNearScreen
	
	//is the character on screen
	private bool IsOnScreen(Vector3 thePosition){
		float screenExpansion = 0.5f;
		if (CameraExtensions.IsOnScreenExpanded(Camera.main, thePosition, screenExpansion) == true) {
			return true;
		} else {
			return false;
		}
	}//end IsOnScreen
	
	/// <summary>
	/// An existing instance is reused and moved 0.5 right and 1 up, which is higher than the 0.75
	/// used in SpawnCharacter.
	/// </summary>
	private void RespawnCharacter(){
		if (characterInstance != null) {
			characterInstance.active = true;
			var newPosition = transform.position;
			newPosition.y = newPosition.y + 1;
			newPosition.x = newPosition.x + 0.5f;
			characterInstance.transform.position = newPosition;
			characterInstance.transform.rotation = transform.rotation;
		}
		else{
			SpawnCharacter();
		}
	}//end RespawnCharacter
}//end class
