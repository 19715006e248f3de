// Replacement for the ex2D plug-in: exSpriteFont keeps its text and colours and writes each new
// text to the output; exSpriteAnimation remembers the clip it plays. Nothing is rendered.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public Color topColor = Color.white;
	public Color botColor = Color.white;
	[SerializeField] string text_ = "";

	// Setting a different text writes "<object name>: <text>" to the engine's output (the console
	// unless the host redirects it)
	public string text
	{
		get { return text_; }
		set
		{
			if (value == text_)
			{
				return;
			}
			text_ = value;
			Engine.Out.WriteLine(gameObject.name + ": " + value);
		}
	}
}

public class exSpriteAnimation : MonoBehaviour
{
	// The clip last played, null before any
	public string currentClip;

	public void Play(string theClipName)
	{
		currentClip = theClipName;
	}
}
