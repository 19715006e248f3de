/*
 * Polls the iCade button state every frame and stays silent until any button is first pressed,
 * then broadcasts a Messenger event for every button that changed since the last frame.
 * GetIcadeInput copies the current states into the last fields before decoding a new bitmask, and
 * SendMessages compares the two. The first press also logs a Flurry event and broadcasts "iCade
 * On" and "Menu Navigator On Interrupt". Scene loads repeat that announcement, and pausing the
 * application stops the broadcasts until the next press.
 */
using UnityEngine;

public class iCadeManager : MonoBehaviour {
	// icade inputs
	private int currentState;
	
	private bool up;
	private bool down;
	private bool left;
	private bool right;
	
	private bool a;
	private bool b;
	private bool c;
	private bool d;
	private bool e;
	private bool f;
	private bool g;
	private bool h;
	
	private bool lastUp;
	private bool lastDown;
	private bool lastLeft;
	private bool lastRight;
	
	private bool lastA;
	private bool lastB;
	private bool lastC;
	private bool lastD;
	private bool lastE;
	private bool lastF;
	private bool lastG;
	private bool lastH;
	
	private bool hasReceivedAnyButtonPress;
	private bool turnOniCade;
	
	// Singleton
	private static iCadeManager instance = null;
	public static iCadeManager Instance { get { return instance; } }
	
	private void Awake() {
		if (instance != null && instance != this) {
			Destroy(gameObject);
		}
		else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	/// <summary>
	/// On the frame of the first press SendMessages also runs, so the press itself is broadcast if
	/// the button was up on the previous frame.
	/// </summary>
	private void Update() {
		GetIcadeInput();
		
		if (!hasReceivedAnyButtonPress) {
			if (up || down || left || right || 
				a || b || c || d || e || f || g || h) {
				turnOniCade = true;
				hasReceivedAnyButtonPress = true;
				FlurryBinding.LogEvent("iCade On");
			}
		}
		
		if (turnOniCade) {
			Messenger.Broadcast("iCade On");
			Messenger.Broadcast("Menu Navigator On Interrupt");
			turnOniCade = false;			
		}		
		
		if (hasReceivedAnyButtonPress) {
			SendMessages();
		}
	}
	
	private void GetIcadeInput() {
		lastUp = up;
		lastDown = down;
		lastLeft = left;
		lastRight = right;
		lastA = a;
		lastB = b;
		lastC = c;
		lastD = d;
		lastE = e;
		lastF = f;
		lastG = g;
		lastH = h;		
		
		// Bit layout: up is bit 0, right bit 1, down bit 2, left bit 3, then A to H on bits 4 to
		// 11. For example, a state of 17 (bits 0 and 4) means up and A are held.
		currentState = iCadeBinding.GetInput();
		
		int UP_BUTTON    = 1 << 0;
		int DOWN_BUTTON  = 1 << 2;
		int LEFT_BUTTON  = 1 << 3;
		int RIGHT_BUTTON = 1 << 1;
		int BUTTON_A     = 1 << 4;
		int BUTTON_B     = 1 << 5;
		int BUTTON_C     = 1 << 6;
		int BUTTON_D     = 1 << 7;
		int BUTTON_E     = 1 << 8;
		int BUTTON_F     = 1 << 9;
		int BUTTON_G     = 1 << 10;
		int BUTTON_H     = 1 << 11;
		
		
		if ((currentState & UP_BUTTON) == UP_BUTTON) {
			up = true;
		}
		else {
			up = false;
		}
		
		if ((currentState & DOWN_BUTTON) == DOWN_BUTTON) {
			down = true;
		}
		else {
			down = false;
		}
		
		if ((currentState & LEFT_BUTTON) == LEFT_BUTTON) {
			left = true;
		}
		else {
			left = false;
		}
		
		if ((currentState & RIGHT_BUTTON) == RIGHT_BUTTON) {
			right = true;
		}
		else {
			right = false;
		}
		
		if ((currentState & BUTTON_A) == BUTTON_A) {
			a = true;
		}
		else {
			a = false;
		}
		
		if ((currentState & BUTTON_B) == BUTTON_B) {
			b = true;
		}
		else {
			b = false;
		}
		
		if ((currentState & BUTTON_C) == BUTTON_C) {
			c = true;
		}
		else {
			c = false;
		}
		
		if ((currentState & BUTTON_D) == BUTTON_D) {
			d = true;
		}
		else {
			d = false;
		}
		
		if ((currentState & BUTTON_E) == BUTTON_E) {
			e = true;
		}
		else {
			e = false;
		}
		
		if ((currentState & BUTTON_F) == BUTTON_F) {
			f = true;
		}
		else {
			f = false;
		}
		
		if ((currentState & BUTTON_G) == BUTTON_G) {
			g = true;
		}
		else {
			g = false;
		}
		
		if ((currentState & BUTTON_H) == BUTTON_H) {
			h = true;
		}
		else {
			h = false;
		}					 
	}	
	
	/// <summary>
	/// Sends one event per changed button, carrying true on press and false on release; buttons
	/// that did not change send nothing.
	/// </summary>
	private void SendMessages() {
		if (lastUp != up) {
			Messenger<bool>.Broadcast("iCade Up", up);
		}
		
		if (lastDown != down) {
			Messenger<bool>.Broadcast("iCade Down", down);
		}
		
		if (lastLeft != left) {
			Messenger<bool>.Broadcast("iCade Left", left);
		}
		
		if (lastRight != right) {
			Messenger<bool>.Broadcast("iCade Right", right);
		}
		
		if (lastA != a) {
			Messenger<bool>.Broadcast("iCade A", a);
		}
		
		if (lastB != b) {
			Messenger<bool>.Broadcast("iCade B", b);
		}
		
		if (lastC != c) {
			Messenger<bool>.Broadcast("iCade C", c);
		}
		
		if (lastD != d) {
			Messenger<bool>.Broadcast("iCade D", d);
		}
		
		if (lastE != e) {
			Messenger<bool>.Broadcast("iCade E", e);
		}
		
		if (lastF != f) {
			Messenger<bool>.Broadcast("iCade F", f);
		}
		
		if (lastG != g) {
			Messenger<bool>.Broadcast("iCade G", g);
		}
		
		if (lastH != h) {
			Messenger<bool>.Broadcast("iCade H", h);
		}
	}	
	
	/// <summary>
	/// Sets turnOniCade so the next Update rebroadcasts "iCade On" and the interrupt for the new
	/// scene, while "Menu Navigator On" goes out at once.
	/// </summary>
	private void OnLevelWasLoaded(int level) {
		if (hasReceivedAnyButtonPress) {
			turnOniCade = true;
			Messenger.Broadcast("Menu Navigator On");
		}
	}
	
	/// <summary>
	/// Clearing the flag stops SendMessages until a new press, which then logs and announces the
	/// iCade again.
	/// </summary>
	private void OnApplicationPause() {
		hasReceivedAnyButtonPress = false;
	}
}
