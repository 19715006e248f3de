// Stand-in for the Unity engine: input that the host sets each frame, and the mouse events it causes.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> wasHeld = new HashSet<string>();
		static readonly HashSet<string> heldNow = new HashSet<string>();
		static bool mouseHeld;
		static bool mouseWasHeld;
		static bool mouseHeldNow;
		static GameObject mouseTarget;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];

		/// <summary>The host sets an axis or a button for the frames to come.</summary>
		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		public static void SetButton(string name, bool down)
		{
			if (down)
			{
				held.Add(name);
			}
			else
			{
				held.Remove(name);
			}
		}

		public static void SetMouse(bool down, Vector3 position)
		{
			mouseHeld = down;
			mousePosition = position;
		}

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static float GetAxis(string axisName)
		{
			return GetAxisRaw(axisName);
		}

		public static float GetAxisRaw(string axisName)
		{
			float value;
			// A button's virtual axis reads 1 while it is held.
			return axes.TryGetValue(axisName, out value) ? value : heldNow.Contains(axisName) ? 1 : 0;
		}

		public static bool GetButton(string buttonName)
		{
			return heldNow.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return heldNow.Contains(buttonName) && !wasHeld.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return !heldNow.Contains(buttonName) && wasHeld.Contains(buttonName);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeldNow;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseHeldNow && !mouseWasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !mouseHeldNow && mouseWasHeld;
		}

		// A frame begins: what the host set becomes this frame's state.
		internal static void Advance()
		{
			wasHeld.Clear();
			wasHeld.UnionWith(heldNow);
			heldNow.Clear();
			heldNow.UnionWith(held);
			mouseWasHeld = mouseHeldNow;
			mouseHeldNow = mouseHeld;
		}

		// OnMouseDown goes to the object under the pointer, and OnMouseUp to the same one on release.
		internal static void SendMouseEvents()
		{
			if (GetMouseButtonDown(0))
			{
				mouseTarget = Camera.ObjectAt(mousePosition);
				if (mouseTarget)
				{
					Engine.Send(mouseTarget, "OnMouseDown", null, false, SendMessageOptions.DontRequireReceiver, false);
				}
			}
			else if (GetMouseButtonUp(0) && mouseTarget)
			{
				GameObject target = mouseTarget;
				mouseTarget = null;
				Engine.Send(target, "OnMouseUp", null, false, SendMessageOptions.DontRequireReceiver, false);
			}
		}

		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			wasHeld.Clear();
			heldNow.Clear();
			mouseHeld = mouseWasHeld = mouseHeldNow = false;
			mouseTarget = null;
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			touches = new Touch[0];
		}
	}
}
