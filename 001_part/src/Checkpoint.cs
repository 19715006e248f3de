/*
 * Handles one checkpoint's look and its activation. When the player trigger enters, the checkpoint
 * broadcasts its id on "Checkpoint", plays a sound and the animation, swaps the inner line for the
 * check and far-out lines, and recolours the rings blue. Every other checkpoint hears the
 * broadcast and goes back to its default look. The default colours are read from the line objects
 * in Start, so colours are only restored correctly after Start has run.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	public AudioClip checkpointAudio;
	public int id = 1;
	public GameObject checkObject;
	public GameObject innerObject;
	public GameObject middleObject;
	public GameObject outerObject;
	public GameObject farOutObject;
	public GameObject animationObject;
	
	private VectorObject checkVector;
	private VectorObject innerVector;
	private VectorObject middleVector;
	private VectorObject outerVector;
	private VectorObject farOutVector;
	/// <summary>
	/// Red is only a starting value, and Start replaces it with each line's own colour.
	/// </summary>
	private Color innerDefaultColor = Color.red;
	private Color middleDefaultColor = Color.red;
	private Color outerDefaultColor = Color.red;
	/// <summary>
	/// Keeps one checkpoint from firing repeatedly while the player stays in it. It is cleared only
	/// when another checkpoint fires.
	/// </summary>
	private bool checkpointHasBeenReached;

	void Start() {
		checkVector = checkObject.GetComponent<VectorObject>();
		innerVector = innerObject.GetComponent<VectorObject>();
		middleVector = middleObject.GetComponent<VectorObject>();
		outerVector = outerObject.GetComponent<VectorObject>();
		farOutVector = farOutObject.GetComponent<VectorObject>();

		innerDefaultColor = innerVector.GetColor();
		middleDefaultColor = middleVector.GetColor();
		outerDefaultColor = outerVector.GetColor();

		checkVector.ClearLine();
		farOutVector.ClearLine();
	}

	void OnEnable() {
		Messenger<int>.AddListener("Checkpoint", OtherCheckpointReached);
	}

	void OnDisable() {
		Messenger<int>.RemoveListener("Checkpoint", OtherCheckpointReached);
	}

	void Update() {
	}

	/// <summary>
	/// This handler also hears this checkpoint's own broadcast, so it ignores a matching id. Ids
	/// must therefore differ between checkpoints.
	/// </summary>
	void OtherCheckpointReached(int theCheckpointID) {
		if(theCheckpointID == id) 
			return;
		
		checkpointHasBeenReached = false;
		checkVector.ClearLine();
		farOutVector.ClearLine();

		innerVector.RebuildLine();
		innerVector.ChangeColor(innerDefaultColor);
		middleVector.ChangeColor(middleDefaultColor);
		outerVector.ChangeColor(outerDefaultColor);
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("player trigger") && !checkpointHasBeenReached) {
			// The broadcast goes first, so all other checkpoints revert before this one takes on
			// its reached look.
			Messenger<int>.Broadcast("Checkpoint", id);

			CheckpointReached();
			checkpointHasBeenReached = true;
		}
	}

	void CheckpointReached() {
		audio.PlayOneShot(checkpointAudio);
		innerVector.ClearLine();
		checkVector.RebuildLine();
		farOutVector.RebuildLine();

		// Fixed RGBA colours for the reached state. They are not restored until another checkpoint
		// fires.
		Color middleColor = new Color(0.25f, 1, 1, 1);
		Color outerColor = new Color(0.14f, 0.47f, 1, 1);
		Color farOutColor = new Color(0.12f, 0.2f, 0.96f, 1);

		middleVector.ChangeColor(middleColor);
		outerVector.ChangeColor(outerColor);
		farOutVector.ChangeColor(farOutColor);

		animationObject.SendMessage("Play");
	}
}
